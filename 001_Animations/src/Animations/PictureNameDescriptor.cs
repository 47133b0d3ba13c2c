/*
 * Names pictures: IsSupport accepts only Picture elements, and Get returns the localized
 * "Text.PictureName" string for them.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.PictureNameDescriptor")]
    class PictureNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is Picture;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.PictureName");
        }
    }
}
