/*
 * Supplies the display metadata for the FadeIn entry effect: Enter group, a title from the
 * "Text.FadeIn" resource, thumbnails under Effects/FadeIn and sort value 4.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class FadeInAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.FadeIn"); }
        }

        public override string Type
        {
            // The fade-out counterpart, "FadeOut", is built by FadeOutAnimationCoreCreator as a
            // FadeAnimationCore with IsFadeOut set.
            get { return "FadeIn"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/FadeIn/FadeIn.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/FadeIn/MiniFadeIn.png"); }
        }

        public override int SortIndex
        {
            get { return 4; }
        }
    }

}
