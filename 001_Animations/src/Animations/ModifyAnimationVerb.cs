/*
 * Turns the "Animation Modify" verb into an undoable action that edits or reorders the animations
 * selected in the animation pad. ExecuteCore passes on the change arguments and the pad's current
 * selection, and the action clones that selection at once so Undo can restore it. Redo either
 * moves each selected animation one place up or down in both the service list and the pad, or
 * copies one field from the new animation onto every selected one. Undo makes the opposite move or
 * copies the saved field back.
 */
namespace BelraRio.Animations
{
    using System.Collections.Generic;
    using System.Linq;

    using BelraRio.Documents;
    using BelraRio.Framework;

    [Verb("Animation", "Modify")]
    [AddIn("Verbs.Animation.Modify")]
    class ModifyAnimationVerb : WorkshopVerb, IVerb
    {
        private const string AnimationPadId = "AnimationPad";

        public ModifyAnimationVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            // The argument must be AnimDataChangeEventArgs or the cast throws, and Single throws
            // unless exactly one pad has the ID "AnimationPad".
            AnimDataChangeEventArgs animArgs = (AnimDataChangeEventArgs)arg;
            IPadService padService = GetSpareService<IPadService>();
            IAnimPad animPad = (IAnimPad)padService.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0);
            return new ModifyAnimationAction(GetSpareService<IAnimationService>(), animPad, animPad.SelectedAnimation,
                animArgs);
        }

        class ModifyAnimationAction : Action
        {
            /// <summary>
            /// Clones taken at construction hold the values from before the change, which Undo
            /// writes back.
            /// </summary>
            private List<Animation> originalAnimations = new List<Animation>();
            private AnimDataChangeEventArgs dataChangeArgs;

            public ModifyAnimationAction(IAnimationService animService, IAnimPad pad, IEnumerable<Animation> oAnim,
                AnimDataChangeEventArgs args)
            {
                foreach (Animation animation in oAnim)
                {
                    originalAnimations.Add(Helper.Clone(animation));
                }

                AnimService = animService;
                AnimPad = pad;
                // OldAnim keeps the selected objects in the same order as the clones, so index i
                // in both lists refers to the same animation.
                OldAnim = new List<Animation>(oAnim);
                dataChangeArgs = args;
            }

            public IAnimationService AnimService { get; private set; }

            public IAnimPad AnimPad { get; private set; }

            public List<Animation> OldAnim { get; private set; }

            public override void Redo()
            {
                if (dataChangeArgs.Type == AnimDataChangeType.Down || dataChangeArgs.Type == AnimDataChangeType.Up)
                {
                    // Down moves toward the end of the list (+1) and Up toward the start (-1), and
                    // Undo uses the opposite sign.
                    int offset = dataChangeArgs.Type == AnimDataChangeType.Down ? 1 : -1;
                    Move(offset, originalAnimations);
                }
                else
                {
                    foreach (Animation anim in OldAnim)
                    {
                        Update(dataChangeArgs.Type, anim, dataChangeArgs.NewAnimation);
                    }
                }
            }

            public override void Undo()
            {
                if (dataChangeArgs.Type == AnimDataChangeType.Down || dataChangeArgs.Type == AnimDataChangeType.Up)
                {
                    int offset = dataChangeArgs.Type == AnimDataChangeType.Down ? -1 : 1;
                    Move(offset, originalAnimations);
                }
                else
                {
                    for (int i = 0; i < originalAnimations.Count; i++)
                    {
                        Update(dataChangeArgs.Type, OldAnim[i], originalAnimations[i]);
                    }
                }
            }

            /// <summary>
            /// Finds the live animation by ID and changes only the field named by the change type
            /// on a clone of it, then hands the original and the clone to the service's Modify.
            /// "Firway" maps to Condition, and Type also carries the parameters, because parameters
            /// depend on the animation type.
            /// </summary>
            private void Update(AnimDataChangeType type, Animation oldAnimation, Animation newAnimation)
            {
                Animation animation = AnimService.Animations.Single(a => a.ID == oldAnimation.ID);
                Animation clone = Helper.Clone(animation);
                switch (type)
                {
                    case AnimDataChangeType.Duration:
                        clone.Duration = newAnimation.Duration;
                        break;
                    case AnimDataChangeType.Firway:
                        clone.Condition = newAnimation.Condition;
                        break;
                    case AnimDataChangeType.Parameter:
                        clone.Paras = newAnimation.Paras;
                        break;
                    case AnimDataChangeType.Repeat:
                        clone.RepeatBehavior = newAnimation.RepeatBehavior;
                        break;
                    case AnimDataChangeType.Sound:
                        clone.Sound = newAnimation.Sound;
                        break;
                    case AnimDataChangeType.Type:
                        clone.Type = newAnimation.Type;
                        clone.Paras = newAnimation.Paras;
                        break;
                }

                AnimService.Modify(animation, clone);
            }

            delegate int Incremental(ref int i);

            delegate bool Judge(int i);

            /// <summary>
            /// The walk follows the move: an upward move (-1) handles the selection first to last,
            /// and a downward move (+1) last to first. When the selection is in list order, the
            /// leading animation then moves first and is not swapped back by a selected neighbour:
            /// with A at 2 and B at 3 moving up, A goes to 1 and then B to 2.
            /// </summary>
            private void Move(int offset, IEnumerable<Animation> animations)
            {
                int startIndex = offset < 0 ? 0 : animations.Count() - 1;
                int endValue = offset < 0 ? animations.Count() - 1 : 0;
                Judge judge = null;
                if (offset < 0)
                {
                    judge = (i) => i <= endValue;
                }
                else
                {
                    judge = (i) => i >= endValue;
                }
                Incremental incremental = null;
                if (offset < 0)
                {
                    // The lambdas step i through ref, and their return value is not used.
                    incremental = (ref int i) =>
                    {
                        return i++;
                    };
                }
                else
                {
                    incremental = (ref int i) =>
                    {
                        return i--;
                    };
                }
                List<Animation> newAnimations = new List<Animation>();
                for (int i = startIndex; judge(i); incremental(ref i))
                {
                    Animation movedAnimation = animations.ElementAt(i);
                    Animation anim = AnimService.Animations.Single(an => an.ID == movedAnimation.ID);
                    newAnimations.Add(anim);
                    int index = AnimService.Animations.IndexOf(anim);
                    // The new index is clamped to the list. With 5 animations, moving the first
                    // one up gives -1, which becomes 0, so it stays put. Remove then Insert places
                    // it at the clamped index.
                    index += offset;
                    index = index < 0 ? 0 : index;
                    index = index >= AnimService.Animations.Count - 1 ? AnimService.Animations.Count - 1 : index;
                    AnimService.Animations.Remove(anim);
                    AnimService.Animations.Insert(index, anim);
                    // The pad entry is moved by the same offset so the pad keeps step with the
                    // service list.
                    AnimPad.ChangePosition(anim, offset);
                }
                // The moved live instances become the pad's selection, in the order they were
                // handled.
                AnimPad.SelectedAnimation = newAnimations;
            }
        }
    }
}
