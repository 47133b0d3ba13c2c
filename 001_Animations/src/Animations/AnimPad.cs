/*
 * Shows a document's animations as a list of AnimationItemControl rows and turns the pad control's
 * UI events into this pad's own events. The constructor collects add-in arrays for model creators,
 * trigger-event descriptors, shape-name descriptors and property-control creators. OnInitalize
 * then binds the pad control's events, fills the fireway, duration and repeat choices, and
 * attaches the default property control. Callers fill the list with Add, Modify, Remove,
 * ChangePosition and Clear, and push playback state back through Update. Edits made in the
 * property panel come back as Modified events, each carrying a new Animation built by
 * CurrentAnimation from the current selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelraRio.Framework;
using BelraRio.Documents;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Animations
{
    /// <summary>
    /// Each list row is an AnimationItemControl whose Tag holds the Animation it displays. Lookups
    /// find rows through that Tag: Remove uses ==, while Modify and ChangePosition match on ID.
    /// </summary>
    [AddIn("Pads.AnimationPad")]
    sealed class AnimPad : Pad, IAnimPad
    {
        PadControl padControl;
        /// <summary>
        /// CurrentAnimation tries every creator without stopping, so when several accept the
        /// selected type, the last one in the array builds the animation.
        /// </summary>
        IAnimationModelCreator[] creaters;
        /// <summary>
        /// GetItemEventObject selects from these with SingleOrDefault, so at most one descriptor
        /// may accept a given trigger event or an InvalidOperationException is thrown.
        /// </summary>
        IAnimationEventDescriptor[] eventDescriptor;
        /// <summary>
        /// ResetPropertyControl stops at the first creator that supports the selected type, so
        /// array order decides which creator is used.
        /// </summary>
        IAnimPropertyControlCreator[] propertyControlCreaters;
        /// <summary>
        /// As with eventDescriptor, at most one entry may accept a given shape element, because
        /// GetItemNameObject uses SingleOrDefault.
        /// </summary>
        IShapeElementNameDescriptor[] nameDescriptor;
        /// <summary>
        /// Replaced as a whole by the SupportTypes setter. It is also the only source
        /// GetItemMiniThumbnail searches for thumbnails.
        /// </summary>
        List<IAnimationDescriptor> supportTypes;
        /// <summary>
        /// Caches thumbnails by the exact animation type string and never drops entries, so
        /// changing SupportTypes later does not refresh a type that is already cached. Lookups into
        /// supportTypes ignore case, but this dictionary does not, so "Fade" and "fade" get
        /// separate entries.
        /// </summary>
        Dictionary<string, ImageSource> typeMiniThum;
        private bool disposed = false;

        #region Properties
        public override FrameworkElement Content
        {
            get { return padControl; }
        }

        /// <summary>
        /// Builds a new list on every call, in the pad's display order. A row whose Tag is not an
        /// Animation shows up as a null entry.
        /// </summary>
        public IEnumerable<Documents.Animation> Animations
        {
            get
            {
                IList<Documents.Animation> animations = new List<Documents.Animation>();
                foreach (AnimationItemControl item in padControl.AnimItems)
                {
                    animations.Add(item.Tag as Documents.Animation);
                }
                return animations;
            }
        }

        public int AnimationCount { get { return padControl.AnimItems.Count(); } }

        /// <summary>
        /// Gathers the current panel selections and property parameters into a descriptor and asks
        /// the creators to build from it. Returns null when no creator supports the selected type.
        /// </summary>
        public BelraRio.Documents.Animation CurrentAnimation
        {
            get
            {
                Documents.Animation animation = null;

                AnimationUIDescriptor desctriptor = new AnimationUIDescriptor()
                {
                    Parameter = ActivePropertyControl.Parameters,
                    Duration = padControl.SelectedDuration,
                    FireWay = padControl.SelectedFireway,
                    RepeatMode = padControl.SelectRepeatMode,
                    Sound = padControl.SelectSound,
                    Type = padControl.SelectedType
                };
                foreach (IAnimationModelCreator creator in creaters)
                {
                    if (creator.IsSupport(desctriptor.Type))
                    {
                        animation = creator.Create(desctriptor);
                    }
                }

                return animation;
            }
        }

        public IEnumerable<Documents.Animation> SelectedAnimation
        {
            // Select is deferred, so each enumeration of the result reads the row Tags again
            // rather than taking a snapshot.
            get { return padControl.SelectAnimItem == null ? null : padControl.SelectAnimItem.Select<AnimationItemControl, Documents.Animation>(item => { return item.Tag as Documents.Animation; }); }
            // The pad control receives a deferred Where query over AnimItems that captures value.
            // Rows are matched through value.Contains, which uses the Animation's default
            // equality.
            set { padControl.SelectAnimItem = value == null ? null : padControl.AnimItems.Where(a => { return value.Contains(a.Tag as Documents.Animation); }); }
        }

        public int SelectCount
        {
            get
            {
                return padControl.SelectAnimItem == null ? 0 : padControl.SelectAnimItem.Count<AnimationItemControl>();
            }
        }


        public IEnumerable<IAnimationDescriptor> SupportTypes
        {
            get { return supportTypes; }
            // The list is cleared before AddRange, so passing null throws after the old types have
            // already been removed. On success the type gallery in the pad control is rebuilt.
            set
            {
                supportTypes.Clear();
                supportTypes.AddRange(value);
                OnSupportTypesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// IsModifyMode also decides whether Update clears the property panel and whether
        /// ResetPropertyControl loads the selected animations' parameters.
        /// </summary>
        public bool IsModifyMode { get { return padControl.IsModifyMode; } set { padControl.IsModifyMode = value; } }
        public bool CanOperate { get { return padControl.CanOperate; } set { padControl.CanOperate = value; } }
        public bool IsDeleteEnabled { get { return padControl.IsDeleteEnabled; } set { padControl.IsDeleteEnabled = value; } }
        public bool IsStartEnabled { get { return padControl.IsStartEnabled; } set { padControl.IsStartEnabled = value; } }
        public bool IsStopEnabled { get { return padControl.IsStopEnabled; } set { padControl.IsStopEnabled = value; } }

        /// <summary>
        /// Changes only through Play and Stop; the pad control's Started and Stopped events call
        /// those methods too.
        /// </summary>
        public bool IsPlaying { get; private set; }

        private IAnimPropertyControl ActivePropertyControl { get; set; }

        #endregion

        /// <summary>
        /// The add-ins are fetched once, here. The default property control's Inputed and
        /// ValueChanged are first subscribed in ResetPropertyControl, not at this point.
        /// </summary>
        public AnimPad()
        {
            ID = "AnimationPad";
            Text = "Animation";
            Icon = "Animation";
            IsPlaying = false;
            padControl = new PadControl();
            creaters = Env.GetAddIns<IAnimationModelCreator>();
            eventDescriptor = Env.GetAddIns<IAnimationEventDescriptor>();
            nameDescriptor = Env.GetAddIns<IShapeElementNameDescriptor>();
            propertyControlCreaters = Env.GetAddIns<IAnimPropertyControlCreator>();
            ActivePropertyControl = new DefaultPropertyControl();
            supportTypes = new List<IAnimationDescriptor>();
            typeMiniThum = new Dictionary<string, ImageSource>();
        }


        #region Events

        public event EventHandler Added;
        public event EventHandler<AnimDataChangeEventArgs> Modified;
        public event EventHandler Removed;
        public event EventHandler Starting;
        public event EventHandler Started;
        public event EventHandler Stopped;
        public event EventHandler SelectedAnimationChanged;
        public event EventHandler<PropertyInputedArgs> Inputed;

        #endregion

        #region Public members

        /// <summary>
        /// Copies every display field from the animation. Condition, Duration and RepeatBehavior
        /// are read without null checks, while Sound may be null and leaves the row's sound empty.
        /// </summary>
        public void Add(Documents.Animation anim)
        {
            AnimationItemControl item = new AnimationItemControl();
            item.Index = 0;
            // The thumbnail comes from SupportTypes, so an animation added before its type is
            // listed there gets no thumbnail.
            item.Title = GetItemMiniThumbnail(anim);
            item.TriggerSource = GetItemEventObject(anim);
            item.Target = GetItemNameObject(anim);
            item.Type = anim.Type;
            item.Event = anim.Condition.TriggerEvent;
            // The duration is shown in seconds. Under a culture that uses '.' as the decimal
            // separator, 500 ms gives "0.5" and 2 s gives "2", the same strings AddActionItems
            // uses as duration keys.
            item.Duration = anim.Duration.TotalSeconds.ToString();
            item.Parameter = anim.Paras;
            item.Sound = anim.Sound == null ? null : anim.Sound.Name;
            // A repeat count of 2 gives "2", which matches a key added in AddActionItems.
            item.RepeatMode = anim.RepeatBehavior.RepeatCount.ToString();
            item.Tag = anim;

            padControl.Add(item);
        }

        /// <summary>
        /// Stops at the first matching row, so only one row is removed even if the same animation
        /// appears twice. If nothing matches, the call does nothing.
        /// </summary>
        public void Remove(Documents.Animation anim)
        {
            foreach (AnimationItemControl item in padControl.AnimItems)
            {
                if ((item.Tag as Documents.Animation) == anim)
                {
                    padControl.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// The old row is found by oAnim's ID; an ID shared by two rows makes SingleOrDefault
        /// throw, and an unknown ID returns without any change. The Tag is then replaced with
        /// nAnim, so later lookups use nAnim's ID.
        /// </summary>
        public void Modify(Documents.Animation oAnim, Documents.Animation nAnim)
        {
            var originalAnim = Animations.SingleOrDefault(a => { return a.ID == oAnim.ID; });
            if(originalAnim != null)
            {
                var item = padControl.AnimItems.Single(control=>{return control.Tag == originalAnim;});
                item.Title = GetItemMiniThumbnail(nAnim);
                item.TriggerSource = GetItemEventObject(nAnim);
                item.Target = GetItemNameObject(nAnim);
                item.Event = nAnim.Condition.TriggerEvent;
                item.Type = nAnim.Type;
                item.Duration = nAnim.Duration.TotalSeconds.ToString();
                item.Parameter = nAnim.Paras;
                item.Sound = nAnim.Sound == null ? null : nAnim.Sound.Name;
                item.RepeatMode = nAnim.RepeatBehavior.RepeatCount.ToString();
                item.Tag = nAnim;
                padControl.Update();
            }
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has the animation's ID. How far the row
        /// moves for a given offset is left to the pad control's Move.
        /// </summary>
        public void ChangePosition(Documents.Animation animation, int offset)
        {
            AnimationItemControl itemControl = padControl.AnimItems.Single(c => { return (c.Tag as Documents.Animation).ID == animation.ID; });
            padControl.Move(itemControl, offset);
        }

        public void Clear()
        {
            padControl.Clear();
        }

        /// <summary>
        /// Starting is raised while IsPlaying is still false and Started after it is set, so
        /// handlers of each event see a different state.
        /// </summary>
        public void Play()
        {
            OnStarting(this, EventArgs.Empty);
            IsPlaying = true;
            OnStarted(this, EventArgs.Empty);
        }

        public void Stop()
        {
            IsPlaying = false;
            OnStopped(this, EventArgs.Empty);
        }

        /// <summary>
        /// Enables the up and down arrows from the selection's first and last items. Example: with
        /// four animations and a selection of the second and fourth, firstIndex is 1, so up is
        /// enabled; lastIndex is 3, which is &gt;= 3, so down is disabled. "First" and "last"
        /// follow selection order, not list order. While playing or animating, both arrows are off.
        /// </summary>
        public void Update(bool isPlaying, bool isAnimating)
        {
            if (SelectedAnimation != null && SelectedAnimation.Count<Documents.Animation>() > 0 && !isPlaying && !isAnimating)
            {
                Documents.Animation first = SelectedAnimation.First<Documents.Animation>();
                int firstIndex = this.Animations.ToList<Documents.Animation>().IndexOf(first);
                padControl.IsUpEnabled = firstIndex <= 0 ? false : true;
                Documents.Animation last = SelectedAnimation.Last<Documents.Animation>();
                int lastIndex = this.Animations.ToList<Documents.Animation>().IndexOf(last);
                padControl.IsDownEnabled = lastIndex >= (this.Animations.Count<Documents.Animation>() - 1) ? false : true;
            }
            else
            {
                padControl.IsUpEnabled = padControl.IsDownEnabled = false;
            }
            padControl.IsPlayingStatus = isAnimating;

            padControl.Update();

            //清除编辑属性
            if (!IsModifyMode)
            {
                // The type is cleared before ResetPropertyControl runs, so the creator search sees
                // an empty type and the default control stays unless some creator accepts an empty
                // string.
                padControl.SelectedType = string.Empty;
                ResetPropertyControl();
                padControl.ResetAction(true);
            }
        }

        public void Focus()
        {
            padControl.FocusToList();
        }

        #endregion
        /// <summary>
        /// The disposed flag makes repeat calls do nothing. base.Dispose sits in finally so it
        /// still runs if the teardown throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        //rm events
                        padControl.Added -= new EventHandler(PadControl_Added);
                        padControl.Modified -= new EventHandler<AnimDataChangeEventArgs>(PadControl_Modified);
                        padControl.Removed -= new EventHandler(PadControl_Removed);
                        padControl.Started -= new EventHandler(PadControl_Started);
                        padControl.Stopped -= new EventHandler(PadControl_Stopped);
                        padControl.SelectedTypeChanged -= new EventHandler(PadControl_SelectedTypeChanged);
                        padControl.SelectedAnimationChanged -= new EventHandler(PadControl_SelectedAnimationChanged);
                        padControl.ListActived -= new EventHandler(PadControl_ListActived);

                        padControl.Destory();
                        padControl = null;
                        creaters = null;
                        supportTypes.Clear();
                        supportTypes = null;
                        propertyControlCreaters = null;
                    }

                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// The events are bound before the choices are filled, and the default property control's
        /// content is attached last.
        /// </summary>
        protected override void OnInitalize()
        {
            base.OnInitalize();

            BindEvents();
            AddActionItems();
            padControl.AttachPropertyControl(ActivePropertyControl.Content);
        }

        private void AddActionItems()
        {
            // Each choice pairs a key string with display text resolved through SR.Get.
            padControl.AddFireway("Beginning", SR.Get("Text.Beginning"));
            padControl.AddFireway("AfterLast", SR.Get("Text.AfterLast"));
            padControl.AddFireway("WithLast", SR.Get("Text.WithLast"));

            //秒
            padControl.AddDuration("0.5", SR.Get("Text.VeryFast"));
            padControl.AddDuration("1", SR.Get("Text.Fast"));
            padControl.AddDuration("2", SR.Get("Text.Medium"));
            padControl.AddDuration("3", SR.Get("Text.Slow"));
            padControl.AddDuration("4", SR.Get("Text.VerySlow"));

            //次数: -1 到幻灯片关闭, 0 到下一次单击
            padControl.AddRepeat("1", SR.Get("Text.Once"));
            padControl.AddRepeat("2", SR.Get("Text.Twice"));
            padControl.AddRepeat("3", SR.Get("Text.ThreeTimes"));
            padControl.AddRepeat("-1", SR.Get("Text.UntilSlideCloses"));
            padControl.AddRepeat("0", SR.Get("Text.UntilNextClick"));
        }

        /// <summary>
        /// Any handler added here must also be removed in Dispose.
        /// </summary>
        private void BindEvents()
        {
            padControl.Added += new EventHandler(PadControl_Added);
            padControl.Modified += new EventHandler<AnimDataChangeEventArgs>(PadControl_Modified);
            padControl.Removed += new EventHandler(PadControl_Removed);
            padControl.Started += new EventHandler(PadControl_Started);
            padControl.Stopped += new EventHandler(PadControl_Stopped);
            padControl.SelectedTypeChanged += new EventHandler(PadControl_SelectedTypeChanged);
            padControl.SelectedAnimationChanged += new EventHandler(PadControl_SelectedAnimationChanged);
            padControl.ListActived += new EventHandler(PadControl_ListActived);
        }

        /// <summary>
        /// Swaps the property control for one that matches padControl.SelectedType, re-subscribes
        /// its events and loads its parameters. Only the old control's handlers are removed before
        /// it is replaced.
        /// </summary>
        private void ResetPropertyControl()
        {
            if (ActivePropertyControl != null)
            {
                ActivePropertyControl.Inputed -= new EventHandler<PropertyInputedArgs>(ActivePropertyControl_Inputed);
                ActivePropertyControl.ValueChanged -= new EventHandler(ActivePropertyControl_ValueChanged);
            }

            ActivePropertyControl = new DefaultPropertyControl();

            foreach (IAnimPropertyControlCreator creater in propertyControlCreaters)
            {
                if (creater.IsSupport(padControl.SelectedType))
                {
                    ActivePropertyControl = creater.Create(padControl.SelectedType);
                    break;
                }
            }

            padControl.AttachPropertyControl(ActivePropertyControl.Content);

            // An empty string is the default. In modify mode the first selected animation's Paras
            // is used only if its type matches. With several selected, any differing Paras gives
            // null. Examples: Paras "a","a" with a matching type give "a"; "a","b" give null; a
            // single selected animation of another type leaves "", because the count check stops
            // the loop from overriding it.
            string parameters = string.Empty;
            if (SelectedAnimation != null && SelectedAnimation.Count<Documents.Animation>() >= 1 && IsModifyMode)
            {
                Documents.Animation first = SelectedAnimation.First<Documents.Animation>();
                if (first.Type == padControl.SelectedType)
                {
                    parameters = first.Paras;
                }
                foreach (Documents.Animation anim in SelectedAnimation)
                {
                    if (anim.Paras != parameters && SelectedAnimation.Count<Documents.Animation>() > 1)
                    {
                        parameters = null;
                        break;
                    }
                }
            }
            ActivePropertyControl.Parameters = parameters;
            ActivePropertyControl.Inputed += new EventHandler<PropertyInputedArgs>(ActivePropertyControl_Inputed);
            ActivePropertyControl.ValueChanged += new EventHandler(ActivePropertyControl_ValueChanged);
        }

        #region 事件处理
        /// <summary>
        /// Each pad control event is re-raised with this pad as the sender.
        /// </summary>
        void PadControl_Added(object sender, EventArgs e)
        {
            OnAdded(this, EventArgs.Empty);
        }

        void PadControl_Modified(object sender, AnimDataChangeEventArgs e)
        {
            // NewAnimation is rebuilt from the current panel state before forwarding, and it is
            // null when no creator supports the selected type.
            e.NewAnimation = CurrentAnimation;
            OnModified(this, e);
        }

        void PadControl_Removed(object sender, EventArgs e)
        {
            OnRemoved(this, EventArgs.Empty);
        }

        void PadControl_Started(object sender, EventArgs e)
        {
            this.Play();
        }

        void PadControl_Stopped(object sender, EventArgs e)
        {
            this.Stop();
        }

        void PadControl_SelectedTypeChanged(object sender, EventArgs e)
        {
            ResetPropertyControl();
        }

        void ActivePropertyControl_ValueChanged(object sender, EventArgs e)
        {
            // Parameter edits are reported as a Parameter change carrying the control's current
            // parameters, together with a freshly built animation.
            AnimDataChangeEventArgs animArgs = new AnimDataChangeEventArgs(AnimDataChangeType.Parameter, ActivePropertyControl.Parameters);
            animArgs.NewAnimation = CurrentAnimation;
            OnModified(this, animArgs);
        }

        void ActivePropertyControl_Inputed(object sender, PropertyInputedArgs e)
        {
            OnInputed(this,e);
        }

        void PadControl_SelectedAnimationChanged(object sender, EventArgs e)
        {
            // A null selection gives "", more than one selected gives null, and a single selection
            // gives that animation's Paras. This mirrors the values ResetPropertyControl uses.
            ActivePropertyControl.Parameters = SelectedAnimation == null ? string.Empty : SelectedAnimation.Count<Documents.Animation>() > 1 ? null : SelectedAnimation.First<Documents.Animation>().Paras;
            OnSelectedAnimationChanged(this, EventArgs.Empty);
        }

        void PadControl_ListActived(object sender, EventArgs e)
        {
            // Activation of the list is reported through the base pad's OnActive.
            this.OnActive(this, EventArgs.Empty);
        }

        #endregion


        private void OnSupportTypesChanged(object sender, EventArgs e)
        {
            // Rebuilds the type gallery from scratch: group names go through SR.Get, while type,
            // title and thumbnail are passed as given.
            padControl.ClearType();
            foreach (IAnimationDescriptor descriptor in SupportTypes)
            {
                padControl.AddType(SR.Get(descriptor.Group), descriptor.Type, descriptor.Title, descriptor.Thumbnail);
            }
            padControl.Update();
        }

        /// <summary>
        /// Each On* helper raises its event only when it has subscribers; OnModified alone adds
        /// another condition.
        /// </summary>
        private void OnAdded(object sender, EventArgs e)
        {
            if (this.Added != null)
            {
                Added(sender, e);
            }
        }

        private void OnModified(object sender, AnimDataChangeEventArgs e)
        {
            // Also requires a non-empty selection, so parameter edits made while nothing is
            // selected raise no Modified event.
            if (this.Modified != null && this.SelectedAnimation != null && this.SelectedAnimation.Count<Documents.Animation>() > 0)
            {
                Modified(sender, e);
            }
        }

        private void OnRemoved(object sender, EventArgs e)
        {
            if (this.Removed != null)
            {
                Removed(sender, e);
            }
        }

        private void OnStarting(object sender, EventArgs e)
        {
            if (this.Starting != null)
            {
                Starting(sender, e);
            }
        }

        private void OnStarted(object sender, EventArgs e)
        {
            if (this.Started != null)
            {
                Started(sender, e);
            }
        }

        private void OnStopped(object sender, EventArgs e)
        {
            if (this.Stopped != null)
            {
                Stopped(sender, e);
            }
        }

        private void OnSelectedAnimationChanged(object sender, EventArgs e)
        {
            if (this.SelectedAnimationChanged != null)
            {
                SelectedAnimationChanged(sender, e);
            }
        }

        private void OnInputed(object sender, PropertyInputedArgs e)
        {
            if(this.Inputed != null)
            {
                this.Inputed(sender,e);
            }
        }

        private object GetItemEventObject(Animation anim)
        {
            // Returns null when no descriptor accepts the trigger event; otherwise it returns
            // whatever that descriptor's Get supplies.
            IAnimationEventDescriptor descriptor = eventDescriptor.SingleOrDefault(e => { return e.IsSupport(anim.Condition.TriggerEvent); });
            return descriptor == null ? null : descriptor.Get();
        }

        private object GetItemNameObject(Animation anim)
        {
            string targetElement = anim.TargetElement;
            // The shape is looked up on the document manager's active slide, and the cast throws
            // if Service is not an ISpareService. shape.Element is read without a null check.
            IDocumentManager documentManager = ((ISpareService)Service).Workshop.GetService<IDocumentManager>();
            IShape shape = documentManager.ActiveSlide.GetShape(targetElement, true);
            IShapeElementNameDescriptor descriptor = nameDescriptor.SingleOrDefault(n => { return n.IsSupport(shape.Element); });
            return descriptor == null ? null : descriptor.Get(shape.Element);
        }

        /// <summary>
        /// Searches supportTypes ignoring case and caches only the hits, so a type not found is
        /// searched again on every call. A new Image is returned each time because a WPF element
        /// can have only one parent, while the ImageSource itself is shared.
        /// </summary>
        private object GetItemMiniThumbnail(Animation anim)
        {
            string type = anim.Type;
            if (!typeMiniThum.ContainsKey(type))
            {
                foreach (IAnimationDescriptor desc in supportTypes)
                {
                    if (string.Compare(desc.Type, type, true) == 0)
                    {
                        typeMiniThum.Add(type, desc.MiniThumbnail);
                        break;
                    }
                }
            }
            if (typeMiniThum.ContainsKey(type))
            {
                ImageSource mini = typeMiniThum[type];
                return new Image() { Source = mini };
            }
            return null;
        }

    }
}
