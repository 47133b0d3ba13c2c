/*
 * Supplies the display metadata for the Path effect: AnimationGroupConst.Strees group, a title
 * from the "Text.Path" resource, thumbnails under Effects/Path and sort value 151.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class PathAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Strees; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Path"); }
        }

        public override string Type
        {
            get { return "Path"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Path/Path.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Path/MiniPath.png"); }
        }

        public override int SortIndex
        {
            // This is higher than the 51 shared by the other Strees-group descriptors here.
            get { return 151; }
        }
    }

}
