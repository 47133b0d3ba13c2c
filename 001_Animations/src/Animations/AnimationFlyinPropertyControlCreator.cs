/*
 * Builds the direction choices for the Flyin property editor. IsSupport accepts only the exact
 * type "Flyin", and Create returns a control holding eight key and label entries.
 */
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class FlyinPropertyControlCreator : IAnimPropertyControlCreator
    {

        #region IPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return type == "Flyin";
        }

        public IAnimPropertyControl Create(string type)
        {
            // Each key is an "x,y" pair in the form FlyinAnimationCore parses from its dir
            // parameter, with 0, 0.5 or 1 per axis; for example, "0.5,1" names the bottom edge.
            KeyValuePairPropertyControl c = new KeyValuePairPropertyControl();
            c.Add("0.5,1", SR.Get("Text.FromBottom"));
            c.Add("0,0.5", SR.Get("Text.FromLeft"));
            c.Add("1,0.5", SR.Get("Text.FromRight"));
            c.Add("0.5,0", SR.Get("Text.FromTop"));
            c.Add("0,1", SR.Get("Text.FromLeftBottom"));
            c.Add("1,1", SR.Get("Text.FromRightBottom"));
            c.Add("0,0", SR.Get("Text.FromLeftTop"));
            c.Add("1,0", SR.Get("Text.FromRightTop"));

            return c;
        }

        #endregion
    }
}
