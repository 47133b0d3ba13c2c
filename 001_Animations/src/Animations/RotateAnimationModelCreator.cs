/*
 * Turns a UI descriptor into a Rotate animation by storing the descriptor's parameter under
 * "angle", the key RotateAnimationCore parses. Unlike the fly and path creators, it sets no
 * moveSpeed.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Rotate.ModelCreator")]
    internal sealed class RotateAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return type == "Rotate";
        }

        public override Documents.Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Parameter.SetValue("angle", descriptor.Parameter);

            Documents.Animation anim = new Documents.Animation()
            {
                Type = "Rotate"
            };
            return anim;
        }
    }
}
