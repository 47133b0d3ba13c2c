/*
 * Turns a UI descriptor into a Scale animation whose "scale" is always "2", whatever the
 * descriptor holds. The returned animation sets only its Type.
 */
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    [AddIn("Animations.Scale.ModelCreator")]
    internal sealed class ScaleAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return type == "Scale";
        }

        public override Documents.Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            Parameter.SetValue("scale", "2");

            Documents.Animation anim = new Documents.Animation()
            {
                Type = "Scale"
            };
            return anim;
        }
    }

}
