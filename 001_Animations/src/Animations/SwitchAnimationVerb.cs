/*
 * Toggles playback for the "Workshop SwitchAnimation" verb: IsRuning reports the service's
 * IsAnimating state, and running the verb stops a playing animation or starts an idle one,
 * returning no action.
 */
namespace BelraRio.Animations
{
    using BelraRio.Framework;

    [Verb("Workshop", "SwitchAnimation")]
    [AddIn("Verbs.Animation.Start")]
    class SwitchAnimationVerb : WorkshopVerb, IVerb
    {
        public SwitchAnimationVerb(VerbID id)
            : base(id)
        {
        }

        public override bool IsRuning(object arg)
        {
            IAnimationService animService = GetSpareService<IAnimationService>();
            return animService.IsAnimating;
        }

        protected override IAction ExecuteCore(object arg)
        {
            IAnimationService animService = GetSpareService<IAnimationService>();
            // The state is read at each run, so runs in a row take turns between Stop and Start.
            if (animService.IsAnimating)
            {
                animService.Stop();
            }
            else
            {
                animService.Start();
            }

            return null;
        }
    }
}
