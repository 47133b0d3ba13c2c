/*
 * Supplies the display metadata for the Box entry effect: Enter group, a title from the "Text.Box"
 * resource, thumbnails under Effects/Box and sort value 6.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class BoxAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Box"); }
        }

        public override string Type
        {
            // BoxExitAnimationCoreCreator handles the separate "BoxExit" type with the same
            // BoxAnimationCore, flagged as an exit.
            get { return "Box"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Box/Box.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Box/MiniBox.png"); }
        }

        public override int SortIndex
        {
            get { return 6; }
        }
    }

}
