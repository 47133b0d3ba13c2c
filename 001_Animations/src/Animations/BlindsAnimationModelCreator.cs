/*
 * Creates the Animation model for "Blinds" and "ExitBlinds" entries, first writing default
 * parameters into the inherited Parameter.
 */
namespace BelraRio.Animations
{
    using BelraRio.Documents;
    using BelraRio.Framework;

    [AddIn("Animations.Blinds.ModelCreator")]
    sealed class BlindsAnimationModelCreator : AnimationModelCreator, IAnimationModelCreator
    {
        public override bool IsSupport(string type)
        {
            return string.Compare(type, "Blinds") == 0 ||
                   string.Compare(type, "ExitBlinds") == 0;
        }

        public override Animation InnerCreater(AnimationUIDescriptor descriptor)
        {
            // Each call sets a blind height of 25 and copies the descriptor's parameter in as the
            // orientation. SetValue ignores a null or empty orientation.
            Parameter.SetValue("blindsHeight", "25");
            Parameter.SetValue("orientation", descriptor.Parameter);
            Animation anim = new Animation() { Type = descriptor.Type };
            return anim;
        }
    }
}
