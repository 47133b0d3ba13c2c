/*
 * Maps animations whose Type equals "Vanish" under a case-sensitive string.Compare to an
 * AppearAnimationCore with IsExit set, so the mask logic runs in reverse and PriorityInitialize
 * reports true.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Documents.Xaml;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class VanishAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public bool IsSupport(Animation animation)
        {
            return string.Compare(animation.Type, "Vanish") == 0;
        }

        public IAnimationCore Create(Animation animation)
        {
            return new AppearAnimationCore(animation) { IsExit = true };
        }

        #endregion
    }
}
