/*
 * Names video elements: IsSupport accepts only Video instances, and Get returns the localized
 * "Text.VideoName" string for them.
 */
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("ShapeElementNameDescriptor.VideoNameDescriptor")]
    class VideoNameDescriptor : IShapeElementNameDescriptor
    {
        public bool IsSupport(ShapeElement element)
        {
            return element is Video;
        }

        public object Get(ShapeElement element)
        {
            return SR.Get("Text.VideoName");
        }
    }
}
