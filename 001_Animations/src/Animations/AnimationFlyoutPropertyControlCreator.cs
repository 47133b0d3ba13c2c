/*
 * Builds the direction choices for the Flyout property editor. IsSupport accepts only the exact
 * type "Flyout", and Create returns a control holding eight key and label entries.
 */
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class FlyoutPropertyControlCreator : IAnimPropertyControlCreator
    {
        #region IPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return type == "Flyout";
        }

        public IAnimPropertyControl Create(string type)
        {
            // Keys use the "x,y" form FlyoutAnimationCore parses from dir and name the edge or
            // corner the shape leaves past; for example, "1,0" is the top-right corner.
            KeyValuePairPropertyControl c = new KeyValuePairPropertyControl ();
            c.Add("0.5,1", SR.Get("Text.ToBottom"));
            c.Add("0,0.5", SR.Get("Text.ToLeft"));
            c.Add("1,0.5", SR.Get("Text.ToRight"));
            c.Add("0.5,0", SR.Get("Text.ToTop"));
            c.Add("0,1", SR.Get("Text.ToLeftBottom"));
            c.Add("1,1", SR.Get("Text.ToRightBottom"));
            c.Add("0,0", SR.Get("Text.ToLeftTop"));
            c.Add("1,0", SR.Get("Text.ToRightTop"));
            
            return c;
        }

        #endregion
    }
}
