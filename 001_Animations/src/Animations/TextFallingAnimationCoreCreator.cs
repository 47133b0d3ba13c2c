/*
 * Pairs animations whose Type is "TextFalling" with a new FlyinAnimationCore. Create builds that
 * core for any animation it is given, while IsSupport accepts only that type.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.TextFalling.CoreCreator")]
    internal sealed class TextFallingAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public IAnimationCore Create(Animation anim)
        {
            return new FlyinAnimationCore(anim);
        }

        public bool IsSupport(Animation anim)
        {
            // Exact, case-sensitive comparison. A null Type gives false, and a null anim throws
            // NullReferenceException.
            return (anim.Type == "TextFalling");
        }

        #endregion
    }
}
