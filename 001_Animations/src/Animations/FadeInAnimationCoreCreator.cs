/*
 * Maps animations whose Type is exactly "FadeIn" to FadeAnimationCore, whose direction comes from
 * its IsFadeOut property rather than from the type.
 */
using System;
using BelraRio.Documents;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn]
    class FadeInAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "FadeIn";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new FadeAnimationCore(animation);
        }

        #endregion
    }
}
