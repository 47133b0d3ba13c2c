/*
 * Supplies the display metadata for the BoxExit effect: Exit group, a title from the
 * "Text.BoxExit" resource, thumbnails under Effects/Box and sort value 106.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class BoxExitAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.BoxExit"); }
        }

        public override string Type
        {
            get { return "BoxExit"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Box/BoxExit.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Box/MiniBoxExit.png"); }
        }

        public override int SortIndex
        {
            // The other Exit-group descriptors here take sort values 101 to 105, so this one has
            // the highest.
            get { return 106; }
        }
    }

}
