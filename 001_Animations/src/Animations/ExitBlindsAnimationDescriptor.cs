/*
 * Supplies the display metadata for the ExitBlinds effect: Exit group, a title from the
 * "Text.ExitBlinds" resource, thumbnails and sort value 102.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class ExitBlindsAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.ExitBlinds"); }
        }

        public override string Type
        {
            get { return "ExitBlinds"; }
        }

        public override ImageSource Thumbnail
        {
            // These images share the Effects/Blinds folder with the entry Blinds thumbnails.
            get { return AnimationHelper.MakeSource("Effects/Blinds/ExitBlinds.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Blinds/MiniExitBlinds.png"); }
        }

        public override int SortIndex
        {
            get { return 102; }
        }
    }

}
