/*
 * Registers EraserAnimationCore as the core for animations whose Type is exactly "Eraser", matched
 * with a case-sensitive == comparison.
 */
using System;
using BelraRio.Documents;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
     [AddIn]
    class EraserAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "Eraser";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new EraserAnimationCore(animation);
        }

        #endregion
    }
}
