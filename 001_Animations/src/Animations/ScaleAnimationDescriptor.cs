/*
 * Supplies the display metadata for the Scale effect: AnimationGroupConst.Strees group, a title
 * from the "Text.Scale" resource, thumbnails under Effects/Scale and sort value 51.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class ScaleAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Strees; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Scale"); }
        }

        public override string Type
        {
            get { return "Scale"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Scale/Scale.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Scale/MiniScale.png"); }
        }

        public override int SortIndex
        {
            // This is the same value that Flickering, Rotate and Seesaw use.
            get { return 51; }
        }
    }

}
