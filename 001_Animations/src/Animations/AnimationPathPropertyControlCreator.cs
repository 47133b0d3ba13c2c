/*
 * Supplies the property editor for Path animations. IsSupport accepts only the exact type "Path",
 * and Create returns a new PathPropertyControl whatever type string is passed.
 */
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class PathPropertyControlCreator : IAnimPropertyControlCreator
    {
        #region IPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return type == "Path";
        }

        public IAnimPropertyControl Create(string type)
        {
            return new PathPropertyControl();
        }

        #endregion
    }
}
