/*
 * Describes the "AfterLast" animation event: IsSupport matches that type name case-insensitively,
 * and Get loads its bitmap through AnimationHelper.MakeSource and wraps it in a left-aligned,
 * vertically centred Image sized to the bitmap.
 */
using System;
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("AnimationEventDescriptor.AfterLastEventDescriptor")]
    class AfterLastEventDescriptor : IAnimationEventDescriptor
    {
        public bool IsSupport(string type)
        {
            return String.Compare(type, "AfterLast", true) == 0;
        }

        public object Get()
        {
            var source  = AnimationHelper.MakeSource("Descriptor/EventDescriptor/AfterLast.png");
            return new Image { Width = source.Width, Height = source.Height, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = System.Windows.VerticalAlignment.Center, Source = source };
        }
    }
}
