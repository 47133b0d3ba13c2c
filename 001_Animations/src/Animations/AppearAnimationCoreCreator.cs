/*
 * Maps animations whose Type equals "Appear" under a case-sensitive string.Compare to a new
 * AppearAnimationCore, leaving IsExit false; a null animation throws in IsSupport.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Documents.Xaml;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn]
    internal class AppearAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public bool IsSupport(Animation animation)
        {
            return string.Compare(animation.Type, "Appear") == 0;
        }

        public IAnimationCore Create(Animation animation)
        {
            return new AppearAnimationCore(animation);
        }

        #endregion
    }
}
