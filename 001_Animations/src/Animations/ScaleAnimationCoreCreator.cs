/*
 * Maps stored animations whose Type is exactly "Scale" to a new ScaleAnimationCore: IsSupport does
 * the match and Create builds the core.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Scale.CoreCreator")]
    internal sealed class ScaleAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public IAnimationCore Create(Animation anim)
        {
            return new ScaleAnimationCore(anim);
        }

        public bool IsSupport(Animation anim)
        {
            return anim.Type == "Scale";
        }

        #endregion
    }
}
