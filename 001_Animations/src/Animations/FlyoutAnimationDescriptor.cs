/*
 * Supplies the display metadata for the Flyout effect: Exit group, a title from the "Text.Flyout"
 * resource, thumbnails under Effects/Flyout and sort value 105.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class FlyoutAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Flyout"); }
        }

        public override string Type
        {
            get { return "Flyout"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flyout/Flyout.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Flyout/MiniFlyout.png"); }
        }

        public override int SortIndex
        {
            // This sits one below BoxExit's 106 among the exit sort values.
            get { return 105; }
        }
    }

}
