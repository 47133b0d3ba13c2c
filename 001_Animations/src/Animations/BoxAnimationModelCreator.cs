/*
 * Turns a "Box" or "BoxExit" UI descriptor into an Animation model, copying the descriptor type
 * and storing its parameter under "zoomMode".
 */
using System;
using BelraRio.Animations;
using BelraRio.Framework;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    [AddIn("Animations.Box.ModelCreator")]
    sealed class BoxAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return String.Compare(type, "Box") == 0 || String.Compare(type, "BoxExit") == 0;
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // BoxAnimationCore reads this same key and treats only the value "out" specially.
            base.Parameter.SetValue("zoomMode", descriptor.Parameter);
            Animation ani = new Animation();
            ani.Type = descriptor.Type;
            return ani;
        }
    }
}
