/*
 * Creates the model for "FadeIn" and "FadeOut" descriptors, copying only the descriptor type;
 * unlike the Box and Eraser creators, it stores no parameter.
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio.Animations;

namespace BelraRio.Animations
{
    [AddIn("Animations.FadeIn.ModelCreator")]
    sealed class FadeInAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return String.Compare(type, "FadeIn") == 0 || String.Compare(type, "FadeOut") == 0;
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Animation ani = new Animation();
            ani.Type = descriptor.Type;
            return ani;
        }
    }
}
