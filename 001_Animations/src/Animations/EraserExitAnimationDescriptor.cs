/*
 * Supplies the display metadata for the EraserExit effect: Exit group, a title from the
 * "Text.EraserExit" resource, thumbnails under Effects/Eraser and sort value 103.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class EraserExitAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.EraserExit"); }
        }

        public override string Type
        {
            // EraserExitAnimationCoreCreator matches this string with an ordinal == comparison, so
            // the case must agree exactly.
            get { return "EraserExit"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Eraser/EraserExit.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Eraser/MiniEraserExit.png"); }
        }

        public override int SortIndex
        {
            get { return 103; }
        }
    }

}
