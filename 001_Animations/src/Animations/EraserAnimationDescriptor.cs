/*
 * Supplies the display metadata for the Eraser entry effect: Enter group, a title from the
 * "Text.Eraser" resource, thumbnails under Effects/Eraser and sort value 3.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class EraserAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Eraser"); }
        }

        public override string Type
        {
            // EraserExitAnimationCoreCreator handles the exit form, "EraserExit", as an
            // EraserAnimationCore with IsExit set.
            get { return "Eraser"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Eraser/Eraser.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Eraser/MiniEraser.png"); }
        }

        public override int SortIndex
        {
            get { return 3; }
        }
    }

}
