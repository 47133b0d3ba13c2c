/*
 * Maps stored animations whose Type is exactly "Path" to a new PathAnimationCore: IsSupport does
 * the match and Create builds the core.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn]
    class PathAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public bool IsSupport(Documents.Animation animation)
        {
            return animation.Type == "Path";
        }

        public IAnimationCore Create(Documents.Animation animation)
        {
            return new PathAnimationCore(animation);
        }

        #endregion
    }
}
