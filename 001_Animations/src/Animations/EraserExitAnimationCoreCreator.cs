/*
 * Maps animations of type "EraserExit", matched with an ordinal == comparison, to an
 * EraserAnimationCore with IsExit set, reusing the entry effect's core.
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class EraserExitAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "EraserExit";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new EraserAnimationCore(animation) { IsExit = true };
        }

        #endregion
    }
}
