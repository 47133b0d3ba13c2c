/*
 * Stops animation playback for the "Animation Stop" verb, returning null rather than an undoable
 * action.
 */
namespace BelraRio.Animations
{
    using BelraRio.Framework;

    [Verb("Animation", "Stop")]
    [AddIn("Verbs.Animation.Stop")]
    class StopAnimationVerb : WorkshopVerb, IVerb
    {
        public StopAnimationVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            IAnimationService animService = GetSpareService<IAnimationService>();
            animService.Stop();

            return null;
        }
    }
}
