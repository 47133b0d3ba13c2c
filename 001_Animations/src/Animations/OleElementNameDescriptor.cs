/*
 * Names OLE elements: IsSupport accepts only OleShapeElement instances, and Get returns the
 * localized "Text.OleName" string.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.OleElementNameDescriptor")]
    class OleElementNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is OleShapeElement;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.OleName");
        }
    }
}
