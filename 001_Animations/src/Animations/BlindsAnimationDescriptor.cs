/*
 * Supplies the display metadata for the Blinds entry effect: Enter group, a title from the
 * "Text.Blinds" resource, thumbnails under Effects/Blinds and sort value 2.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class BlindsAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Blinds"); }
        }

        public override string Type
        {
            // The exit form is a separate type, "ExitBlinds", which ExitBlindsAnimationCoreCreator
            // builds as a BlindsAnimationCore with IsExit set.
            get { return "Blinds"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Blinds/Blinds.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Blinds/MiniBlinds.png"); }
        }

        public override int SortIndex
        {
            get { return 2; }
        }
    }

}
