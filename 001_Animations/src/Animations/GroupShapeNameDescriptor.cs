/*
 * Names group shapes: IsSupport accepts only GroupShapeElement instances, and Get returns the
 * localized "Text.GroupName" string.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.GroupShapeNameDescriptor")]
    class GroupShapeNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is GroupShapeElement;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.GroupName");
        }
    }
}
