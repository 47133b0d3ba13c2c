/*
 * Maps animations of type "ExitBlinds", matched with an ordinal == comparison, to a
 * BlindsAnimationCore with IsExit set, so the entry and exit blinds share one core class.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Documents.Xaml;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.ExitBlinds.CoreCreator")]
    internal sealed class ExitBlindsAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator

        public IAnimationCore Create(Animation anim)
        {
            return new BlindsAnimationCore(anim) { IsExit = true };
        }

        public bool IsSupport(Animation anim)
        {
            return (anim.Type == "ExitBlinds");
        }

        #endregion
    }
}
