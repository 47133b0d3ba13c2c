/*
 * Supplies the display metadata for the Flickering effect: AnimationGroupConst.Strees group, a
 * title from the "Text.Flickering" resource, thumbnails under Effects/Flickering and sort value
 * 51.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class FlickeringAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Strees; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Flickering"); }
        }

        public override string Type
        {
            get { return "Flickering"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flickering/Flickering.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flickering/MiniFlickering.png"); }
        }

        public override int SortIndex
        {
            // The Rotate, Scale and Seesaw descriptors use the same value 51, so this value alone
            // does not separate them.
            get { return 51; }
        }
    }

}
