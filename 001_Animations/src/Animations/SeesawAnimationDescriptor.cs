/*
 * Supplies the display metadata for the Seesaw effect: AnimationGroupConst.Strees group, a title
 * from the "Text.Seesaw" resource, thumbnails under Effects/Seesaw and sort value 51.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class SeesawAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Strees; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Seesaw"); }
        }

        public override string Type
        {
            // SeesawAnimationCoreCreator and SeesawAnimationModelCreator both match on this exact
            // string.
            get { return "Seesaw"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Seesaw/Seesaw.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Seesaw/MiniSeesaw.png"); }
        }

        public override int SortIndex
        {
            get { return 51; }
        }
    }

}
