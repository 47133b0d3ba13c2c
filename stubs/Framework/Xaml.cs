// Stand-in for the host editor's views of its documents: plain WPF elements, not its renderer.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelraRio.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelraRio.Documents.Xaml
{
    public static class ShapeView
    {
        /// <summary>A line for a line, else a box that names the kind of element.</summary>
        public static FrameworkElement Create(ShapeElement element)
        {
            var common = element as CommonShapeElement;
            if (common != null && string.Compare(common.PresetClass, "Line", true) == 0)
                return new Line { X2 = element.Properties.Width, Stroke = Brushes.Black, StrokeThickness = 3 };

            return new Border
            {
                Background = Brushes.LightSteelBlue,
                BorderBrush = Brushes.SteelBlue,
                BorderThickness = new Thickness(1),
                Child = new TextBlock { Text = element.GetType().Name, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center }
            };
        }

        public static FrameworkElement CreateGroup(IEnumerable<FrameworkElement> children)
        {
            var canvas = new Canvas();
            foreach (FrameworkElement child in children)
                canvas.Children.Add(child);
            return canvas;
        }
    }

    /// <summary>The slide's view: the shapes on "Render", and the "AddIn" layer over them.</summary>
    public class SlideView : Grid
    {
        public SlideView(double width, double height, ObservableCollection<IShape> shapes)
        {
            Render = new Canvas { Width = width, Height = height, Background = Brushes.White, ClipToBounds = true };
            AddIn = new Canvas { Width = width, Height = height };
            foreach (IShape shape in shapes)
                Render.Children.Add(shape.Presenter.Content);
            shapes.CollectionChanged += (sender, e) =>
            {
                foreach (IShape shape in e.OldItems ?? new IShape[0])
                    Render.Children.Remove(shape.Presenter.Content);
                foreach (IShape shape in e.NewItems ?? new IShape[0])
                    Render.Children.Add(shape.Presenter.Content);
            };
            Children.Add(Render);
            Children.Add(AddIn);
        }

        public Canvas Render { get; private set; }

        public Canvas AddIn { get; private set; }
    }
}
