/*
 * Supplies the display metadata for the FadeOut effect: Exit group, a title from the
 * "Text.FadeOut" resource, thumbnails and sort value 104.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class FadeOutAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.FadeOut"); }
        }

        public override string Type
        {
            get { return "FadeOut"; }
        }

        public override ImageSource Thumbnail
        {
            // Both images live in the Effects/FadeIn folder next to the fade-in ones.
            get { return AnimationHelper.MakeSource("Effects/FadeIn/FadeOut.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/FadeIn/MiniFadeOut.png"); }
        }

        public override int SortIndex
        {
            get { return 104; }
        }
    }

}
