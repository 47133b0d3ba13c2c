/*
 * Creates "TextFalling" animations. InnerCreater writes two values into the inherited Parameter,
 * then returns an Animation whose Type is the one that TextFallingAnimationCoreCreator.IsSupport
 * accepts.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio;

namespace BelraRio.Animations
{
    [AddIn("Animations.TextFalling.ModelCreator")]
    internal sealed class TextFallingAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        #region IAnimationModelCreator

        public override bool IsSupport(string type)
        {
            return type == "TextFalling";
        }

        /// <remarks>文字从幻灯片上方落下: 自上方飞入</remarks>
        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // These values go only to Parameter, and the Paras of the returned Animation is not
            // set here.
            Parameter.SetValue("dir", "0.5,0");
            Parameter.SetValue("moveSpeed", "200");
            Animation anim = new Animation { Type = "TextFalling" };
            return anim;
        }

        #endregion
    }
}
