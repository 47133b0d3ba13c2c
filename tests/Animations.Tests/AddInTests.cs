/*
 * Tests the animation add-in end to end through a Host that joins the real animation service and
 * PadSynchronizer to PadDouble, a double of the pad. Each test builds a fresh Host and drives it
 * the way a user would, by selecting shapes and raising pad events, or by executing verbs by
 * category and name. It then checks that the service's list and the pad's list stay equal after
 * adds, edits, moves and deletes, and after undo and redo. Tests also check the slide selection,
 * the window's active area and the recorded messages. Effects are built with
 * ModelCreatorTests.Create, the same way the pad builds them.
 */
using System;
using System.Linq;
using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;
using Xunit;

namespace Animations.Tests
{
    /// <summary>What the add-in does for its user, through PadSynchronizer, the verbs and the service, with the pad's double.</summary>
    public class AddInTests
    {
        /// <summary>
        /// Turns animations into their target shape IDs, keeping their order, so order checks
        /// compare plain strings.
        /// </summary>
        private static string[] Targets(System.Collections.Generic.IEnumerable<Animation> animations)
        {
            return animations.Select(a => a.TargetElement).ToArray();
        }

        [Fact]
        public void SelectedShapesAreOfferedTheEffectsThatFitThemAllInOrder()
        {
            // Three kinds of shape: a rectangle, a text shape, and an embedded object whose
            // ProgramID is flash/swf, so the offered effects can be seen to narrow as the
            // selection mixes kinds.
            var host = new Host(Host.Shape("r"), new TextShapeElement { ID = "t" }, new OleShapeElement { ID = "flash", ProgramID = "flash/swf" });

            host.Select("t");
            var offered = host.Pad.SupportTypes.ToList();
            // A text shape alone is offered 18 effects, the same number as the distinct effect
            // types counted in ModelCreatorTests.
            Assert.Equal(18, offered.Count);
            // The offered descriptors must already arrive sorted by SortIndex, not merely contain
            // the right ones.
            Assert.Equal(offered.Select(d => d.SortIndex).OrderBy(i => i), offered.Select(d => d.SortIndex));

            host.Select("t", "r");
            // Text and rectangle together get one effect fewer, because only effects that fit
            // every selected shape stay, and TextFalling is not among them.
            Assert.Equal(17, host.Pad.SupportTypes.Count());
            Assert.DoesNotContain("TextFalling", host.Pad.SupportTypes.Select(d => d.Type));

            // The embedded flash object is offered nothing, and the pad is told it cannot operate.
            host.Select("flash");
            Assert.Empty(host.Pad.SupportTypes);
            Assert.False(host.Pad.CanOperate);
        }

        [Fact]
        public void AddingGivesEachSelectedShapeItsOwnAnimationInBirthOrderAndUndoTakesItBack()
        {
            // The shapes are passed late first, but their Birth values are 2 and 1, so the
            // expected order early, late can only come from birth.
            var host = new Host(Host.Shape("late", birth: 2), Host.Shape("early", birth: 1));

            // Host.Add selects both shapes and raises Added once, and that single event gives each
            // shape its own animation.
            Animation[] added = host.Add("Flyin", "late", "early");

            Assert.Equal(new[] { "early", "late" }, Targets(host.Service.Animations));
            Assert.Equal(2, added.Select(a => a.ID).Distinct().Count());
            // Each added animation gets a fresh ID, not the ID of the template held in
            // CurrentAnimation.
            Assert.DoesNotContain(host.Pad.CurrentAnimation.ID, added.Select(a => a.ID));
            Assert.All(added, a => Assert.Equal("Flyin", a.Type));
            // After adding, the pad lists the same animations as the service, and the new ones are
            // selected.
            Assert.Equal(host.Service.Animations, host.Pad.Animations);
            Assert.Equal(host.Service.Animations, host.Pad.SelectedAnimation);

            // One undo removes both animations, so adding for several shapes is a single undoable
            // step.
            host.Verbs.Undo();
            Assert.Empty(host.Service.Animations);
            Assert.Empty(host.Pad.Animations);

            host.Verbs.Redo();
            Assert.Equal(new[] { "early", "late" }, Targets(host.Pad.Animations));
        }

