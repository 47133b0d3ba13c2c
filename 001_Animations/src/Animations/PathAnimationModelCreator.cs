/*
 * Turns a UI descriptor into a Path animation. The descriptor's parameter is stored as "data", the
 * point list PathAnimationCore parses, and moveSpeed is fixed at "200". The returned animation
 * sets only its Type.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Path.ModelCreator")]
    internal sealed class PathAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {

        public override bool IsSupport(string type)
        {
            return type == "Path";
        }

        public override Documents.Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Parameter.SetValue("data", descriptor.Parameter);
            Parameter.SetValue("moveSpeed","200");
            Documents.Animation anim = new Documents.Animation()
            {
                Type = "Path"
            };
            return anim;
        }
    }
}
