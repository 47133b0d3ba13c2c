/*
 * Describes the "WithLast" animation event, matched case-insensitively; unlike the other event
 * descriptors, Get returns an empty string instead of building an icon Image.
 */
using System;
using System.Windows.Controls;

using BelraRio.Animations;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("AnimationEventDescriptor.WithLastEventDescriptor")]
    class WithLastEventDescriptor : IAnimationEventDescriptor
    {
        public bool IsSupport(string type)
        {
            return String.Compare(type, "WithLast", true) == 0;
        }

        public object Get()
        {
            return String.Empty;
        }
    }
}
