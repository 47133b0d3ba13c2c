/*
 * Names stipple elements: IsSupport accepts only Stipple instances, and Get returns the localized
 * "Text.StippleName" string for them.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.StippleNameDescriptor")]
    class StippleNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is Stipple;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.StippleName");
        }
    }
}
