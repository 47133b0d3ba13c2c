/*
 * Turns the "Animation Remove" verb into an undoable action that deletes a set of animations and
 * can put them back at their old positions. ExecuteCore expects an object array holding the
 * animations and a flag that marks the action as automatic, and any other argument gives no
 * action. Redo records each animation's index before removing any of them. Undo puts them back in
 * rising index order and moves their pad entries to match.
 */
namespace BelraRio.Animations
{
    using System.Collections.Generic;
    using System.Linq;

    using BelraRio.Documents;
    using BelraRio.Framework;

    [Verb("Animation", "Remove")]
    [AddIn("Verbs.Animation.Remove")]
    class RemoveAnimationVerb : WorkshopVerb, IVerb
    {
        private const string AnimationPadId = "AnimationPad";

        public RemoveAnimationVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            object[] args = arg as object[];
            if (args != null && args.Length == 2)
            {
                IEnumerable<Animation> anims = args[0] as IEnumerable<Animation>;
                IPadService padService = GetSpareService<IPadService>();
                IAnimPad animPad = (IAnimPad)padService.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0);
                bool isAuto = false;
                // The flag is read through ToString, so both a bool and the text "True" count, and
                // anything that does not parse leaves it false.
                bool.TryParse(args[1].ToString(), out isAuto);
                return new RemoveAnimationAction(GetSpareService<IAnimationService>(), anims.ToArray(), animPad, isAuto);
            }

            return null;
        }

        class RemoveAnimationAction : Action
        {
            private bool isAutomaticaly = false;
            private Dictionary<Animation, int> animationIndexs = new Dictionary<Animation, int>();

            public RemoveAnimationAction(IAnimationService animService, IEnumerable<Animation> anims, IAnimPad animPad, bool isAuto)
            {
                AnimService = animService;
                Anims = anims;
                AnimPad = animPad;
                isAutomaticaly = isAuto;
            }

            public override bool IsAutomatically
            {
                get { return isAutomaticaly; }
            }

            public IAnimationService AnimService { get; private set; }

            public IAnimPad AnimPad { get; private set; }

            public IEnumerable<Animation> Anims { get; private set; }

            public override void Redo()
            {
                // All indices are taken before any removal, so each one is a position in the full
                // list. Removing in the same pass would shift the indices of later animations.
                animationIndexs.Clear();
                foreach (Animation anim in Anims.ToArray()) 
                {
                    Animation animation = AnimService.Animations.Single(a => a.ID == anim.ID);
                    int index = AnimService.Animations.IndexOf(animation);
                    animationIndexs.Add(anim, index);
                }

                foreach (Animation anim in Anims.ToArray())
                {
                    Animation animation = AnimService.Animations.Single(a => a.ID == anim.ID);
                    AnimService.Remove(animation);
                }
            }

            public override void Undo()
            {
                // Reinserting in rising index order restores every position. For animations at 1
                // and 3, inserting at 1 first means the one at 3 lands back at 3.
                foreach (Animation anim in Anims.OrderBy(a => animationIndexs[a]))
                {
                    int index = animationIndexs[anim];
                    // The animation is added to the service and then moved to its recorded index
                    // by Remove and Insert.
                    AnimService.Add(anim);
                    AnimService.Animations.Remove(anim);
                    AnimService.Animations.Insert(index, anim);
                    // index - (Count - 1) is the distance from the last position to the recorded
                    // one. With 6 animations and index 2, the pad entry moves by -3.
                    int offset = AnimService.Animations.Count - 1;
                    AnimPad.ChangePosition(anim, index - offset);
                }

                animationIndexs.Clear();
            }
        }
    }
}
