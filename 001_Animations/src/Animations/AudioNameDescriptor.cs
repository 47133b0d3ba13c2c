/*
 * Names audio elements: IsSupport accepts only Audio elements, and Get returns the localized
 * "Text.AudioName" string for them.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("AudioNameDescriptor.VideoNameDescriptor")]
    class AudioNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is Audio;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.AudioName");
        }
    }
}
