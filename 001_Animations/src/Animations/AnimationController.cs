/*
 * Plays slide animations in a WPF presentation editor, whether a whole-slide run comes from the
 * animation service or a single preview comes from the animation pad, and puts shapes back
 * afterwards. Start events from either source snapshot the target shapes, build one animation core
 * per supported animation, and begin the first group. Completed clocks and mouse clicks on the
 * render panel then move on through the group list. Each slide's state is kept in dictionaries
 * keyed by slide ID: its cores and the index of the last started core. Stop events and slide
 * switches dispose the cores and restore the snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using BelraRio.Animations;
using BelraRio.Framework;

using Documents = BelraRio.Documents;
using Animation = BelraRio.Documents.Animation;

namespace BelraRio.Animations
{
    /// <summary>
    /// Registered as an add-in under this ID; the framework calls OnInitialize and OnDispose to
    /// hook and unhook every event the controller depends on.
    /// </summary>
    [AddIn("Slide.Components.AnimationController")]
    internal class AnimationController : WorkshopComponent
    {
        /// <summary>
        /// Holds the trigger names that are compared as strings against each animation's
        /// Condition.TriggerEvent to group and time the cores.
        /// </summary>
        private class TriggerType
        {
            public static readonly string Beginning = "Beginning";
            public static readonly string AfterLast = "AfterLast";
            public static readonly string WithLast = "WithLast";  
        }

        /// <summary>
        /// Single() in OnInitialize needs exactly one pad with this ID, or initialization throws.
        /// </summary>
        private const string AnimationPadId = "AnimationPad";

        /// <summary>
        /// Creators offered by the add-in environment; InitializeAnims uses the first one that
        /// supports a given animation.
        /// </summary>
        private IAnimationCoreCreator[] animCreators;
        private IAnimationService animService;
        private IAnimPad animPad;
        private IDocumentManager docManager;

        /// <summary>
        /// IDs of slides that already had a NameScope attached by SetNameScope.
        /// </summary>
        private List<string> slideNameScope;
        /// <summary>
        /// Per slide, the index of the last core started in the current group; -1 means nothing has
        /// started, so the next group begins at index 0.
        /// </summary>
        private Dictionary<string, int> slideLastStartIndex;
        /// <summary>
        /// Per slide, the cores built by InitializeAnims, in the order of the animations they came
        /// from.
        /// </summary>
        private Dictionary<string, List<IAnimationCore>> slideAnimCores;
        /// <summary>
        /// Shape snapshots taken before playback, keyed by slide, so RestoreShapeProperties can
        /// undo what the animations changed.
        /// </summary>
        private Dictionary<IShapeSlide, ShapeRecorder> properties;

        public AnimationController() : base() { }

        protected override void OnInitialize()
        {
            // The collections are created before any handler is hooked, because the handlers index
            // into them directly.
            slideNameScope = new List<string>();
            slideLastStartIndex = new Dictionary<string, int>();
            slideAnimCores = new Dictionary<string, List<IAnimationCore>>();

            PropertiesMonitorInit();

            animCreators = Env.GetAddIns<IAnimationCoreCreator>();

            BelraRio.Framework.IServiceProvider provider = Workshop;
            animService = provider.GetService<IAnimationService>();
            animService.Started += AnimService_Started;
            animService.Stoped += AnimService_Stoped;

            docManager = provider.GetService<IDocumentManager>();
            docManager.ActiveChanging += DocManager_ActiveChanging;
            docManager.ActiveChanged += new EventHandler(DocManager_ActiveChanged);

            IPadService padService = provider.GetService<IPadService>();
            var pad = padService.Pads.Single(p => string.Compare(p.ID, AnimationPadId) == 0);
            animPad = (IAnimPad)pad;
            animPad.Started += AnimPad_Started;
            animPad.Stopped += AnimPad_Stopped;

            Workshop.Closed += Workshop_Closed;
            Workshop.Changed += Workshop_Changed;
        }

        protected override void OnDispose()
        {
            // Runs first, while the services and dictionaries are still assigned, because it uses
            // all of them.
            ResetAnimation();

            PropertiesMonitorDispose();

            animService.Started -= AnimService_Started;
            animService.Stoped -= AnimService_Stoped;

            animPad.Started -= AnimPad_Started;
            animPad.Stopped -= AnimPad_Stopped;

            docManager.ActiveChanging -= DocManager_ActiveChanging;
            docManager.ActiveChanged -= DocManager_ActiveChanged;

            Workshop.Closed -= Workshop_Closed;
            Workshop.Changed -= Workshop_Changed;

            slideNameScope.Clear();
            slideLastStartIndex.Clear();

            // each slide
            foreach (string slideKey in slideAnimCores.Keys)
            {
                slideAnimCores[slideKey].ForEach(c => c.Dispose());
                slideAnimCores[slideKey].Clear();
            }
            // Each core list is disposed and emptied before the dictionary itself is cleared.
            slideAnimCores.Clear();

            // The handler was added to the active slide's render panel only, so only that panel
            // needs unhooking.
            if (docManager.ActiveSlide != null)
            {
                Panel render = docManager.ActiveSlide.GetUIElement<Panel>("Render");
                render.MouseUp -= RenderPanel_MouseUp;
            }

            slideAnimCores = null;
            animCreators = null;
            animPad = null;
            animService = null;
            docManager = null;
        }

        /// <summary>
        /// 繪圖區新增、刪除、重製
        /// </summary>
        private void Workshop_Changed(object sender, EventArgs e)
        {
            // Any change to the drawing area stops playback and drops state for every slide except
            // the active one.
            ResetAnimation();
        }

        /// <summary>
        /// 關閉簡報
        /// </summary>
        private void Workshop_Closed(object sender, EventArgs e)
        {
            ResetAnimation();
        }

        private void DocManager_ActiveChanged(object sender, EventArgs e)
        {
            // When switching slides during a service run, the new slide is snapshotted before any
            // of its animations start.
            if (animService.IsAnimating)
                SaveShapeProperties(docManager.ActiveSlide);

            if (docManager.ActiveSlide != null)
            {
                Panel render = docManager.ActiveSlide.GetUIElement<Panel>("Render");
                // Clicks on the render panel advance playback; DocManager_ActiveChanging removes
                // this handler again, so only one panel is hooked at a time.
                render.MouseUp += RenderPanel_MouseUp;

                // The entries are created here because StartAnimation, InitializeAnims and the
                // click handler read them by key without checking.
                if (!slideLastStartIndex.ContainsKey(docManager.ActiveSlide.ID))
                    slideLastStartIndex.Add(docManager.ActiveSlide.ID, -1);

                SetNameScope(docManager.ActiveSlide);

                if (!slideAnimCores.ContainsKey(docManager.ActiveSlide.ID))
                    slideAnimCores.Add(docManager.ActiveSlide.ID, new List<IAnimationCore>());

                if (animService.IsAnimating)
                {
                    // A slide that already started a group resumes with the next AfterLast core;
                    // otherwise the service's animation list is built and played from the start.
                    if (slideLastStartIndex[docManager.ActiveSlide.ID] > -1)
                        StartAnimation(slideLastStartIndex[docManager.ActiveSlide.ID] + 1, TriggerType.AfterLast);
                    else
                        Play(animService.Animations, false);
                }
            }
        }

        private void DocManager_ActiveChanging(object sender, EventArgs e)
        {
            if (docManager.ActiveSlide != null)
            {
                Panel render = docManager.ActiveSlide.GetUIElement<Panel>("Render");
                render.MouseUp -= RenderPanel_MouseUp;

                // The outgoing slide's cores are stopped and disposed, and its index reset, so
                // coming back to it starts over.
                foreach (IAnimationCore core in slideAnimCores[docManager.ActiveSlide.ID])
                {
                    core.StopAnimation();
                    core.Dispose();
                }
                slideAnimCores[docManager.ActiveSlide.ID].Clear();

                slideLastStartIndex[docManager.ActiveSlide.ID] = -1;
            }

            // Snapshots are restored only during a service run, while the outgoing slide is still
            // active.
            if (animService.IsAnimating)
                RestoreShapeProperties();
        }

        private void AnimService_Started(object sender, EventArgs e)
        {
            // Snapshot first, so the shapes can be restored once the run stops.
            SaveShapeProperties(docManager.ActiveSlide);

            // Pad preview and service run don't play together; the pad is stopped before the
            // service plays.
            if (animPad.IsPlaying)
                animPad.Stop();

            // With isAutoPlayFirst false, the first group starts on its own only if its first core
            // is AfterLast; otherwise it waits for a click.
            Play(animService.Animations, false);
        }

        private void AnimService_Stoped(object sender, EventArgs e)
        {
            Stop();

            RestoreShapeProperties();
        }

        private void AnimPad_Started(object sender, EventArgs e)
        {
            SaveShapeProperties(docManager.ActiveSlide);

            // Pad previews start the first group straight away, whatever its trigger.
            Play(animPad.SelectedAnimation, true);
        }

        private void AnimPad_Stopped(object sender, EventArgs e)
        {
            Stop();

            RestoreShapeProperties();
        }

        private void RenderPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Panel currentSlidePanel = docManager.ActiveSlide.GetUIElement<Panel>("Render");
            IDrawToolService drawToolService = Workshop.Service.AppService.GetService<IDrawToolService>();

            // Clicks only advance playback while something is playing and no drawing tool is
            // selected.
            if (animPad.IsPlaying || animService.IsAnimating)
            {
                if (drawToolService.ActiveTool == null)
                {
                    List<IAnimationCore> cores = slideAnimCores[docManager.ActiveSlide.ID];
                    int lastStartIndex = slideLastStartIndex[docManager.ActiveSlide.ID];

                    e.GetPosition(currentSlidePanel);
                    // i keeps the starting index, because lastStartIndex is counted down by the
                    // loop below.
                    int i = lastStartIndex;
                    if (lastStartIndex > -1)
                    {
                        IAnimationCore core = null;
                        // Walks back through the current group, pausing cores whose shape exists
                        // on the slide and whose RepeatCount is 0, and keeps going while the core
                        // just handled is WithLast. With triggers [Beginning, WithLast, AfterLast]
                        // and last index 1, it pauses 1, then 0, then stops.
                        do
                        {
                            core = cores[lastStartIndex];
                            IShape shape = AnimationHelper.GetShape(core.Animation.TargetElement, docManager.ActiveSlide);

                            if (shape != null && core.Animation.RepeatBehavior.RepeatCount == 0)
                                core.PauseAnimation();
                            --lastStartIndex;
                        } while (core.Animation.Condition.TriggerEvent == TriggerType.WithLast && lastStartIndex > -1);
                    }

                    // Starts the group after the current one with no trigger filter, so any
                    // trigger type can be started by a click.
                    StartAnimation(i + 1);
                }
            }
        }

        private void SetNameScope(IShapeSlide slide)
        {
            #region Check Slide Name Scope (讓 XAML 可以讀取到 Animation 內的 Target 物件。)
            // A slide gets a NameScope only once, and its ID is recorded so the check is skipped
            // later.
            if (slideNameScope.IndexOf(slide.ID) < 0)
            {
                NameScope.SetNameScope(slide.Content, new NameScope());
                slideNameScope.Add(slide.ID);
            }
            else
            {
                // 簡報頁面嘗試設置新的 NameScope，
                // 當頁面直接貼上其他頁面的物件時，可以用此段程式碼修正
                if (NameScope.GetNameScope(slide.Content) == null)
                    NameScope.SetNameScope(slide.Content, new NameScope());
            }
            #endregion
        }



        #region 處理動畫相關的功能



        /// <summary>
        /// Stopping the pad and the service comes before the bookkeeping is trimmed.
        /// </summary>
        private void ResetAnimation()
        {
            if (animPad.IsPlaying)
                animPad.Stop();

            if (animService.IsAnimating)
                animService.Stop();

            // With no active slide the key is empty, so the loop removes every slide's entries.
            string slideKey = docManager.ActiveSlide == null ? string.Empty : docManager.ActiveSlide.ID;

            // reset arguments
            string[] keys = slideAnimCores.Keys.ToArray();
            foreach (string arrKey in keys)
            {
                if (arrKey != slideKey)
                {
                    // clear
                    slideAnimCores.Remove(arrKey);
                    slideLastStartIndex.Remove(arrKey);
                    slideNameScope.Remove(arrKey);
                }
            }
        }

        /// <summary>
        /// Rebuilds the active slide's core list from the given animations; the list must already
        /// exist, as DocManager_ActiveChanged ensures.
        /// </summary>
        private void InitializeAnims(IEnumerable<Animation> animations)
        {
            List<IAnimationCore> cores = slideAnimCores[docManager.ActiveSlide.ID];
            cores.Clear();

            List<IAnimationCore> priority = new List<IAnimationCore>();

            foreach (Animation item in animations)
            {
                // Only the first creator that supports an animation builds its core, and
                // animations with no creator get no core, so core indices can differ from
                // animation indices.
                foreach (IAnimationCoreCreator creator in animCreators)
                {
                    if (creator.IsSupport(item))
                    {
                        IAnimationCore core = creator.Create(item);
                        core.Initialize(docManager.ActiveSlide);
                        cores.Add(core);

                        // Cores with PriorityInitialize get InitializeAttribute only after every
                        // core exists, in the order they were added; the others get it right away.
                        if (core.PriorityInitialize)
                        {
                            priority.Add(core);
                            break;
                        }
                        core.InitializeAttribute();
                        break;
                    }
                }
            }
            priority.ForEach(
                    c =>
                    {
                        c.InitializeAttribute();
                    }
                );
        }

        private void Play(IEnumerable<BelraRio.Documents.Animation> animation, bool isAutoPlayFirst)
        {
            ISelectionService selSvr = Workshop.GetService<ISelectionService>();
            // The selection is cleared before playback begins.
            selSvr.Change(new string[] { });

            InitializeAnims(animation);

            // The index is reset so StartAnimation begins from the first core.
            slideLastStartIndex[docManager.ActiveSlide.ID] = -1;

            if (isAutoPlayFirst)
                StartAnimation(0);
            else
                StartAnimation(0, TriggerType.AfterLast);
        }

        private void Stop()
        {
            // Every slide's cores are stopped, disposed and emptied, but their dictionary keys
            // stay so later lookups still find a list.
            foreach (string slideKey in slideAnimCores.Keys)
            {
                List<IAnimationCore> animCores = slideAnimCores[slideKey];
                foreach (IAnimationCore core in animCores)
                {
                    core.StopAnimation();
                    core.Dispose();
                }
                animCores.Clear();
            }

            // The keys are copied before the loop because each value is reassigned through the
            // indexer.
            string[] keys = slideLastStartIndex.Keys.ToArray();
            foreach (string dictKey in keys)
            {
                slideLastStartIndex[dictKey] = -1;
            }
        }

        /// <summary>
        /// Starts the group that begins at startIndex. A type that is not null or empty must match
        /// the first core's trigger; otherwise no core is selected.
        /// </summary>
        private void StartAnimation(int startIndex, string type = null)
        {
            List<IAnimationCore> cores = slideAnimCores[docManager.ActiveSlide.ID];
            // Past the end of the list there is nothing left to play, so a pad preview is stopped.
            if (cores.Count > 0 && startIndex < cores.Count)
            {
                IEnumerable<IAnimationCore> playingCores =
                    FindAnimationForPlaying(cores, startIndex, type);

                // Begin times must be set before the cores start.
                EnsureAnimationBeignTime(playingCores);

                // set last start index valure
                slideLastStartIndex[docManager.ActiveSlide.ID] =
                    startIndex + playingCores.Count() - 1;

                // Only the core that finishes last signals that the group is done.
                IAnimationCore lastCore = GetLastAnimation(playingCores);
                if (lastCore != null)
                    lastCore.Completed += PlayingAnimCore_Completed;

                // start animation
                foreach (IAnimationCore core in playingCores)
                    core.StartAnimation();
            }
            else
            {
                if (animPad.IsPlaying)
                    animPad.Stop();
            }
        }

        private void PlayingAnimCore_Completed(object sender, EventArgs e)
        {
            // The sender is taken as the Clock that raised Completed, and the handler is removed
            // so each core signals only once.
            System.Windows.Media.Animation.Clock clock = sender as System.Windows.Media.Animation.Clock;
            clock.Completed -= PlayingAnimCore_Completed;

            List<IAnimationCore> cores = slideAnimCores[docManager.ActiveSlide.ID];
            // A service run chains only into AfterLast groups, and only while cores remain; a pad
            // preview chains into any next group, and StartAnimation stops the pad when the list
            // is used up.
            if (animService.IsAnimating && (slideLastStartIndex[docManager.ActiveSlide.ID] + 1) < cores.Count)
                StartAnimation(slideLastStartIndex[docManager.ActiveSlide.ID] + 1, TriggerType.AfterLast);
            else if (animPad.IsPlaying)
                StartAnimation(slideLastStartIndex[docManager.ActiveSlide.ID] + 1);
        }

        private void EnsureAnimationBeignTime(IEnumerable<IAnimationCore> animations)
        {
            // The first core starts at zero; each later core starts at zero unless it is
            // AfterLast, which follows the previous core's EndTime, or WithLast, which shares the
            // previous core's BeginTime.
            if (animations.Count() > 0)
            {
                // In groups from FindAnimationForPlaying, every core after the first is WithLast,
                // so they all begin at zero together.
                animations.First().BeginTime = TimeSpan.Zero;

                for (int i = 1; i < animations.Count(); i++)
                {
                    IAnimationCore current = animations.ElementAt(i);
                    current.BeginTime = TimeSpan.Zero;

                    // startig set current animation begin time
                    if (current.Animation.Condition.TriggerEvent == AnimationController.TriggerType.AfterLast)
                        current.BeginTime = animations.ElementAt(i - 1).EndTime;

                    if (current.Animation.Condition.TriggerEvent == AnimationController.TriggerType.WithLast)
                        current.BeginTime = animations.ElementAt(i - 1).BeginTime;
                }
            }
        }

        /// <summary>
        /// 取得最後一個動畫
        /// </summary>
        /// <param name="animations"></param>
        /// <returns></returns>
        private IAnimationCore GetLastAnimation(IEnumerable<IAnimationCore> animations)
        {
            // Starts from the first core and takes any later core with a strictly larger EndTime,
            // so on a tie the earlier core wins.
            IAnimationCore lastCore = animations.Count() > 0 ? animations.First() : null;
            bool repeatsForever;
            foreach (IAnimationCore core in animations)
            {
                // During a service run, a core that repeats forever is never picked over the first
                // core, because its Completed would never be raised.
                repeatsForever = core.Animation.RepeatBehavior.Type == Documents.RepeatType.Forever && animService.IsAnimating;
                if (core.EndTime > lastCore.EndTime && !repeatsForever)
                    lastCore = core;
            }

            return lastCore;
        }

        /// <summary>
        /// Collects the core at startIndex plus the WithLast cores right after it. With triggers
        /// [Beginning, WithLast, WithLast, AfterLast] and startIndex 0, it returns cores 0 to 2.
        /// </summary>
        private List<IAnimationCore> FindAnimationForPlaying(IEnumerable<IAnimationCore> animations, int startIndex, string type)
        {
            int count = 0;
            List<IAnimationCore> playingCores = new List<IAnimationCore>();
            foreach (IAnimationCore core in animations)
            {
                string triggerType = core.Animation.Condition.TriggerEvent;
                // The position comes from IndexOf on a list copy, so each core is matched by
                // reference.
                int coreIndex = animations.ToList().IndexOf(core);

                if (coreIndex == startIndex &&
                    (string.IsNullOrEmpty(type) || triggerType == type))
                {
                    playingCores.Add(core);
                    count++;
                    continue;
                }

                // count holds the next expected offset, so a core with any other trigger breaks
                // the run, and later WithLast cores are never added.
                if (coreIndex > startIndex && coreIndex - startIndex == count &&
                    triggerType == TriggerType.WithLast)
                {
                    playingCores.Add(core);
                    count++;
                }
            }

            return playingCores;
        }
        #endregion

        #region Shape 屬性監控

        private void PropertiesMonitorInit()
        {
            properties = new Dictionary<IShapeSlide, ShapeRecorder>();
        }

        /// <summary>
        /// Each recorder is emptied before the map is cleared and released.
        /// </summary>
        private void PropertiesMonitorDispose()
        {
            foreach (IShapeSlide slide in properties.Keys)
            {
                properties[slide].Clear();
            }

            properties.Clear();
            properties = null;
        }

        private void RestoreShapeProperties()
        {
            // Every snapshotted slide is restored, not only the active one.
            foreach (IShapeSlide slide in properties.Keys)
            {
                ShapeRecorder recorder = properties[slide];
                foreach (string shapeId in recorder.ShapeIds)
                {
                    // Each saved ID is looked up across all layers of the slide; shapes deleted
                    // since the snapshot are skipped.
                    var shapes = from layer in slide.Layers
                                 from shape in layer.Shapes
                                 select new { layer = layer, shape = shape };


                    // 當 reocrder 存放的 shape 不存在於 slide 時，不做任何事件。
                    var result = from shape in shapes
                                 where shape.shape.Element.ID == shapeId
                                 select shape.shape;
                    IShape srcShape = result.SingleOrDefault();
                    if (srcShape != null)
                    {
                        Documents.ShapeElement backup = recorder[shapeId];
                        srcShape.CopyData(backup);
                        // Copy Data 不會被 OO 動畫修改的屬性
                        srcShape.Element.Properties.Size = recorder[shapeId].Properties.Size;
                        srcShape.Element.Properties.Transform = recorder[shapeId].Properties.Transform;
                        srcShape.Element.Properties.Opacity = recorder[shapeId].Properties.Opacity;
                        // The shape is redrawn after its data and the three properties are written
                        // back.
                        srcShape.Update(true);
                    }
                }

                // update all designers
                foreach (IShapeDesigner designer in slide.Context.Designers)
                    designer.Update();
            }

            // clear
            properties.Clear();
        }

        // Save shape properties to memory in play animation
        private void SaveShapeProperties(IShapeSlide slide)
        {
            // A slide is snapshotted only once until the next restore, so a second start doesn't
            // record shapes that are already animated.
            if (slide != null && !properties.ContainsKey(slide))
            {
                properties.Add(slide, new ShapeRecorder());

                ShapeRecorder recorder = properties[slide];
                // The targets come from the service's animation list even when the pad starts
                // playback.
                foreach (var animation in animService.Animations)
                {
                    IShape item = AnimationHelper.GetShape(animation.TargetElement, slide);
                    if (item != null)
                        recorder[animation.TargetElement] = item.Element.Clone() as Documents.ShapeElement;
                }
            }
        }
        #endregion Shape 屬性監控

        /// <summary>
        /// Maps shape element IDs to cloned elements for one slide.
        /// </summary>
        private class ShapeRecorder
        {
            private Dictionary<string, Documents.ShapeElement> elements;

            public ShapeRecorder()
            {
                elements = new Dictionary<string, Documents.ShapeElement>();
            }

            public Documents.ShapeElement this[string key]
            {
                // Reading a missing ID throws; RestoreShapeProperties only reads IDs taken from
                // ShapeIds.
                get { return elements[key]; }
                // Setting an ID that is already stored overwrites it.
                set { elements[key] = value; }
            }

            public IEnumerable<string> ShapeIds { get { return elements.Keys; } }

            public bool Contains(string shapeId)
            {
                return elements.ContainsKey(shapeId);
            }

            public void Add(string shapeId, Documents.ShapeElement element)
            {
                // Unlike the indexer, Add keeps the first element stored for an ID and ignores
                // later ones.
                if (!elements.ContainsKey(shapeId))
                    elements.Add(shapeId, element);
            }

            public void Clear()
            {
                elements.Clear();
            }

        }

    }
}
