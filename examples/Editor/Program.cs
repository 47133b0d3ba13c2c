/*
 * Runs a WPF window that hosts the animation add-in. It builds a Workshop from the assembly that
 * holds IAnimPad, opens two ShapeSlide documents, loads the pads and initializes every
 * IWorkshopComponent add-in. It then lays out a command bar, the slide view and the AnimationPad.
 * Slide clicks and key presses in the pad become selection changes and verb executions, each
 * preceded by reporting the active window area through the Workshop ActiveArea verb. Closing the
 * window closes the workshop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelraRio.Animations;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Framework.Slides;

namespace BelraRio.Editor
{
    /// <summary>The host's part: two slides, the animation pad and the commands that the add-in's verbs need.</summary>
    static class Program
    {
        static readonly VerbID ActiveArea = new VerbID("Workshop", "ActiveArea");

        [STAThread]
        static void Main()
        {
            var app = new Application();
            var workshop = new Workshop(typeof(IAnimPad).Assembly);
            var verbs = workshop.GetService<VerbService>();
            var selection = workshop.GetService<ISelectionService>();
            var documents = workshop.GetService<DocumentManager>();
            // Every message goes to a WPF MessageBox, and the handler answers Ok whatever button
            // is clicked.
            workshop.Service.AppService.GetService<GlobalMessageService>().Show = (text, type) =>
            {
                MessageBox.Show(text, type.ToString());
                return ConfirmResult.Ok;
            };

            var slide = new ShapeSlide("Slide1", new Slide { Width = 800, Height = 600 });
            // Transform is a six-value matrix with an identity scale, so its last two numbers are
            // the offset, placing Rectangle1 at 80,80.
            slide.Add(new Shape(new CommonShapeElement { ID = "Rectangle1", PresetClass = "Rectangle", Properties = { Birth = 1, Width = 200, Height = 120, Transform = "1,0,0,1,80,80" } }));
            slide.Add(new Shape(new CommonShapeElement { ID = "Line1", PresetClass = "Line", Properties = { Birth = 2, Width = 300, Height = 3, Transform = "1,0,0,1,380,140" } }));
            slide.Add(new Shape(new TextShapeElement { ID = "Text1", Properties = { Birth = 3, Width = 260, Height = 60, Transform = "1,0,0,1,100,320" } }));
            slide.Add(new Shape(new Picture { ID = "Picture1", Properties = { Birth = 4, Width = 180, Height = 180, Transform = "1,0,0,1,480,300" } }));
            documents.Open(slide);
            var slide2 = new ShapeSlide("Slide2", new Slide { Width = 800, Height = 600 });
            slide2.Add(new Shape(new TextShapeElement { ID = "Text2", Properties = { Birth = 1, Width = 300, Height = 60, Transform = "1,0,0,1,80,60" } }));
            slide2.Add(new Shape(new CommonShapeElement { ID = "Ellipse2", PresetClass = "Ellipse", Properties = { Birth = 2, Width = 220, Height = 160, Transform = "1,0,0,1,300,260" } }));
            documents.Open(slide2);

            // the pad first: the components ask for it when they start
            var pads = workshop.GetService<PadService>();
            pads.LoadPads();
            // Slide1 is opened first but is activated only after every component has been
            // initialized.
            foreach (IWorkshopComponent component in Env.GetAddIns<IWorkshopComponent>())
                component.Initialize(workshop);
            documents.Activate(slide);

            foreach (ShapeSlide each in new[] { slide, slide2 })
            {
                // Each handler captures its own slide.
                ShapeSlide clicked = each;
                clicked.GetUIElement<Panel>("Render").MouseLeftButtonDown += (sender, e) =>
                {
                    // The layers' shapes are flattened in order, and the last one under the mouse
                    // wins where shapes overlap. A click on empty space gives null and so an empty
                    // selection.
                    IShape shape = clicked.Layers.SelectMany(l => l.Shapes).LastOrDefault(s => s.Presenter.Content.IsMouseOver);
                    var ids = shape == null ? new string[0] : new[] { shape.Element.ID };
                    // Ctrl+click adds the shape to the current selection, and Union drops
                    // duplicates. A plain click replaces the selection, and a click on empty space
                    // clears it even with Ctrl held.
                    if (shape != null && Keyboard.Modifiers == ModifierKeys.Control)
                        ids = selection.Selections.Union(ids).ToArray();
                    // The slide area is reported as active before the selection changes.
                    verbs.Execute(ActiveArea, MainWindowArea.None);
                    selection.Change(ids);
                };
            }
            // Starts on Slide1, and Next slide swaps this content.
            var slideView = new ScrollViewer { Content = slide.Content, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };

            var commands = new WrapPanel();
            // Adds to the command bar, in call order, a button that runs the given action.
            System.Action<string, System.Action> command = (text, run) =>
            {
                var button = new Button { Content = text, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
                button.Click += (sender, e) => run();
                commands.Children.Add(button);
            };
            command("Start", () => verbs.Execute(new VerbID("Animation", "Start"), null));
            command("Stop", () => verbs.Execute(new VerbID("Animation", "Stop"), null));
            command("Start / Stop", () => verbs.Execute(new VerbID("Workshop", "SwitchAnimation"), null));
            command("Undo", verbs.Undo);
            command("Redo", verbs.Redo);
            command("Delete shape", () =>
            {
                // The selection is copied first so deleting doesn't alter the sequence being
                // iterated.
                foreach (string id in selection.Selections.ToArray())
                    ((ShapeSlide)documents.ActiveSlide).Delete(id);
                selection.Change(new string[0]);
            });
            command("Next slide", () =>
            {
                // Toggles between the two slides: from slide it goes to slide2, and from anything
                // else back to slide.
                ShapeSlide next = documents.ActiveSlide == slide ? slide2 : slide;
                // the selected shapes stay on the slide that is left
                selection.Change(new string[0]);
                documents.Activate(next);
                slideView.Content = next.Content;
            });

            // Single throws unless exactly one pad has the ID AnimationPad; the cast gives access
            // to its Content.
            var pad = (Pad)pads.Pads.Single(p => p.ID == "AnimationPad");
            var layout = new DockPanel();
            DockPanel.SetDock(commands, Dock.Top);
            layout.Children.Add(commands);
            var padView = new ScrollViewer { Width = 320, Content = pad.Content };
            DockPanel.SetDock(padView, Dock.Right);
            layout.Children.Add(padView);
            layout.Children.Add(slideView);

            var window = new Window { Title = "Animations", Width = 1200, Height = 760, Content = layout };
            window.PreviewKeyDown += (sender, e) =>
            {
                // Delete maps to SmartDelete and Ctrl+A, with Ctrl alone as modifier, maps to
                // SmartSelectAll. Any other key gives null and is left alone.
                string verb = e.Key == Key.Delete ? "SmartDelete" : e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control ? "SmartSelectAll" : null;
                // Only when focus is inside the pad; elsewhere these keys pass through.
                if (verb != null && pad.Content.IsKeyboardFocusWithin)
                {
                    // the keyboard is in the pad
                    verbs.Execute(ActiveArea, MainWindowArea.PadZone);
                    verbs.Execute(new VerbID("Animation", verb), null);
                    // Handling the tunnelling preview stops the focused pad control from also
                    // acting on the key.
                    e.Handled = true;
                }
            };
            // The workshop closes only after the window has closed.
            window.Closed += (sender, e) => workshop.Close();
            app.Run(window);
        }
    }
}
