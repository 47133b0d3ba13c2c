/*
 * Produces the model object for the "Seesaw" type, matched with an ordinal == comparison.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Documents.Xaml;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.Scale.ModelCreator")]
    internal sealed class SeesawAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        #region IAnimationModelCreator

        public override bool IsSupport(string type)
        {
            return type == "Seesaw";
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // This writes "range" as 10 to the inherited Parameter before the animation is built,
            // the same number SeesawAnimationCore falls back to when it cannot parse one.
            Parameter.SetValue("range", "10");
            Animation anim = new Animation { Type = "Seesaw" };
            return anim;
        }

        #endregion
    }

}
