/*
 * Names text shapes: IsSupport accepts only TextShapeElement instances, and Get returns the
 * localized "Text.TextName" string for them.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.TextNameDescriptor")]
    class TextNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is TextShapeElement;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.TextName");
        }
    }
}
