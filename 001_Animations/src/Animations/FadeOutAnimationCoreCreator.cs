/*
 * Maps animations of type "FadeOut", matched with an ordinal == comparison, to a FadeAnimationCore
 * with IsFadeOut set, reversing the fade direction.
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class FadeOutAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "FadeOut";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new FadeAnimationCore(animation) { IsFadeOut = true };
        }
        #endregion
    }
}
