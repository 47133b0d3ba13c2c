/*
 * Keeps the animation pad, the canvas shape selection, the main window's active area and the
 * animation service in step. OnInitialize resolves the services and the pad and subscribes to
 * their events, and OnDispose undoes those subscriptions. Service-side changes and slide switches
 * are mirrored into the pad, while user actions raised by the pad become verbs run through the
 * verb service. Selection flows both ways, guarded by the isSelecting flag, and most handlers
 * finish by recomputing the offered animation types and the pad's enabled commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using BelraRio;
using BelraRio.CSharpExt;
using BelraRio.Animations;
using BelraRio.Framework;
using BelraRio.Documents;
namespace BelraRio.Animations
{
    [AddIn("Workshop.Animation.PadSynchronizer")]
    class PadSynchronizer : WorkshopComponent
    {
        protected override void OnInitialize()
        {
            creators = Env.GetAddIns<IAnimationModelCreator>();

            // Descriptors are sorted once by ascending SortIndex, so the later filtering in
            // UpdateAnimPadTypes hands the pad its types in that order.
            var tempDescriptors = Env.GetAddIns<IAnimationDescriptor>().ToList();
            tempDescriptors.Sort((d1, d2) => (d1.SortIndex == d2.SortIndex) ? 0 : (d1.SortIndex < d2.SortIndex) ? -1 : 1);
            descriptors = tempDescriptors.ToArray();

            docManager = Workshop.GetService<IDocumentManager>();
            docManager.ActiveChanging += DocManager_ActiveChanging;
            docManager.ActiveChanged += DocManager_ActiveChanged;

            selService = Workshop.GetService<ISelectionService>();
            selService.Changed += SelService_SelectionChanged;

            verbService = Workshop.GetService<IVerbService>();

            animService = Workshop.GetService<IAnimationService>();
            animService.Added += AnimationService_Added;
            animService.Removed += AnimationService_Removed;
            animService.Modified += AnimationService_Modified;
            animService.Started += AnimationService_Started;
            animService.Stoped += AnimationService_Stoped;

            var padService = Workshop.GetService<IPadService>();
            // Single throws unless exactly one pad has the ID "AnimationPad", and the as-cast
            // yields null when that pad is not an IAnimPad.
            animPad = padService.Pads.Single(p => String.Compare(p.ID, "AnimationPad") == 0) as IAnimPad;
            animPad.Actived += AnimPad_Actived;
            animPad.Added += AnimPad_Added;
            animPad.Modified += AnimPad_Modified;
            animPad.Removed += AnimPad_Removed;
            animPad.Started += AnimPad_Started;
            animPad.Stopped += AnimPad_Stopped;
            animPad.SelectedAnimationChanged += AnimPad_SelectedItemChanged;

            //MainWindow
            var uiService = Workshop.GetService<IUIService>();

            var mainWindow = uiService.GetWindow<IMainWindowWrapper>();
            mainWindow.Updated += MainWindow_Updated;
        }

        /// <summary>
        /// Detaches the current slide's shape handler and the events hooked in OnInitialize; the
        /// main window is fetched again here so its Updated handler can be removed.
        /// </summary>
        protected override void OnDispose()
        {
            if (docManager.ActiveSlide != null)
            {
                docManager.ActiveSlide.ShapeChanged -= ActiveSlide_ShapeChanged;
            }

            docManager.ActiveChanging -= DocManager_ActiveChanging;
            docManager.ActiveChanged -= DocManager_ActiveChanged;
            docManager = null;

            selService.Changed -= SelService_SelectionChanged;
            selService = null;

            verbService = null;

            animService.Added -= AnimationService_Added;
            animService.Removed -= AnimationService_Removed;
            animService.Modified -= AnimationService_Modified;
            animService.Started -= AnimationService_Started;
            animService.Stoped -= AnimationService_Stoped;
            animService = null;

            animPad.Actived -= AnimPad_Actived;
            animPad.Added -= AnimPad_Added;
            animPad.Modified -= AnimPad_Modified;
            animPad.Removed -= AnimPad_Removed;
            animPad.Started -= AnimPad_Started;
            animPad.Stopped -= AnimPad_Stopped;
            animPad.SelectedAnimationChanged -= AnimPad_SelectedItemChanged;
            animPad = null;

            var uiService = Workshop.GetService<IUIService>();

            var window = uiService.GetWindow<IMainWindowWrapper>();
            window.Updated -= MainWindow_Updated;

            creators = null;
            descriptors = null;
        }

        private IAnimationModelCreator[] creators;
        /// <summary>
        /// All animation descriptor add-ins in ascending SortIndex order, filtered per selection
        /// into the pad's SupportTypes.
        /// </summary>
        private IEnumerable<IAnimationDescriptor> descriptors;
        private IDocumentManager docManager;
        private ISelectionService selService;
        private IVerbService verbService;
        private IAnimationService animService;
        private IAnimPad animPad;

        /// <summary>
        /// Verb arguments differ per verb: Remove takes an object array of animations plus a flag,
        /// Add a list of new animations, Modify the pad's change args, ActiveArea a MainWindowArea.
        /// </summary>
        private static VerbID RemoveAnimationVerbId = new VerbID("Animation", "Remove");
        private static VerbID ModifyAnimationVerbId = new VerbID("Animation", "Modify");
        private static VerbID AddAnimationVerbId = new VerbID("Animation", "Add");
        private static VerbID ActiveAreaVerbId = new VerbID("Workshop", "ActiveArea");

        /// <summary>
        /// Re-entrancy guard: each selection handler changes the other side's selection, which can
        /// raise the other handler; while set, that second handler returns at once instead of
        /// bouncing the change back.
        /// </summary>
        private bool isSelecting = false;

        /// <summary>
        /// Runs before the active slide switches, so the handler comes off the outgoing slide and
        /// playback stops before the pad is emptied of that slide's animations.
        /// </summary>
        private void DocManager_ActiveChanging(object sender, EventArgs e)
        {
            if (docManager.ActiveSlide != null)
            {
                docManager.ActiveSlide.ShapeChanged -= ActiveSlide_ShapeChanged;
                if (animPad.IsPlaying)
                {
                    animPad.Stop();
                }
                animPad.Clear();
            }
        }

        /// <summary>
        /// After the switch, hooks the new slide and refills the pad from animService.Animations;
        /// with no active slide the pad stays empty after the clear in ActiveChanging.
        /// </summary>
        private void DocManager_ActiveChanged(object sender, EventArgs e)
        {
            if (docManager.ActiveSlide != null)
            {
                docManager.ActiveSlide.ShapeChanged += ActiveSlide_ShapeChanged;
                foreach (var animation in animService.Animations)
                {
                    animPad.Add(animation);
                }
                UpdateStatus();
            }
        }

        private void ActiveSlide_ShapeChanged(object sender, ShapeChangedEventArgs e)
        {
            //remove animations when deleled shapes
            if (e.Type == ShapeChangedTypes.Deleted)
            {
                // Every animation targeting the deleted shape's ID is removed; anims is a deferred
                // query, so Count enumerates it here and the verb enumerates it again.
                var anims = animService.Animations.Where(a => String.Compare(a.TargetElement, e.ShapeID) == 0);
                var verbService = Workshop.GetService<IVerbService>();
                if (anims.Count() > 0)
                {
                    verbService.Execute(RemoveAnimationVerbId, new object[] { anims, true });
                }
            }
        }

        private void VerbService_Executed(object sender, VerbExecutedEventArgs e)
        {
            if (isSelecting)
            {
                isSelecting = false;
            }
        }

        /// <summary>
        /// Canvas selection changed: pick the shapes that drive type filtering, then mirror the
        /// canvas selection into the pad's selected animations.
        /// </summary>
        private void SelService_SelectionChanged(object sender, EventArgs e)
        {
            if (isSelecting)
            {
                return;
            }

            isSelecting = true;

            var uiService = Workshop.GetService<IUIService>();

            var mainWindow = uiService.GetWindow<IMainWindowWrapper>();

            //select shape
            var shapes = new List<ShapeElement>();
            // The canvas selection is used only while no main window area is active; otherwise the
            // selected animations' targets are used. GetShape's result is dereferenced directly,
            // so each ID must resolve on the active slide.
            if (selService.SelectionCount > 0 && mainWindow.ActiveArea == MainWindowArea.None)
            {
                foreach (var shapeId in selService.Selections)
                {
                    var shape = docManager.ActiveSlide.GetShape(shapeId);
                    shapes.Add(shape.Element);
                }
            }
            else if (animPad.SelectedAnimation != null)
            {
                foreach (var anim in animPad.SelectedAnimation)
                {
                    var shape = docManager.ActiveSlide.GetShape(anim.TargetElement);
                    shapes.Add(shape.Element);
                }
            }
            {
                // During playback the pad selection is left alone; otherwise every pad animation
                // whose target is in the canvas selection is selected, e.g. selection {A, B} with
                // animations on A, C, A selects both A animations.
                if (!animPad.IsPlaying && !animService.IsAnimating)
                {
                    //select animation
                    var animations = new List<Animation>();
                    foreach (var animation in animPad.Animations)
                    {
                        if (selService.Selections.Contains(animation.TargetElement))
                        {
                            animations.Add(animation);
                        }
                    }
                    animPad.SelectedAnimation = animations;
                }

                UpdateAnimPadTypes(shapes);
                UpdateStatus();

                isSelecting = false;
            }
        }

        /// <summary>
        /// Reacts only to ActiveArea changes, compared case-insensitively. With the animation list
        /// active and a pad selection, its targets drive type filtering; else the canvas selection
        /// does, and with neither the empty list offers every type.
        /// </summary>
        private void MainWindow_Updated(object sender, UIUpadateArgs e)
        {
            //animation list
            if (String.Compare(e.ChangedPropertyName, "ActiveArea", true) == 0)
            {
                var uiService = Workshop.GetService<IUIService>();

                var mainWindow = uiService.GetWindow<IMainWindowWrapper>();

                //select shape
                var shapes = new List<ShapeElement>();
                if (animPad.SelectCount > 0 && mainWindow.ActiveArea == MainWindowArea.AnimationList)
                {
                    foreach (var anim in animPad.SelectedAnimation)
                    {
                        var shape = docManager.ActiveSlide.GetShape(anim.TargetElement);
                        shapes.Add(shape.Element);
                    }
                }
                else if (selService.SelectionCount > 0)
                {
                    foreach (var shapeId in selService.Selections)
                    {
                        var shape = docManager.ActiveSlide.GetShape(shapeId);
                        shapes.Add(shape.Element);
                    }
                }
                UpdateAnimPadTypes(shapes);
                UpdateStatus();
            }
        }

        private void AnimationService_Added(object sender, AnimationEventArgs e)
        {
            // Service-side changes are copied into the pad so its list follows
            // animService.Animations.
            animPad.Add(e.Animation);
            UpdateStatus();
        }

        private void AnimationService_Modified(object sender, AnimationModifyEventArgs e)
        {
            animPad.Modify(e.OldAnim, e.NewAnim);
        }

        private void AnimationService_Removed(object sender, AnimationEventArgs e)
        {
            animPad.Remove(e.Animation);
            UpdateStatus();
        }

        private void AnimationService_Started(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        private void AnimationService_Stoped(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// The pad gained focus: make the animation list the active area, then move the canvas
        /// selection to the targets of the selected animations.
        /// </summary>
        private void AnimPad_Actived(object sender, EventArgs e)
        {
            verbService.Execute(ActiveAreaVerbId, MainWindowArea.AnimationList);

            if (animPad.SelectedAnimation != null)
            {
                var shapes = new List<ShapeElement>();
                foreach (var anim in animPad.SelectedAnimation)
                {
                    var shape = docManager.ActiveSlide.GetShape(anim.TargetElement);
                    shapes.Add(shape.Element);
                }
                UpdateSelectShapeByAnimShape(shapes);
            }

            UpdateStatus();
        }

        /// <summary>
        /// Creates one animation per selected shape, using the pad's current animation as a
        /// template; when no template is chosen only the warning from EnusreAnimation appears.
        /// </summary>
        private void AnimPad_Added(object sender, EventArgs e)
        {
            //angainst null of current animation
            var template = EnusreAnimation();
            if (template != null)
            {
                //add animation for selected elements
                var animationList = new List<Animation>();

                //find out shapeList of the z-order
                var shapeList = new List<IShape>();
                foreach (var shapeId in selService.Selections)
                {
                    var shape = docManager.ActiveSlide.GetShape(shapeId);
                    shapeList.Add(shape);
                }
                // Orders shapes by ascending Birth, so animations follow the shapes' creation
                // order: Birth values 5, 2, 9 yield animations for 2, 5, 9.
                shapeList.Sort((s1,s2)=>(s1.Element.Properties.Birth==s2.Element.Properties.Birth) ? 0 : (s1.Element.Properties.Birth>s2.Element.Properties.Birth) ? 1 : -1);     

                foreach (var shape in shapeList)
                {
                    //isolate animation
                    var anim = template.Clone<Animation>();
                    // Each clone gets a fresh 32-hex-digit ID ("N" format has no hyphens) and the
                    // shape's ID as its target.
                    anim.ID = Guid.NewGuid().ToString("N");
                    anim.TargetElement = shape.Element.ID;

                    animationList.Add(anim);
                }

                // All new animations go through a single Add verb call, after which the active
                // area is reset to None.
                verbService.Execute(AddAnimationVerbId, animationList);

                verbService.Execute(ActiveAreaVerbId, MainWindowArea.None);
            }
        }

        /// <summary>
        /// Makes sure the animation list is the active area before the Modify verb runs with the
        /// pad's change arguments.
        /// </summary>
        private void AnimPad_Modified(object sender, AnimDataChangeEventArgs e)
        {
            var uiService = Workshop.GetService<IUIService>();

            var mainWindow = uiService.GetWindow<IMainWindowWrapper>();

            if (mainWindow.ActiveArea != MainWindowArea.AnimationList)
            {
                verbService.Execute(ActiveAreaVerbId, MainWindowArea.AnimationList);
            }
            verbService.Execute(ModifyAnimationVerbId, e);
        }

        private void AnimPad_Removed(object sender, EventArgs e)
        {
            // Removes the pad's selected animations with the flag false, whereas removal for
            // deleted shapes passes true.
            verbService.Execute(RemoveAnimationVerbId, new object[] { animPad.SelectedAnimation, false });
        }

        private void AnimPad_Started(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        private void AnimPad_Stopped(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        /// <summary>
        /// Reverse of SelService_SelectionChanged: shapes come from the selected animations'
        /// targets, or from the canvas selection when none are selected; null results of
        /// AnimationHelper.GetShape are skipped, so missing shapes are ignored.
        /// </summary>
        private void AnimPad_SelectedItemChanged(object sender, EventArgs e)
        {
            if (isSelecting)
            {
                return;
            }

            isSelecting = true;

            var shapes = new List<ShapeElement>();
            if (animPad.SelectCount > 0)
            {
                foreach (var anim in animPad.SelectedAnimation)
                {
                    var shape = AnimationHelper.GetShape(anim.TargetElement, docManager.ActiveSlide);
                    if (shape != null)
                    {
                        shapes.Add(shape.Element);
                    }
                }
            }
            else if (selService.SelectionCount > 0)
            {
                foreach (var shapeId in selService.Selections)
                {
                    var shape = AnimationHelper.GetShape(shapeId, docManager.ActiveSlide);
                    if (shape != null)
                    {
                        shapes.Add(shape.Element);
                    }
                }
            }

            // During playback the canvas selection is not moved, but type filtering and status
            // still update.
            if (!animPad.IsPlaying && !animService.IsAnimating)
            {
                UpdateSelectShapeByAnimShape(shapes);
            }

            UpdateAnimPadTypes(shapes);
            UpdateStatus();

            isSelecting = false;
        }

        /// <summary>
        /// Several animations may share one target, so shape IDs are deduplicated, keeping
        /// first-seen order, before the canvas selection is replaced.
        /// </summary>
        private void UpdateSelectShapeByAnimShape(List<ShapeElement> elements)
        {
            var selectShapeIdList = new List<string>();
            foreach (var element in elements)
            {
                if (!selectShapeIdList.Contains(element.ID))
                {
                    selectShapeIdList.Add(element.ID);
                }
            }

            var uiService = Workshop.GetService<IUIService>();
            var mainWindow = uiService.GetWindow<IMainWindowWrapper>();
            // The area is captured before the selection change and re-activated afterwards when it
            // was the animation list, so the pad keeps the active area.
            var tempArea = mainWindow.ActiveArea;

            selService.Change(selectShapeIdList);

            if (tempArea == MainWindowArea.AnimationList)
            {
                verbService.Execute(ActiveAreaVerbId, MainWindowArea.AnimationList);
            }
        }

        /// <summary>
        /// With no shapes every descriptor is offered; otherwise one is kept only if IsSupport
        /// holds for every shape, and &amp;&amp; stops calling it after a failure. Example: D1
        /// supports text and pictures, D2 only text; text plus picture keeps D1 alone.
        /// </summary>
        private void UpdateAnimPadTypes(IEnumerable<ShapeElement> elements)
        {
            var supportTypes = new List<IAnimationDescriptor>();
            if (elements == null || elements.Count() == 0)
            {
                supportTypes.AddRange(descriptors.ToList());
            }
            else
            {
                bool isSupport = false;
                foreach (var des in descriptors)
                {
                    isSupport = true;
                    foreach (var elem in elements)
                    {
                        isSupport = isSupport && des.IsSupport(elem);
                    }
                    if (isSupport)
                    {
                        supportTypes.Add(des);
                    }
                }
            }
            animPad.SupportTypes = supportTypes;
        }

        /// <summary>
        /// Recomputes mode and command flags from playback, selections and active area; it reads
        /// SupportTypes, so callers run UpdateAnimPadTypes first.
        /// </summary>
        private void UpdateStatus()
        {
            var uiService = Workshop.GetService<IUIService>();

            var mainWindow = uiService.GetWindow<IMainWindowWrapper>();

            //update padlist
            var isPlaying = animPad.IsPlaying || animService.IsAnimating;
            animPad.IsModifyMode = false;
            // Modify mode needs a pad selection with the animation list active, and checks only
            // animService.IsAnimating, not the pad's own playback.
            if (!animService.IsAnimating && animPad.SelectCount > 0 && mainWindow.ActiveArea == MainWindowArea.AnimationList)
            {
                animPad.IsModifyMode = true;
            }
            // && binds tighter than ||, so operating needs no playback, at least one support type,
            // and either a pad selection with the list active or any canvas selection.
            animPad.CanOperate = (!isPlaying) && (animPad.SelectCount > 0 && mainWindow.ActiveArea == MainWindowArea.AnimationList || selService.SelectionCount > 0) && animPad.SupportTypes.Count() > 0;
            animPad.IsDeleteEnabled = (!isPlaying) && (animPad.SelectCount > 0);
            animPad.IsStartEnabled = (!isPlaying) && (animPad.SelectCount > 0);
            animPad.IsStopEnabled = animPad.IsPlaying;
            animPad.Update(animPad.IsPlaying, animService.IsAnimating);
        }

        /// <summary>
        /// Returns the pad's current animation as a template; when none is chosen it shows a
        /// three-second warning confirmation and returns null, so AnimPad_Added adds nothing.
        /// </summary>
        private Animation EnusreAnimation()
        {
            var animTemplate = animPad.CurrentAnimation;
            if (animTemplate == null)
            {
                var messageService = Workshop.Service.AppService.GetService<IGlobalMessageService>();
                messageService.Confirm(SR.Get("Info.InvalidAnimation"), MessageType.Warning, ConfirmType.Unspecified, TimeSpan.FromSeconds(3), ConfirmResult.Ok);
                return null;
            }
            return animPad.CurrentAnimation;
        }

    }
}
