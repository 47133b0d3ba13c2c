/*
 * Creates the model for the "Flickering" descriptor type. The Animation's Type is set to the
 * literal "Flickering" rather than copied, and no parameter is stored.
 */
using System;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio.Animations;

namespace BelraRio.Animations
{
    [AddIn("Animations.Flickering.ModelCreator")]
    sealed class FlickeringAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return type == "Flickering";
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Animation ani = new Animation();
            ani.Type = "Flickering";
            return ani;
        }
    }
}
