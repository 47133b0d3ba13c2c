/*
 * Maps stored animations whose Type is exactly "Rotate" to a new RotateAnimationCore: IsSupport
 * does the match and Create builds the core.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Rotate.CoreCreator")]
    internal sealed class RotateAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public IAnimationCore Create(Animation anim)
        {
            return new RotateAnimationCore(anim);
        }

        public bool IsSupport(Animation anim)
        {
            return anim.Type == "Rotate";
        }

        #endregion
    }
}
