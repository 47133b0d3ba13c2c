/*
 * Plugs the Box zoom core into the add-in system: an animation whose Type is exactly "Box" gets a
 * new BoxAnimationCore.
 */
using System;
using BelraRio.Documents;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
      [AddIn]
    class BoxAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            // This is a plain == comparison, so the match is case-sensitive.
            return animation.Type == "Box";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new BoxAnimationCore(animation);
        }

        #endregion
    }
}
