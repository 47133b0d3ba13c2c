/*
 * Supplies the display metadata for the Vanish effect: Exit group, a title from the "Text.Vanish"
 * resource, thumbnails under Effects/Appear and sort value 101.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class VanishAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Exit; }
        }

        public override string Title
        {
            get { return SR.Get("Text.Vanish"); }
        }

        public override string Type
        {
            // VanishAnimationCoreCreator and AppearAnimationModelCreator both match this string,
            // and the core creator plays it as an exit AppearAnimationCore.
            get { return "Vanish"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Appear/Vanish.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/Appear/MiniVanish.png"); }
        }

        public override int SortIndex
        {
            get { return 101; }
        }
    }
}
