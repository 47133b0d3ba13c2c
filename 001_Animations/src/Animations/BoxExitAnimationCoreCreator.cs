/*
 * Maps animations of type "BoxExit", matched with an ordinal == comparison, to a BoxAnimationCore
 * with IsExit set, so the Box core also plays the exit.
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class BoxExitAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "BoxExit";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new BoxAnimationCore(animation) { IsExit = true };
        }

        #endregion
    }
}
