/*
 * Supplies a new PathInputControl for input type "path". The string.Compare check is
 * case-sensitive, so "Path" does not match.
 */
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class PathInputCreator : IInputControlCreator
    {

        #region IInputControlCreator 成员

        public bool IsSupport(string type)
        {
            return string.Compare(type, "path") == 0;
        }

        public IInputPropertyControl Create()
        {
            return new PathInputControl();
        }

        #endregion
    }
}
