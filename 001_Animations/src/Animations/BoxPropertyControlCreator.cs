/*
 * Supplies the option control for Box and BoxExit animations: a key/value list whose chosen key
 * becomes the zoomMode parameter.
 */
using System;
using BelraRio.Animations;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("")]
    class BoxPropertyControlCreator : IAnimPropertyControlCreator
    {
        #region IAnimPropertyControlCreator 成员

        public bool IsSupport(string type)
        {
            return String.Compare(type, "Box") == 0 || String.Compare(type, "BoxExit") == 0;
        }

        public IAnimPropertyControl Create(string type)
        {
            KeyValuePairPropertyControl control = new KeyValuePairPropertyControl();
            // The keys are the stored values, and only "out" changes BoxAnimationCore's behavior;
            // the type argument is not consulted.
            control.Add("in", SR.Get("Text.ZoomIn"));
            control.Add("out", SR.Get("Text.ZoomOut"));
            return control;
        }

        #endregion
    }
}
