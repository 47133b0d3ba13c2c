/*
 * Supplies the display metadata for the Appear effect: Enter group, a title from the "Text.Appear"
 * resource, thumbnails under Effects/Appear and sort value 1.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class AppearAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Appear"); }
        }

        public override string Type
        {
            // AppearAnimationCoreCreator and AppearAnimationModelCreator both match on this exact
            // string.
            get { return "Appear"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Appear/Appear.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Appear/MiniAppear.png"); }
        }

        public override int SortIndex
        {
            get { return 1; }
        }
    }

}
