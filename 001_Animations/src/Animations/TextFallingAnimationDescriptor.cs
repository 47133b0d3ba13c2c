/*
 * Supplies the display metadata for the TextFalling entry effect: Enter group, a title from the
 * "Text.TextFalling" resource, thumbnails under Effects/TextFalling and sort value 201.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal sealed class TextFallingAnimationDescriptor : AnimationDescriptor
    {
        public override string Group
        {
            get { return AnimationGroupConst.Enter; }
        }

        public override string Title
        {
            get { return SR.Get("Text.TextFalling"); }
        }

        public override string Type
        {
            get { return "TextFalling"; }
        }

        public override ImageSource Thumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/TextFalling/TextFalling.png"); }
        }

        public override ImageSource MiniThumbnail
        {
            get { return AnimationHelper.MakeSource("Effects/TextFalling/MiniTextFalling.png"); }
        }

        public override int SortIndex
        {
            get { return 201; }
        }

        /// <summary>
        /// Unlike the other descriptors here, it limits itself to text: any shape that is not a
        /// TextShapeElement, null included, gets false.
        /// </summary>
        public override bool IsSupport(ShapeElement shape)
        {
            return (shape is TextShapeElement);
        }
    }

}
