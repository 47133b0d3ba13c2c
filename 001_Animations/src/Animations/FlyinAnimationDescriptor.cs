/*
 * Supplies the display metadata for the Flyin entry effect: Enter group, a title from the
 * "Text.Flyin" resource, thumbnails under Effects/Flyin and sort value 5.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class FlyinAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Flyin"); }
        }

        public override string Type
        {
            // "Flyout" is the matching exit type, described by FlyoutAnimationDescriptor with sort
            // value 105.
            get { return "Flyin"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flyin/Flyin.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flyin/MiniFlyin.png"); }
        }

        public override int SortIndex
        {
            get { return 5; }
        }
    }

}
