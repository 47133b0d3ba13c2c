// Stand-in for the host editor: the running workshop and its services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BelraRio.Framework
{
    /// <summary>One open presentation: finds its services by interface.</summary>
    public class Workshop : IWorkshop, IWorkshopService
    {
        private readonly List<object> services = new List<object>();
        private readonly ServiceList appServices = new ServiceList();

        /// <summary>Loads the add-in assemblies, then creates the host's services and the add-ins' spare services.</summary>
        public Workshop(params Assembly[] addIns)
        {
            foreach (Assembly assembly in addIns)
                Env.Load(assembly);
            if (Env.GetService<ElementRegistry>() == null)
                Env.AddService(new ElementRegistry());

            appServices.Add(new DrawToolService());
            appServices.Add(new GlobalMessageService());

            var hostServices = new object[] { new VerbService(), new PadService(), new UIService(), new DocumentManager(this), new SelectionService(), new Workspace() };
            services.AddRange(hostServices);
            foreach (SpareService service in Env.GetAddIns<SpareService>())
                services.Add(service);
            foreach (SpareService service in services.OfType<SpareService>())
                service.Initialize(this);
        }

        public IWorkshopService Service
        {
            get { return this; }
        }

        public IServiceProvider AppService
        {
            get { return appServices; }
        }

        public event EventHandler Closed;

        public event EventHandler Changed;

        public T GetService<T>()
        {
            return services.OfType<T>().FirstOrDefault();
        }

        public void Close()
        {
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private class ServiceList : List<object>, IServiceProvider
        {
            public T GetService<T>()
            {
                return this.OfType<T>().FirstOrDefault();
            }
        }
    }

    /// <summary>Runs verbs and keeps what they did for Undo and Redo.</summary>
    public class VerbService : SpareService, IVerbService
    {
        private static readonly VerbID ActiveAreaVerbId = new VerbID("Workshop", "ActiveArea");
        private readonly Stack<IAction> undoActions = new Stack<IAction>();
        private readonly Stack<IAction> redoActions = new Stack<IAction>();

        public override string ID
        {
            get { return "VerbService"; }
        }

        public bool CanUndo
        {
            get { return undoActions.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoActions.Count > 0; }
        }

        /// <summary>Runs the verb if it is enabled; the action that it returns is done and kept.</summary>
        public void Execute(VerbID id, object arg)
        {
            if (id == ActiveAreaVerbId)
            {
                Workshop.GetService<UIService>().MainWindow.ChangeActiveArea((MainWindowArea)arg);
                return;
            }

            WorkshopVerb verb = Create(id);
            if (verb == null || !verb.Enabled)
                return;

            IAction action = verb.Execute(arg);
            if (action != null)
            {
                action.Redo();
                if (!action.IsAutomatically)
                {
                    undoActions.Push(action);
                    redoActions.Clear();
                }
            }
        }

        public void Undo()
        {
            if (CanUndo)
            {
                IAction action = undoActions.Pop();
                action.Undo();
                redoActions.Push(action);
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                IAction action = redoActions.Pop();
                action.Redo();
                undoActions.Push(action);
            }
        }

        private WorkshopVerb Create(VerbID id)
        {
            Type type = Env.AddInTypes().FirstOrDefault(t =>
                t.GetCustomAttribute<VerbAttribute>() != null && t.GetCustomAttribute<VerbAttribute>().ID == id);
            if (type == null)
                return null;

            var verb = (WorkshopVerb)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { id }, null);
            verb.Service = this;
            return verb;
        }
    }

    public class PadService : SpareService, IPadService
    {
        private readonly List<IPad> pads = new List<IPad>();

        public override string ID
        {
            get { return "PadService"; }
        }

        public IEnumerable<IPad> Pads
        {
            get { return pads; }
        }

        /// <summary>Creates the add-ins' pads.</summary>
        public void LoadPads()
        {
            foreach (Pad pad in Env.GetAddIns<Pad>())
                Add(pad);
        }

        public void Add(IPad pad)
        {
            pads.Add(pad);
            if (pad is Pad)
                ((Pad)pad).Initialize(this);
        }
    }

    public class UIService : SpareService, IUIService
    {
        public UIService()
        {
            MainWindow = new MainWindowWrapper();
        }

        public override string ID
        {
            get { return "UIService"; }
        }

        public MainWindowWrapper MainWindow { get; private set; }

        public T GetWindow<T>()
        {
            return MainWindow is T ? (T)(object)MainWindow : default(T);
        }
    }

    public class MainWindowWrapper : IMainWindowWrapper
    {
        public MainWindowArea ActiveArea { get; private set; }

        public event EventHandler<UIUpadateArgs> Updated;

        public event EventHandler<CancelUIUpadateArgs> Updating;

        /// <summary>Changes the active area unless a handler of Updating cancels it.</summary>
        public void ChangeActiveArea(MainWindowArea area)
        {
            var args = new CancelUIUpadateArgs("ActiveArea");
            if (Updating != null)
                Updating(this, args);
            if (args.Cancel)
                return;

            ActiveArea = area;
            if (Updated != null)
                Updated(this, new UIUpadateArgs("ActiveArea"));
        }
    }

    public class DocumentManager : SpareService, IDocumentManager
    {
        private readonly Workshop workshop;

        public DocumentManager(Workshop workshop)
        {
            this.workshop = workshop;
        }

        public override string ID
        {
            get { return "DocumentManager"; }
        }

        public IShapeSlide ActiveSlide { get; private set; }

        public event EventHandler ActiveChanging;

        public event EventHandler ActiveChanged;

        /// <summary>A slide was added to the presentation.</summary>
        public void Open(IShapeSlide slide)
        {
            workshop.OnChanged();
        }

        public void Activate(IShapeSlide slide)
        {
            if (ActiveChanging != null)
                ActiveChanging(this, EventArgs.Empty);
            ActiveSlide = slide;
            if (ActiveChanged != null)
                ActiveChanged(this, EventArgs.Empty);
        }
    }

    public class SelectionService : SpareService, ISelectionService
    {
        private List<string> selections = new List<string>();

        public override string ID
        {
            get { return "SelectionService"; }
        }

        public event EventHandler Changed;

        public int SelectionCount
        {
            get { return selections.Count; }
        }

        public IEnumerable<string> Selections
        {
            get { return selections; }
        }

        public void Change(IEnumerable<string> shapeIds)
        {
            selections = shapeIds.ToList();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class Workspace : SpareService, IWorkspace
    {
        public Workspace()
        {
            ScaleRatio = 1;
        }

        public override string ID
        {
            get { return "Workspace"; }
        }

        /// <summary>How much the slide is zoomed on screen.</summary>
        public double ScaleRatio { get; set; }
    }

    public class DrawToolService : IDrawToolService
    {
        public object ActiveTool { get; set; }
    }

    /// <summary>Shows messages through the window that the application gives it.</summary>
    public class GlobalMessageService : IGlobalMessageService
    {
        /// <summary>Shows a message and returns the answer.</summary>
        public Func<string, MessageType, ConfirmResult> Show { get; set; }

        public ConfirmResult Confirm(string message, MessageType type, ConfirmType confirmType, TimeSpan timeout, ConfirmResult defaultResult)
        {
            return Show == null ? defaultResult : Show(message, type);
        }
    }
}
