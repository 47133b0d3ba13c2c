/*
 * Builds the test host: a Workshop loaded from the add-in assembly, with PadDouble registered as
 * the pad, PadSynchronizer initialised on that workshop, and message boxes captured into Messages.
 * The constructor opens and activates one slide, and Open can add further slides without
 * activating them. Tests act through Select, Add and Execute, and read results through Service,
 * Verbs, Selection, Documents and Window, which are looked up from the workshop on every access.
 * The assembly attribute turns off parallel runs, so test classes run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Framework.Slides;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Animations.Tests
{
    /// <summary>The host stand-in with one slide, the add-in's service and PadSynchronizer, and PadDouble for the WPF pad.</summary>
    internal sealed class Host
    {
        public Host(params ShapeElement[] elements)
        {
            // Pad is registered with PadService before PadSynchronizer is initialised on this
            // workshop. Single makes construction fail unless the loaded add-ins hold exactly one
            // PadSynchronizer.
            Workshop = new Workshop(typeof(IAnimPad).Assembly);
            Workshop.GetService<PadService>().Add(Pad);
            Env.GetAddIns<IWorkshopComponent>().OfType<PadSynchronizer>().Single().Initialize(Workshop);
            // Every message is recorded and answered with Ok, so no dialog waits for a user.
            Workshop.Service.AppService.GetService<GlobalMessageService>().Show = (text, type) =>
            {
                Messages.Add(text);
                return ConfirmResult.Ok;
            };
            // Slide1 is opened and then activated, so the pad shows its animations from the start.
            Slide = Open("Slide1", elements);
            Documents.Activate(Slide);
        }

        public Workshop Workshop { get; private set; }

        /// <summary>
        /// Property initialisers run before the constructor body, so Pad is already set when it is
        /// registered.
        /// </summary>
        public PadDouble Pad { get; } = new PadDouble();

        public ShapeSlide Slide { get; private set; }

        public List<string> Messages { get; } = new List<string>();

        public VerbService Verbs => Workshop.GetService<VerbService>();

        public DocumentManager Documents => Workshop.GetService<DocumentManager>();

        public ISelectionService Selection => Workshop.GetService<ISelectionService>();

        public IAnimationService Service => Workshop.GetService<IAnimationService>();

        public MainWindowWrapper Window => Workshop.GetService<UIService>().MainWindow;

        /// <summary>
        /// Birth defaults to 0. The tests that check order pass distinct births, because the
        /// service lists added animations by birth.
        /// </summary>
        public static ShapeElement Shape(string id, int birth = 0)
        {
            return new CommonShapeElement { ID = id, PresetClass = "Rectangle", Properties = { Birth = birth, Width = 100, Height = 50 } };
        }

        public ShapeSlide Open(string id, ShapeElement[] elements)
        {
            // Each slide is 800 by 600, and every element is wrapped in a Shape before it is
            // added.
            var slide = new ShapeSlide(id, new Slide { Width = 800, Height = 600 });
            foreach (ShapeElement element in elements)
                slide.Add(new BelraRio.Framework.Slides.Shape(element));
            Documents.Open(slide);
            return slide;
        }

        public void Select(params string[] shapeIds)
        {
            Selection.Change(shapeIds);
        }

        /// <summary>Adds the effect to the shapes as the pad does: select them, then Added.</summary>
        public Animation[] Add(string type, params string[] shapeIds)
        {
            Select(shapeIds);
            // Each call makes a fresh template: duration 1, fire way Beginning, repeat 1, no
            // parameter and no sound.
            Pad.CurrentAnimation = ModelCreatorTests.Create(new AnimationUIDescriptor { Type = type, Duration = "1", FireWay = "Beginning", RepeatMode = "1" });
            Pad.RaiseAdded();
            // Returns the tail of the service's list, one animation per shape. With 3 animations
            // before and 2 shapes added, Count is 5 and Skip(5 - 2) returns the last two.
            return Service.Animations.Skip(Service.Animations.Count - shapeIds.Length).ToArray();
        }

        public void Execute(string category, string name, object arg = null)
        {
            // The argument is passed to the verb as it is, and may be null.
            Verbs.Execute(new VerbID(category, name), arg);
        }
    }

    /// <summary>A test double of the animation pad: keeps its list and selection as the WPF pad does.</summary>
    internal sealed class PadDouble : IAnimPad
    {
        /// <summary>
        /// The list is kept in display order, and the selection is held as IDs. An animation
        /// replaced by Modify therefore stays selected when its ID is the same.
        /// </summary>
        private readonly List<Animation> animations = new List<Animation>();
        private List<string> selectedIds = new List<string>();

        public string ID => "AnimationPad";

        /// <summary>
        /// Returns a new list, so later changes to the pad do not alter what a caller holds.
        /// </summary>
        public IEnumerable<Animation> Animations => animations.ToList();

        public int AnimationCount => animations.Count;

        public IEnumerable<Animation> SelectedAnimation
        {
            // Gives null, not an empty list, when nothing is selected. Selected items come in the
            // pad's order, not the order they were set in.
            get { return SelectCount == 0 ? null : animations.Where(a => selectedIds.Contains(a.ID)).ToList(); }
            set
            {
                // Keeps only animations that are in the pad, in the pad's order. Setting [c, b]
                // stores the IDs of b then c, and animations unknown to the pad are dropped.
                var ids = value == null ? new List<string>() : animations.Where(value.Contains).Select(a => a.ID).ToList();
                // SelectedAnimationChanged fires only when the stored IDs or their order change,
                // so setting the same selection again is silent.
                bool changed = !ids.SequenceEqual(selectedIds);
                selectedIds = ids;
                if (changed)
                    Raise(SelectedAnimationChanged, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Counts the listed animations whose ID is selected, so IDs of removed animations do not
        /// count.
        /// </summary>
        public int SelectCount => animations.Count(a => selectedIds.Contains(a.ID));

        public Animation CurrentAnimation { get; set; }

        public IEnumerable<IAnimationDescriptor> SupportTypes { get; set; } = new IAnimationDescriptor[0];

        public bool IsModifyMode { get; set; }

        public bool CanOperate { get; set; }

        public bool IsDeleteEnabled { get; set; }

        public bool IsStartEnabled { get; set; }

        public bool IsStopEnabled { get; set; }

        public bool IsPlaying { get; private set; }

        public event EventHandler Actived;
        public event EventHandler Added;
        public event EventHandler<AnimDataChangeEventArgs> Modified;
        public event EventHandler Removed;
        public event EventHandler Starting;
        public event EventHandler Started;
        public event EventHandler Stopped;
        public event EventHandler<PropertyInputedArgs> Inputed;
        public event EventHandler SelectedAnimationChanged;

        public void Raise(EventHandler handler, EventArgs e) => handler?.Invoke(this, e);

        public void RaiseActived() => Raise(Actived, EventArgs.Empty);

        public void RaiseAdded() => Raise(Added, EventArgs.Empty);

        public void RaiseRemoved() => Raise(Removed, EventArgs.Empty);

        /// <summary>As the pad: a change reaches the synchronizer only while animations are selected.</summary>
        public void RaiseModified(AnimDataChangeType type, string value, Animation newAnimation = null)
        {
            if (SelectCount > 0)
                Modified?.Invoke(this, new AnimDataChangeEventArgs(type, value) { NewAnimation = newAnimation });
        }

        public void Add(Animation anim) => animations.Add(anim);

        public void Remove(Animation anim) => animations.Remove(anim);

        /// <summary>
        /// Replaces at the old animation's index, so the position is kept. When no animation has
        /// that ID, FindIndex gives -1 and the indexer throws.
        /// </summary>
        public void Modify(Animation oAnim, Animation nAnim) => animations[animations.FindIndex(a => a.ID == oAnim.ID)] = nAnim;

        /// <summary>
        /// Finds the animation by ID and clamps its new index to the list. In a, b, c, d, moving c
        /// by +1 goes from index 2 to 3: c is removed and then inserted at 3, the end, giving a, b,
        /// d, c. Moving a by -1 gives max(0, -1) = 0, so a stays first.
        /// </summary>
        public void ChangePosition(Animation animation, int offset)
        {
            Animation item = animations.Single(a => a.ID == animation.ID);
            int index = Math.Max(0, Math.Min(animations.IndexOf(item) + offset, animations.Count - 1));
            animations.Remove(item);
            animations.Insert(index, item);
        }

        public void Clear() => animations.Clear();

        /// <summary>
        /// Play and Stop only set IsPlaying and raise the pad's event. They leave the Is...Enabled
        /// flags to whoever handles the event.
        /// </summary>
        public void Play()
        {
            IsPlaying = true;
            Raise(Started, EventArgs.Empty);
        }

        public void Stop()
        {
            IsPlaying = false;
            Raise(Stopped, EventArgs.Empty);
        }

        /// <summary>
        /// Ignores both arguments in this double.
        /// </summary>
        public void Update(bool isPlaying, bool isAnimating) { }

        public void Focus() { }
    }
}
