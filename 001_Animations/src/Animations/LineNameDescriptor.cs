/*
 * Names common shapes whose PresetClass equals "Line", compared case-insensitively, with the
 * localized "Text.LineName"; all other common shapes fall to CommonShapeNameDescriptor.
 */
using System;
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.LineNameDescriptor")]
    class LineNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is CommonShapeElement && String.Compare(((CommonShapeElement)element).PresetClass, "Line", true) == 0;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.LineName");
        }
    }
}
