/*
 * Describes the "Beginning" animation event: IsSupport matches that type name case-insensitively,
 * and Get builds a left-aligned, vertically centred Image from a bitmap loaded through
 * AnimationHelper.MakeSource.
 */
using System;
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("AnimationEventDescriptor.BeginningEventDescriptor")]
    class BeginningEventDescriptor : IAnimationEventDescriptor
    {
        public bool IsSupport(string type)
        {
            return String.Compare(type, "Beginning", true) == 0;
        }

        public object Get()
        {
            var source = AnimationHelper.MakeSource("Descriptor/EventDescriptor/Beginning.png");
            // Width and height are copied from the bitmap, so the icon shows at its own size.
            return new Image { Width = source.Width, Height = source.Height, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = System.Windows.VerticalAlignment.Center, Source = source };
        }
    }
}
