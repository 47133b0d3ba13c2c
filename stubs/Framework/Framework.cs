// Stand-in for the host editor's framework: the types that its add-ins use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using BelraRio.Documents;

namespace BelraRio.Framework
{
    /// <summary>The application: its add-in assemblies and its global services.</summary>
    public static class Env
    {
        private static readonly List<Assembly> addInAssemblies = new List<Assembly>();
        private static readonly List<object> services = new List<object>();

        public static void Load(Assembly assembly)
        {
            if (!addInAssemblies.Contains(assembly))
                addInAssemblies.Add(assembly);
        }

        public static void AddService(object service)
        {
            services.Add(service);
        }

        public static T GetService<T>()
        {
            return services.OfType<T>().FirstOrDefault();
        }

        /// <summary>A new instance of every add-in class that is a T.</summary>
        public static T[] GetAddIns<T>()
        {
            return AddInTypes()
                .Where(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t))
                .Select(t => (T)Activator.CreateInstance(t, true))
                .ToArray();
        }

        internal static IEnumerable<Type> AddInTypes()
        {
            foreach (Assembly assembly in addInAssemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // a type whose base cannot be loaded here is left out
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types.Where(t => t.IsDefined(typeof(AddInAttribute), false)))
                    yield return type;
            }
        }
    }

    /// <summary>The UI elements that add-ins register, with their owners.</summary>
    public class ElementRegistry
    {
        private readonly Dictionary<object, object> owners = new Dictionary<object, object>();

        public IEnumerable<UIElement> RegisteredElements
        {
            get { return owners.Keys.Cast<UIElement>(); }
        }

        public void Register(UIElement element, object owner)
        {
            owners[element] = owner;
        }

        public void UnRegister(UIElement element, object owner)
        {
            object registered;
            if (owners.TryGetValue(element, out registered) && registered == owner)
                owners.Remove(element);
        }
    }

    #region Services and the workshop

    public interface IServiceProvider
    {
        T GetService<T>();
    }

    public interface IWorkshop : IServiceProvider
    {
        IWorkshopService Service { get; }

        event EventHandler Closed;

        event EventHandler Changed;
    }

    public interface IWorkshopService
    {
        /// <summary>The application's services.</summary>
        IServiceProvider AppService { get; }
    }

    public interface ISpareService
    {
        IWorkshop Workshop { get; }
    }

    public abstract class SpareService : ISpareService
    {
        public abstract string ID { get; }

        public IWorkshop Workshop { get; private set; }

        public void Initialize(IWorkshop workshop)
        {
            Workshop = workshop;
            OnInitialize();
        }

        protected virtual void OnInitialize() { }
    }

    public interface IWorkshopComponent
    {
        IWorkshop Workshop { get; }

        void Initialize(IWorkshop workshop);
    }

    public abstract class WorkshopComponent : IWorkshopComponent, IDisposable
    {
        public IWorkshop Workshop { get; private set; }

        public void Initialize(IWorkshop workshop)
        {
            Workshop = workshop;
            OnInitialize();
        }

        public void Dispose()
        {
            OnDispose();
        }

        protected abstract void OnInitialize();

        protected abstract void OnDispose();
    }

    #endregion

    #region Verbs

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class VerbAttribute : Attribute
    {
        public VerbAttribute(string category, string name)
        {
            ID = new VerbID(category, name);
        }

        public VerbID ID { get; private set; }
    }

    public sealed record VerbID(string Category, string Name);

    public interface IVerb
    {
        VerbID ID { get; }

        bool Enabled { get; }

        bool IsRuning(object arg);

        IAction Execute(object arg);
    }

    public class VerbExecutedEventArgs : EventArgs
    {
    }

    public interface IVerbService : ISpareService
    {
        void Execute(VerbID id, object arg);
    }

    public abstract class WorkshopVerb : IVerb
    {
        protected WorkshopVerb(VerbID id)
        {
            ID = id;
        }

        public VerbID ID { get; private set; }

        public IVerbService Service { get; internal set; }

        public virtual bool Enabled
        {
            get { return true; }
        }

        public virtual bool IsRuning(object arg)
        {
            return false;
        }

        public IAction Execute(object arg)
        {
            return ExecuteCore(arg);
        }

        protected abstract IAction ExecuteCore(object arg);

        protected T GetSpareService<T>()
        {
            return Service.Workshop.GetService<T>();
        }
    }

    #endregion

    #region Pads and windows

    public interface IPad
    {
        string ID { get; }

        event EventHandler Actived;
    }

    public abstract class Pad : IPad, IDisposable
    {
        public string ID { get; protected set; }

        public string Text { get; protected set; }

        public string Icon { get; protected set; }

        public abstract FrameworkElement Content { get; }

        public IPadService Service { get; private set; }

        public event EventHandler Actived;

        internal void Initialize(IPadService service)
        {
            Service = service;
            OnInitalize();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void OnInitalize() { }

        protected virtual void Dispose(bool disposing) { }

        protected void OnActive(object sender, EventArgs e)
        {
            if (Actived != null)
                Actived(sender, e);
        }
    }

    public interface IPadService : ISpareService
    {
        IEnumerable<IPad> Pads { get; }
    }

    public interface IUIService
    {
        T GetWindow<T>();
    }

    public enum MainWindowArea
    {
        None,
        PadZone,
        AnimationList,
        RightPad
    }

    public interface IMainWindowWrapper
    {
        MainWindowArea ActiveArea { get; }

        event EventHandler<UIUpadateArgs> Updated;

        event EventHandler<CancelUIUpadateArgs> Updating;
    }

    public class UIUpadateArgs : EventArgs
    {
        public UIUpadateArgs(string changedPropertyName)
        {
            ChangedPropertyName = changedPropertyName;
        }

        public string ChangedPropertyName { get; private set; }
    }

    public class CancelUIUpadateArgs : UIUpadateArgs
    {
        public CancelUIUpadateArgs(string changedPropertyName) : base(changedPropertyName) { }

        public bool Cancel { get; set; }
    }

    public enum MessageType
    {
        Warning
    }

    public enum ConfirmType
    {
        Unspecified
    }

    public enum ConfirmResult
    {
        Ok
    }

    public interface IGlobalMessageService
    {
        ConfirmResult Confirm(string message, MessageType type, ConfirmType confirmType, TimeSpan timeout, ConfirmResult defaultResult);
    }

    public interface IDrawToolService
    {
        /// <summary>The drawing tool in use; null while none is chosen.</summary>
        object ActiveTool { get; }
    }

    public interface IWorkspace
    {
        double ScaleRatio { get; }
    }

    #endregion

    #region Documents, slides, shapes and the selection

    public interface IDocumentManager
    {
        IShapeSlide ActiveSlide { get; }

        event EventHandler ActiveChanging;

        event EventHandler ActiveChanged;
    }

    public interface IShapeSlide
    {
        string ID { get; }

        /// <summary>The slide's view.</summary>
        FrameworkElement Content { get; }

        Slide Slide { get; }

        IEnumerable<ILayer> Layers { get; }

        ISlideContext Context { get; }

        event EventHandler<ShapeChangedEventArgs> ShapeChanged;

        /// <summary>A shape of the slide's layers.</summary>
        IShape GetShape(string id);

        /// <summary>A shape of the slide's layers, or inside their groups too.</summary>
        IShape GetShape(string id, bool deep);

        /// <summary>A part of the view: "Render", the shapes; "AddIn", the layer over them.</summary>
        T GetUIElement<T>(string name) where T : class;
    }

    public interface ILayer
    {
        IEnumerable<IShape> Shapes { get; }
    }

    public interface ISlideContext
    {
        IEnumerable<IShapeDesigner> Designers { get; }
    }

    public interface IShapeDesigner
    {
        void Update();
    }

    public enum ShapeChangedTypes
    {
        Deleted
    }

    public class ShapeChangedEventArgs : EventArgs
    {
        public ShapeChangedEventArgs(ShapeChangedTypes type, string shapeID)
        {
            Type = type;
            ShapeID = shapeID;
        }

        public ShapeChangedTypes Type { get; private set; }

        public string ShapeID { get; private set; }
    }

    public interface IShape
    {
        ShapeElement Element { get; }

        IShapePresenter Presenter { get; }

        /// <summary>Takes the data of the element given.</summary>
        void CopyData(ShapeElement element);

        /// <summary>Puts the element's transform, size and opacity back on the view.</summary>
        void Update(bool force);
    }

    public interface IShapePresenter
    {
        /// <summary>The shape's center, in the slide's coordinates.</summary>
        Point Center { get; }

        Size Size { get; }

        FrameworkElement Content { get; }
    }

    public interface IGroupShape : IShape
    {
        IEnumerable<IShape> Shapes { get; }
    }

    public interface ISelectionService
    {
        event EventHandler Changed;

        int SelectionCount { get; }

        /// <summary>The IDs of the selected shapes.</summary>
        IEnumerable<string> Selections { get; }

        void Change(IEnumerable<string> shapeIds);
    }

    #endregion

    public enum ResourceType
    {
        Audio
    }

    public static class ResourceHelper
    {
        /// <summary>The address of a resource file of the application: sounds are Sounds/NAME.wav beside it.</summary>
        public static string GetResource(ResourceType type, string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "Sounds", name + ".wav");
        }
    }
}
