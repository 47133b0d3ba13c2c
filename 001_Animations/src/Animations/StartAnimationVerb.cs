/*
 * Starts animation playback for the "Animation Start" verb, returning null rather than an undoable
 * action.
 */
namespace BelraRio.Animations
{
    using BelraRio.Framework;

    [Verb("Animation", "Start")]
    [AddIn("Verbs.Animation.Start")]
    class StartAnimationVerb : WorkshopVerb, IVerb
    {
        public StartAnimationVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            IAnimationService animService = GetSpareService<IAnimationService>();
            animService.Start();

            return null;
        }
    }
}
