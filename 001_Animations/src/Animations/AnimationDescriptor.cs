/*
 * Base for animation descriptors. Subclasses supply the group, title, type, sort order and
 * thumbnails shown for an effect, while IsSupport decides which shapes the effect may target.
 */
using System;
using System.Windows.Media;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    abstract class AnimationDescriptor : IAnimationDescriptor
    {
        #region IAnimationDescriptor 成员

        public abstract string Group { get; }

        public abstract string Title { get; }

        public abstract string Type { get; }

        public abstract int SortIndex { get; }

        /// <summary>
        /// An OLE shape whose ProgramID is exactly "flash/swf" is rejected, and any other OLE shape
        /// is accepted. For all other shapes, only null is rejected.
        /// </summary>
        public virtual bool IsSupport(ShapeElement shape)
        {
            //embed flash only support FlashPlayer
            if (shape is OleShapeElement)
            {
                return string.Compare((shape as OleShapeElement).ProgramID, "flash/swf") == 0 ? false : true;
            }

            return shape != null;
        }

        public abstract ImageSource Thumbnail { get; }

        public abstract ImageSource MiniThumbnail { get; }
        #endregion
    }
}
