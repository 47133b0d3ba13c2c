/*
 * Maps animations whose Type is exactly "Flickering" to a new FlickeringAnimationCore; the match
 * uses a case-sensitive == comparison.
 */
using System;
using BelraRio.Documents;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
     [AddIn]
    class FlickeringAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "Flickering";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new FlickeringAnimationCore(animation);
        }

        #endregion
    }
}
