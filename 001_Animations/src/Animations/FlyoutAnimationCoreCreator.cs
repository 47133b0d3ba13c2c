/*
 * Creates a FlyoutAnimationCore for any stored animation whose Type is exactly "Flyout". IsSupport
 * does the match, and Create builds the core without checking the type again.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Flyout.CoreCreator")]
    internal sealed class FlyoutAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public IAnimationCore Create(Animation animation)
        {
            return new FlyoutAnimationCore(animation);
        }

        public bool IsSupport(Animation animation)
        {
            return animation.Type == "Flyout";
        }

        #endregion
    }
}
