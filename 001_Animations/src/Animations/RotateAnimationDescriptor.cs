/*
 * Supplies the display metadata for the Rotate effect: AnimationGroupConst.Strees group, a title
 * from the "Text.Rotate" resource, thumbnails under Effects/Rotate and sort value 51.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class RotateAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Strees; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Rotate"); }
        }

        public override string Type
        {
            // RotatePropertyControlCreator matches this string and supplies the list of selectable
            // angles.
            get { return "Rotate"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Rotate/Rotate.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Rotate/MiniRotate.png"); }
        }

        public override int SortIndex
        {
            get { return 51; }
        }
    }

}
