/*
 * Builds the model for "Eraser" and "EraserExit" descriptors, keeping the descriptor type and
 * storing its parameter under "dir".
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio.Animations;

namespace BelraRio.Animations
{
    [AddIn("Animations.Eraser.ModelCreator")]
    sealed class EraserAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return String.Compare(type, "Eraser") == 0 || String.Compare(type, "EraserExit") == 0;
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // EraserAnimationCore parses this value as an "x,y" gradient start point.
            Parameter.SetValue("dir", descriptor.Parameter);
            Animation ani = new Animation();
            ani.Type = descriptor.Type;
            return ani;
        }
    }
}
