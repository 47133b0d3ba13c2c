/*
 * Listens for the animation pad's Inputed event and shows a matching input control over the active
 * slide's "AddIn" layer, chosen from the IInputControlCreator add-ins by the event's type. While a
 * control is shown, every Updating event of the main window is cancelled. When the control raises
 * Completed, its result goes back into the event arguments, the control is removed and the hold on
 * the window ends. One control is shown at a time, and Initialize must run once before any input
 * arrives.
 */
namespace BelraRio.Animations
{
    using System;
    using System.Linq;
    using System.Windows.Controls;

    using BelraRio.Framework;

    /// <summary>
    /// 该插件用于监视AnimationPad发出的Inputed事件，根据参数来生成相应的动画参数输入界面
    /// </summary>
    [AddIn("")]
    class PadInputeSnychronizer : IWorkshopComponent, IDisposable
    {
        private IAnimPad animPad;
        private IInputControlCreator[] creators;
        private PropertyInputedArgs lastArgs;
        private IInputPropertyControl lastInputControl;
        private bool disposed;

        public bool IsInitialized { get; private set; }

        public IWorkshop Workshop { get; private set; }

        public void Initialize(IWorkshop workshop)
        {
            // A second call throws.
            Helper.ThrowIf(IsInitialized, "TODO");
            IsInitialized = true;
            Workshop = workshop;
            IPadService padService = Workshop.GetService<IPadService>();
            animPad = (IAnimPad)padService.Pads.Single(p => string.Compare(p.ID, "AnimationPad") == 0);
            animPad.Inputed += new EventHandler<PropertyInputedArgs>(AnimPad_Inputed);
            // The creators are fetched once, and their order decides which one answers a type.
            creators = Env.GetAddIns<IInputControlCreator>();
        }

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Removing a new delegate for the same method unsubscribes the one added in
                    // Initialize, because delegates compare equal by target and method.
                    animPad.Inputed -= new EventHandler<PropertyInputedArgs>(AnimPad_Inputed);
                    animPad = null;
                    creators = null;
                    lastArgs = null;
                    lastInputControl = null;
                }

                disposed = true;
            }
        }

        void AnimPad_Inputed(object sender, PropertyInputedArgs e)
        {
            IUIService uiService = Workshop.GetService<IUIService>();
            IMainWindowWrapper mainWindow = uiService.GetWindow<IMainWindowWrapper>();
            if (mainWindow != null)
            {
                // the last input's control is taken away below, and its hold on the window with it
                mainWindow.Updating -= new EventHandler<CancelUIUpadateArgs>(mainWindow_Updating);
            }

            IDocumentManager documentMgr = Workshop.GetService<IDocumentManager>();

            // The previous control is removed before a new one is chosen, so an input type that no
            // creator supports still clears it.
            ResetControl();

            IInputPropertyControl control = null;
            // The first creator whose IsSupport accepts the type wins. If none does, no control is
            // shown and the window is not held.
            foreach (IInputControlCreator creator in creators)
            {
                if (creator.IsSupport(e.Type))
                {
                    control = creator.Create();
                    break;
                }
            }
            if (control != null)
            {
                if (mainWindow != null)
                {
                    // The handler was removed just above, so re-adding it here leaves one
                    // subscription however many inputs arrive.
                    mainWindow.Updating += new EventHandler<CancelUIUpadateArgs>(mainWindow_Updating);
                }
                lastInputControl = control;
                // The arguments are kept so the Completed handler can write the result into the
                // same object the pad raised.
                lastArgs = e;
                control.Completed += new EventHandler(InputControl_Completed);
                Panel animLayer = documentMgr.ActiveSlide.GetUIElement<Panel>("AddIn");
                IWorkspace workspace = Workshop.GetService<IWorkspace>();
                animLayer.Children.Add(control.Control);
                // The control takes the workspace scale ratio and the layer's full size, so it
                // covers the slide area at the current zoom.
                control.ScaleRatio = workspace.ScaleRatio;
                control.Control.Width = animLayer.ActualWidth;
                control.Control.Height = animLayer.ActualHeight;
            }
        }

        void InputControl_Completed(object sender, EventArgs e)
        {
            // The sender has to be the input control, or the cast yields null and the next line
            // throws.
            IInputPropertyControl control = sender as IInputPropertyControl;
            // The result is written before the control is removed and the window is released.
            lastArgs.Result = control.Result;
            ResetControl();
            IUIService uiService = Workshop.GetService<IUIService>();
            IMainWindowWrapper mainWindow = uiService.GetWindow<IMainWindowWrapper>();
            if (mainWindow != null)
            {
                mainWindow.Updating -= new EventHandler<CancelUIUpadateArgs>(mainWindow_Updating);
            }
        }

        private void ResetControl()
        {
            IDocumentManager documentMgr = Workshop.GetService<IDocumentManager>();
            // The layer is looked up again on each call, so an active slide has to exist whenever
            // this runs.
            Panel animLayer = documentMgr.ActiveSlide.GetUIElement<Panel>("AddIn");
            /*在输入完之后，清除该控件*/
            if (lastInputControl != null)
            {
                animLayer.Children.Remove(lastInputControl.Control);
                lastInputControl = null;
            }
        }

        private void mainWindow_Updating(object sender, CancelUIUpadateArgs e)
        {
            // Cancelling each update holds the main window while an input control is shown.
            e.Cancel = true;
        }
    }
}
