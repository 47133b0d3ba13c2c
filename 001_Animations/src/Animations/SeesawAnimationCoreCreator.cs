/*
 * Maps animations whose Type is exactly "Seesaw" to a new SeesawAnimationCore, which reads the
 * "range" parameter when it prepares the rocking rotation.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Documents.Xaml;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.Scale.CoreCreator")]
    internal sealed class SeesawAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public IAnimationCore Create(Animation anim)
        {
            return new SeesawAnimationCore(anim);
        }

        public bool IsSupport(Animation anim)
        {
            return (anim.Type == "Seesaw");
        }

        #endregion
    }
}
