/*
 * Creates the model object for both the Appear and the Vanish effect, so one creator serves the
 * show/hide pair.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.Appear.ModelCreator")]
    internal sealed class AppearAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        #region IAnimationModelCreator

        public override bool IsSupport(string type)
        {
            return string.Compare(type, "Appear") == 0 || string.Compare(type, "Vanish") == 0;
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // Type is copied from the descriptor, so this one method yields either an "Appear" or
            // a "Vanish" animation.
            Animation anim = new Animation { Type = descriptor.Type };
            return anim;
        }

        #endregion
    }

}
