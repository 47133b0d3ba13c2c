// Stand-in for the host editor's slides and shapes: documents with a view made when it is asked for.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio.Documents.Xaml;

namespace BelraRio.Framework.Slides
{
    public class ShapeSlide : IShapeSlide
    {
        private readonly Layer layer = new Layer();
        private readonly SlideContext context = new SlideContext();
        private SlideView view;

        public ShapeSlide(string id, Slide slide)
        {
            ID = id;
            Slide = slide;
        }

        public string ID { get; private set; }

        public Slide Slide { get; private set; }

        public FrameworkElement Content
        {
            get { return View; }
        }

        public IEnumerable<ILayer> Layers
        {
            get { return new ILayer[] { layer }; }
        }

        public ISlideContext Context
        {
            get { return context; }
        }

        public event EventHandler<ShapeChangedEventArgs> ShapeChanged;

        private SlideView View
        {
            get
            {
                if (view == null)
                    view = new SlideView(Slide.Width, Slide.Height, layer.Shapes);
                return view;
            }
        }

        public void Add(IShape shape)
        {
            layer.Shapes.Add(shape);
        }

        public void Delete(string id)
        {
            layer.Shapes.Remove(GetShape(id));
            if (ShapeChanged != null)
                ShapeChanged(this, new ShapeChangedEventArgs(ShapeChangedTypes.Deleted, id));
        }

        public IShape GetShape(string id)
        {
            return GetShape(id, false);
        }

        public IShape GetShape(string id, bool deep)
        {
            return Find(layer.Shapes, id, deep);
        }

        public T GetUIElement<T>(string name) where T : class
        {
            return (name == "Render" ? View.Render : name == "AddIn" ? View.AddIn : null) as T;
        }

        private static IShape Find(IEnumerable<IShape> shapes, string id, bool deep)
        {
            foreach (IShape shape in shapes)
            {
                if (shape.Element.ID == id)
                    return shape;
                IShape inner = deep && shape is IGroupShape ? Find(((IGroupShape)shape).Shapes, id, true) : null;
                if (inner != null)
                    return inner;
            }
            return null;
        }
    }

    public class Layer : ILayer
    {
        private readonly ObservableCollection<IShape> shapes = new ObservableCollection<IShape>();

        /// <summary>The slide's view follows this collection.</summary>
        public ObservableCollection<IShape> Shapes
        {
            get { return shapes; }
        }

        IEnumerable<IShape> ILayer.Shapes
        {
            get { return shapes; }
        }
    }

    public class SlideContext : ISlideContext
    {
        private readonly List<IShapeDesigner> designers = new List<IShapeDesigner>();

        /// <summary>The selection frames and handles that draw over the shapes.</summary>
        public IList<IShapeDesigner> Designers
        {
            get { return designers; }
        }

        IEnumerable<IShapeDesigner> ISlideContext.Designers
        {
            get { return designers; }
        }
    }

    public class Shape : IShape, IShapePresenter
    {
        private FrameworkElement content;

        public Shape(ShapeElement element)
        {
            Element = element;
        }

        public ShapeElement Element { get; private set; }

        public IShapePresenter Presenter
        {
            get { return this; }
        }

        public Point Center
        {
            get { return Matrix.Parse(Element.Properties.Transform).Transform(new Point(Element.Properties.Width / 2, Element.Properties.Height / 2)); }
        }

        public Size Size
        {
            get { return Element.Properties.Size; }
        }

        public FrameworkElement Content
        {
            get
            {
                if (content == null)
                {
                    content = CreateContent();
                    Update(true);
                }
                return content;
            }
        }

        public void CopyData(ShapeElement element)
        {
            Element = element.Clone();
        }

        public void Update(bool force)
        {
            if (content != null)
            {
                content.RenderTransform = new MatrixTransform(Matrix.Parse(Element.Properties.Transform));
                content.Width = Element.Properties.Width;
                content.Height = Element.Properties.Height;
                content.Opacity = Element.Properties.Opacity;
            }
        }

        protected virtual FrameworkElement CreateContent()
        {
            return ShapeView.Create(Element);
        }
    }

    public class GroupShape : Shape, IGroupShape
    {
        private readonly List<IShape> shapes;

        public GroupShape(GroupShapeElement element, IEnumerable<IShape> shapes)
            : base(element)
        {
            this.shapes = shapes.ToList();
        }

        public IEnumerable<IShape> Shapes
        {
            get { return shapes; }
        }

        protected override FrameworkElement CreateContent()
        {
            return ShapeView.CreateGroup(shapes.Select(s => s.Presenter.Content));
        }
    }
}