        [Fact]
        public void WithNoCurrentAnimationAWarningIsShownAndNothingIsAdded()
        {
            var host = new Host(Host.Shape("r"));
            host.Select("r");

            // Clearing CurrentAnimation before raising Added stands for pressing add before
            // choosing an effect.
            host.Pad.CurrentAnimation = null;
            host.Pad.RaiseAdded();

            // The warning reaches Host.Messages through the replaced GlobalMessageService.Show.
            Assert.Equal(new[] { "This effect cannot be added: choose an effect first." }, host.Messages);
            Assert.Empty(host.Service.Animations);
            // Nothing was pushed on the undo stack either.
            Assert.False(host.Verbs.CanUndo);
        }

        [Fact]
        public void EachKindOfChangeReachesTheAnimationAndUndoGivesTheOldOneBack()
        {
            var host = new Host(Host.Shape("r"));
            host.Add("Flyin", "r");
            // Every field differs from the Flyin animation built by Host.Add (type, parameters, 3
            // s, WithLast, repeat -1, a sound), so each kind of change has a visible effect.
            Animation changed = ModelCreatorTests.Create(new AnimationUIDescriptor
            {
                Type = "Eraser", Parameter = "0,0", Duration = "3", FireWay = "WithLast", RepeatMode = "-1", Sound = "鼓掌"
            });
            // Each row pairs a change kind with a reader for the field it should affect. Type is
            // read together with Paras, so a type change is expected to bring the new parameters
            // too.
            var changes = new (AnimDataChangeType Type, Func<Animation, object> Value)[]
            {
                (AnimDataChangeType.Type, a => a.Type + a.Paras),
                (AnimDataChangeType.Parameter, a => a.Paras),
                (AnimDataChangeType.Duration, a => a.Duration),
                (AnimDataChangeType.Firway, a => a.Condition.TriggerEvent),
                (AnimDataChangeType.Sound, a => a.Sound?.Name),
                (AnimDataChangeType.Repeat, a => a.RepeatBehavior.Type)
            };

            foreach (var change in changes)
            {
                object before = change.Value(host.Service.Animations.Single());
                // The one animation is selected again on every round, because RaiseModified does
                // nothing while no animation is selected.
                host.Pad.SelectedAnimation = host.Pad.Animations;

                host.Pad.RaiseModified(change.Type, null, changed);
                Assert.Equal(change.Value(changed), change.Value(host.Service.Animations.Single()));
                // The pad must hold the very object the service holds, not an equal copy.
                Assert.Same(host.Service.Animations.Single(), host.Pad.Animations.Single());
                // An edit moves the window's active area to the animation list.
                Assert.Equal(MainWindowArea.AnimationList, host.Window.ActiveArea);

                // Each change is undone before the next row, so every row is checked as its own
                // undoable step against its own before value.
                host.Verbs.Undo();
                Assert.Equal(before, change.Value(host.Service.Animations.Single()));
            }
        }

        [Fact]
        public void MovingKeepsTheServiceAndThePadInStepAndStopsAtTheEnds()
        {
            // Births 1 to 4 make the list start as a, b, c, d.
            var host = new Host(Host.Shape("a", 1), Host.Shape("b", 2), Host.Shape("c", 3), Host.Shape("d", 4));
            foreach (string id in new[] { "a", "b", "c", "d" })
                host.Add("Appear", id);

            host.Pad.SelectedAnimation = host.Service.Animations.Where(a => a.TargetElement == "b" || a.TargetElement == "c").ToList();
            // Moving the block b, c down by one carries both past d: a, b, c, d becomes a, d, b,
            // c.
            host.Pad.RaiseModified(AnimDataChangeType.Down, "1");
            Assert.Equal(new[] { "a", "d", "b", "c" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "a", "d", "b", "c" }, Targets(host.Pad.Animations));
            // The selection follows the moved animations.
            Assert.Equal(new[] { "b", "c" }, Targets(host.Pad.SelectedAnimation));

            // A single undo restores the whole move, although two animations moved.
            host.Verbs.Undo();
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Pad.Animations));

