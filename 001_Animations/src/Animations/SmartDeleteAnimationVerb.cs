/*
 * A verb that removes the animations selected in the animation pad by executing the
 * Animation.Remove verb with that selection. It is enabled only when a pad with ID AnimationPad
 * exists, at least one animation in it is selected, and the main window's pad zone is active.
 */
using System;
using System.Linq;
using BelraRio.Framework;
using BelraRio.Animations;

namespace BelraRio.Animations
{
    [BelraRio.AddInAttribute("Verbs.Animation.Remove")]
    [BelraRio.Framework.VerbAttribute("Animation", "SmartDelete")]
    internal class SmartDeleteAnimationVerb : WorkshopVerb
    {
        private const string AnimationPadId = "AnimationPad";

        private static readonly VerbID RemoveAnimationVerbId = new VerbID("Animation", "Remove");

        public SmartDeleteAnimationVerb(VerbID id)
            : base(id)
        {
        }

        public override bool Enabled
        {
            get
            {
                IUIService us = base.GetSpareService<IUIService>();
                IPadService ps = base.GetSpareService<IPadService>();

                IMainWindowWrapper mw = us.GetWindow<IMainWindowWrapper>();
                // SingleOrDefault gives null when no pad matches, but it throws if several pads
                // share the ID.
                IAnimPad animationPad = ((IAnimPad)ps.Pads.SingleOrDefault(p => string.Compare(p.ID, AnimationPadId) == 0));
                //SelectCount表示被选中的动画个数
                return animationPad != null && animationPad.SelectCount > 0 && mw.ActiveArea == MainWindowArea.PadZone;
            }
        }

        protected override IAction ExecuteCore(object arg)
        {
            IPadService ps = base.GetSpareService<IPadService>();

            // Single throws if the pad is missing, so this step depends on the Enabled conditions
            // holding.
            IAnimPad animationPad = ((IAnimPad)ps.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0));

            //删除选中的动画。
            base.Service.Execute(RemoveAnimationVerbId, new object[] { animationPad.SelectedAnimation, false });

            return null;
        }
    }
}
