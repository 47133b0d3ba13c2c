/*
 * Turns an add-animation verb argument into an undoable action. ExecuteCore finds the animation
 * pad and accepts only a non-empty sequence of Animation objects. It wraps them, together with the
 * animation service, in the nested AddAnimationAction. Redo activates the right pad area, adds
 * every animation and selects them on the pad. Undo removes each one again by looking it up by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    [VerbAttribute("Animation", "Add")]
    [AddIn("Verbs.Animation.Add")]
    internal class AddAnimationVerb : WorkshopVerb, IVerb
    {
        public AddAnimationVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            IPadService service = GetSpareService<IPadService>();

            const string AnimationPadId = "AnimationPad";
            // Single throws unless exactly one pad has this ID, and the as cast leaves pad null if
            // that pad is not an IAnimPad; the pad is looked up even when no action is built.
            IAnimPad pad = service.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0) as IAnimPad;

            IEnumerable<Animation> anims = arg as IEnumerable<Animation>;
            // A null argument, another argument type or an empty sequence yields null, so no
            // action is created.
            if (anims != null && anims.Count() > 0)
            {
                return new AddAnimationAction(GetSpareService<IAnimationService>(), pad, anims);
            }

            return null;
        }

        private class AddAnimationAction : Action
        {
            private static readonly VerbID ActiveAreaVerbId = new VerbID("Workshop", "ActiveArea");
            public AddAnimationAction(IAnimationService animService, IAnimPad pad, IEnumerable<Animation> anim)
            {
                // Debug.Assert only checks in debug builds, and pad is not checked.
                Debug.Assert(animService != null && anim != null);

                AnimService = animService;
                Anims = anim;
                Pad = pad;
            }

            #region property
            private IAnimPad Pad
            {
                get;
                set;
            }

            private IAnimationService AnimService
            {
                get;
                set;
            }

            private IEnumerable<Animation> Anims
            {
                get;
                set;
            }
            #endregion

            #region Action

            public override void Redo()
            {
                IVerbService verbs = AnimService.Workshop.GetService<IVerbService>();

                verbs.Execute(ActiveAreaVerbId, MainWindowArea.RightPad);

                foreach (Animation anim in Anims)
                {
                    AnimService.Add(anim);
                }

                Pad.SelectedAnimation = Anims;
            }

            public override void Undo()
            {
                foreach (Animation anim in Anims)
                {
                    // Single throws if the service holds no animation, or more than one, with this
                    // ID, so Undo relies on each animation having been added once by Redo.
                    Animation animation = AnimService.Animations.Single(a => (a.ID == anim.ID));
                    AnimService.Remove(animation);
                }
            }
            #endregion
        }
    }
}
