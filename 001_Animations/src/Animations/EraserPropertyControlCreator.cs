/*
 * Offers the eight wipe directions for Eraser and EraserExit. Each key is the gradient start point
 * that gets stored as "dir", and each is paired with a label in entrance or exit wording.
 */
using System;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class EraserPropertyControlCreator : IAnimPropertyControlCreator
    {
        #region IAnimPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return String.Compare(type, "Eraser") == 0 || String.Compare(type, "EraserExit") == 0;
        }

        public IAnimPropertyControl Create(string type)
        {
            KeyValuePairPropertyControl control = new KeyValuePairPropertyControl();
            // Only the exact type "Eraser" gets entrance labels; "EraserExit" gets exit labels.
            bool isIn = String.Compare(type, "Eraser") == 0;
            // Keys are "x,y" start points that EraserAnimationCore mirrors to find the end, so
            // "0.5,1" runs from (0.5,1) to (0.5,0).
            control.Add("0.5,1", isIn ? SR.Get("Text.FromTop") : SR.Get("Text.ToBottom"));
            control.Add("0,0.5", isIn ? SR.Get("Text.FromRight") : SR.Get("Text.ToLeft"));
            control.Add("1,0.5", isIn ? SR.Get("Text.FromLeft") : SR.Get("Text.ToRight"));
            control.Add("0.5,0", isIn ? SR.Get("Text.FromBottom") : SR.Get("Text.ToTop"));
            control.Add("0,1", isIn ? SR.Get("Text.FromRightTop") : SR.Get("Text.ToLeftBottom"));
            control.Add("1,1", isIn ? SR.Get("Text.FromLeftTop") : SR.Get("Text.ToRightBottom"));
            control.Add("0,0", isIn ? SR.Get("Text.FromRightBottom") : SR.Get("Text.ToLeftTop"));
            control.Add("1,0", isIn ? SR.Get("Text.FromLeftBottom") : SR.Get("Text.ToRightTop"));

            return control;
        }

        #endregion
    }
}
