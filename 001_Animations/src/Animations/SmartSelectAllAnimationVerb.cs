/*
 * A verb that selects every animation in the animation pad and then focuses the pad. It is enabled
 * when a pad with ID AnimationPad exists and the main window's pad zone is active; no existing
 * selection is required.
 */
using System;
using System.Linq;
using BelraRio.Framework;
using BelraRio.Animations;

namespace BelraRio.Animations
{
    [BelraRio.AddInAttribute("Verbs.Animation.Remove")]
    [BelraRio.Framework.VerbAttribute("Animation", "SmartSelectAll")]
    internal class SmartSelectAllAnimationVerb : WorkshopVerb
    {
        private const string AnimationPadId = "AnimationPad";

        public SmartSelectAllAnimationVerb(VerbID id)
            : base(id)
        {
        }

        public override bool Enabled
        {
            get
            {
                IUIService us = base.GetSpareService<IUIService>();
                IMainWindowWrapper mw = us.GetWindow<IMainWindowWrapper>();

                IPadService ps = base.GetSpareService<IPadService>();
                return ps.Pads.Any(p => string.Compare(p.ID, AnimationPadId) == 0) && mw.ActiveArea == MainWindowArea.PadZone;
            }
        }

        protected override IAction ExecuteCore(object arg)
        {
            IPadService ps = base.GetSpareService<IPadService>();

            IAnimPad animationPad = ((IAnimPad)ps.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0));
            //选择全部的动画
            animationPad.SelectedAnimation = animationPad.Animations;

            // Focus is given after the selection changes, so the pad takes input focus.
            animationPad.Focus();

            return null;
        }
    }
}