            host.Pad.SelectedAnimation = host.Service.Animations.Where(a => a.TargetElement == "b").ToList();
            // The first move takes b from index 1 to index 0, giving b, a, c, d.
            host.Pad.RaiseModified(AnimDataChangeType.Up, "-1");
            // b is already first, so this second move changes nothing.
            host.Pad.RaiseModified(AnimDataChangeType.Up, "-1");
            Assert.Equal(new[] { "b", "a", "c", "d" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "b", "a", "c", "d" }, Targets(host.Pad.Animations));
        }

        [Fact]
        public void DeletingFromThePadAndUndoPutsEachAnimationBackAtItsPlace()
        {
            var host = new Host(Host.Shape("a", 1), Host.Shape("b", 2), Host.Shape("c", 3), Host.Shape("d", 4));
            foreach (string id in new[] { "a", "b", "c", "d" })
                host.Add("Appear", id);

            host.Pad.SelectedAnimation = host.Service.Animations.Where(a => a.TargetElement == "b" || a.TargetElement == "d").ToList();
            // Deletes b and d, leaving a, c.
            host.Pad.RaiseRemoved();
            Assert.Equal(new[] { "a", "c" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "a", "c" }, Targets(host.Pad.Animations));

            // Undo must put b back at index 1 and d at index 3, not append them at the end.
            host.Verbs.Undo();
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Pad.Animations));

            // the verb's animations in another order than the list's
            Animation[] all = host.Service.Animations.ToArray();
            // Calls the Remove verb directly, listing d before b, with false as its second
            // argument.
            host.Execute("Animation", "Remove", new object[] { new[] { all[3], all[1] }, false });
            host.Verbs.Undo();
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "a", "b", "c", "d" }, Targets(host.Pad.Animations));
        }

        [Fact]
        public void SelectAllAndDeleteKeysWorkOnlyInThePadZone()
        {
            var host = new Host(Host.Shape("a"), Host.Shape("b"));
            host.Add("Appear", "a");
            host.Add("Appear", "b");
            // Clears the pad selection so that SmartSelectAll's effect shows in SelectCount.
            host.Pad.SelectedAnimation = null;

            // While the active area has not been set to PadZone, SmartSelectAll selects nothing.
            host.Execute("Animation", "SmartSelectAll");
            Assert.Equal(0, host.Pad.SelectCount);

            // The Workshop ActiveArea verb takes the new area as its argument.
            host.Execute("Workshop", "ActiveArea", MainWindowArea.PadZone);
            host.Execute("Animation", "SmartSelectAll");
            Assert.Equal(2, host.Pad.SelectCount);

            host.Execute("Workshop", "ActiveArea", MainWindowArea.None);
            // With the area set to None, SmartDelete leaves both animations.
            host.Execute("Animation", "SmartDelete");
            Assert.Equal(2, host.Service.Animations.Count);

            host.Execute("Workshop", "ActiveArea", MainWindowArea.PadZone);
            host.Execute("Animation", "SmartDelete");
            Assert.Empty(host.Service.Animations);
            // Undo brings back both deleted animations in their old order.
            host.Verbs.Undo();
            Assert.Equal(new[] { "a", "b" }, Targets(host.Service.Animations));
        }

        [Fact]
        public void DeletingAShapeDropsItsAnimationsAsAnAutomaticAction()
        {
            var host = new Host(Host.Shape("gone"), Host.Shape("kept"));
            host.Add("Appear", "gone");
            host.Add("Appear", "kept");

            // Deleting the shape from the slide drops its animation from both the service and the
            // pad, with no pad event raised.
            host.Slide.Delete("gone");
            Assert.Equal(new[] { "kept" }, Targets(host.Service.Animations));
            Assert.Equal(new[] { "kept" }, Targets(host.Pad.Animations));

            // Undo takes back the last add, not the removal that followed the shape
            host.Verbs.Undo();
            // The dropped animation of gone is not brought back, so undoing the add of kept leaves
            // the list empty.
            Assert.Empty(host.Service.Animations);
        }

        [Fact]
        public void ShapesSelectedOnTheSlideAndAnimationsSelectedInThePadFollowEachOther()
        {
            var host = new Host(Host.Shape("r"), Host.Shape("t"));
            host.Add("Appear", "r");
            host.Add("Flyin", "t");
            host.Add("Rotate", "r");

            // Selecting shape r selects both of its animations, Appear and Rotate, without
            // entering modify mode.
            host.Select("r");
            Assert.Equal(new[] { "r", "r" }, Targets(host.Pad.SelectedAnimation));
            Assert.False(host.Pad.IsModifyMode);

            // Picking the Flyin animation in the pad selects its target t on the slide.
            host.Pad.SelectedAnimation = host.Service.Animations.Where(a => a.Type == "Flyin").ToList();
            Assert.Equal(new[] { "t" }, host.Selection.Selections);

            // Actived stands for the user focusing the pad. It sets the active area to
            // AnimationList, turns on modify mode and lets the pad operate.
            host.Pad.RaiseActived();
            Assert.Equal(MainWindowArea.AnimationList, host.Window.ActiveArea);
            Assert.True(host.Pad.IsModifyMode);
            Assert.True(host.Pad.CanOperate);
        }

        [Fact]
        public void StartStopAndSwitchPlayTheSlideAndThePadFollows()
        {
            var host = new Host(Host.Shape("r"));
            host.Add("Appear", "r");
            // These counters check that each run raises the service's start and stop events once.
            int started = 0, stopped = 0;
            host.Service.Started += (sender, e) => started++;
            host.Service.Stoped += (sender, e) => stopped++;
            Assert.True(host.Pad.IsDeleteEnabled);

            // While the slide plays, the pad disables delete and start.
            host.Execute("Animation", "Start");
            Assert.True(host.Service.IsAnimating);
            Assert.False(host.Pad.IsDeleteEnabled);
            Assert.False(host.Pad.IsStartEnabled);

            // SwitchAnimation toggles playing, so the first call stops it.
            host.Execute("Workshop", "SwitchAnimation");
            Assert.False(host.Service.IsAnimating);
            Assert.True(host.Pad.IsDeleteEnabled);

            // The second switch starts playing again and Stop ends it. That makes two starts
            // (Start and this switch) and two stops (the first switch and Stop).
            host.Execute("Workshop", "SwitchAnimation");
            host.Execute("Animation", "Stop");
            Assert.False(host.Service.IsAnimating);
            Assert.Equal(2, started);
            Assert.Equal(2, stopped);

            // the pad's preview
            host.Pad.Play();
            Assert.True(host.Pad.IsStopEnabled);
            Assert.False(host.Pad.IsStartEnabled);
            host.Pad.Stop();
            Assert.False(host.Pad.IsStopEnabled);
            Assert.True(host.Pad.IsStartEnabled);
        }

        [Fact]
        public void ASlideChangeShowsTheNewSlidesAnimations()
        {
            var host = new Host(Host.Shape("r"));
            host.Add("Appear", "r");
            // The second slide is opened but not activated.
            var other = host.Open("Slide2", new[] { Host.Shape("s") });
            // The animation goes straight into the slide's list, not through the pad, so the pad
            // can show it only by reading the slide when that slide becomes active.
            other.Slide.Animations.Add(new Animation { ID = "x", Type = "FadeIn", TargetElement = "s", Condition = new AnimationCondition { TriggerEvent = "Beginning" } });

            // Activating a document replaces the pad's list with that slide's animations, in both
            // directions.
            host.Documents.Activate(other);
            Assert.Equal(new[] { "s" }, Targets(host.Pad.Animations));

            host.Documents.Activate(host.Slide);
            Assert.Equal(new[] { "r" }, Targets(host.Pad.Animations));
        }
    }
}
