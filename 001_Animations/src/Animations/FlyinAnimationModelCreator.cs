/*
 * Turns a UI descriptor into a Flyin animation. The descriptor's parameter is stored under "dir"
 * and moveSpeed is fixed at "200", the keys FlyinAnimationCore reads. The returned animation sets
 * only its Type.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Flyin.ModelCreator")]
    internal sealed class FlyinAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return type == "Flyin";
        }

        public override Documents.Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Parameter.SetValue("dir", descriptor.Parameter);
            Parameter.SetValue("moveSpeed", "200");


            Documents.Animation anim = new Documents.Animation()
            {
                Type = "Flyin"
            };
            return anim;
        }
    }
}
