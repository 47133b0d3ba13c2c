/*
 * Maps stored animations whose Type is exactly "Flyin" to a FlyinAnimationCore: IsSupport does the
 * match and Create builds the core for that animation.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn]
    class FlyinAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "Flyin";
        }

        public IAnimationCore Create(Animation animation)
        {
            return new FlyinAnimationCore(animation);
        }

        #endregion
    }
}
