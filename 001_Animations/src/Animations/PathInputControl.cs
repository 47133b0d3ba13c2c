/*
 * Records a freehand path drawn with the left mouse button and turns it into a text result. A drag
 * begins only after the pointer moves 15 units from the press point along either axis; then the
 * mouse is captured, the ink is restarted with one stroke, and each move while the button is held
 * adds a stylus point and appends a scaled coordinate to the points text. Releasing ends capture,
 * stores that text in Result and raises Completed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;

namespace BelraRio.Animations
{
    /// <summary>
    /// PathInputControl.xaml 的交互逻辑
    /// </summary>
    public partial class PathInputControl : UserControl, IInputPropertyControl
    {

        #region Variables

        /// <summary>
        /// The single stroke shown in the ink presenter; it is replaced at the start of each drag.
        /// </summary>
        private Stroke stroke = null;
        private StylusPointCollection spc = null;

        /// <summary>
        /// Accumulated text: a drag's first point is prefixed with "||" and each later point with
        /// "|", all in coordinates divided by ScaleRatio.
        /// </summary>
        private string points = string.Empty;
        /// <summary>
        /// The press position at first, then the latest move position once drawing, measured
        /// against for the 15-unit start threshold.
        /// </summary>
        private Point lastPoint;
        /// <summary>
        /// True from crossing the threshold until the button is released; it stops the drag
        /// restarting mid-stroke.
        /// </summary>
        private bool isReDraw = false;

        #endregion



        #region Life cycle

        public PathInputControl()
        {
            this.InitializeComponent();
            InputGrid.MouseLeftButtonDown += new MouseButtonEventHandler(InputGrid_MouseLeftButtonDown);
            InputGrid.MouseMove += new MouseEventHandler(InputGrid_MouseMove);
            InputGrid.MouseLeftButtonUp += new MouseButtonEventHandler(InputGrid_MouseLeftButtonUp);
            points = string.Empty;
        }

        /// <summary>
        /// 输入结果
        /// </summary>
        public string Result { get; private set; }

        /// <summary>
        /// 属性输入控件
        /// </summary>
        public FrameworkElement Control
        {
            get { return this; }
        }

        /// <summary>
        /// 输入完成提示
        /// </summary>
        public event EventHandler Completed;

        /// <summary>
        /// 缩放倍率
        /// </summary>
        public double ScaleRatio { get; set; }

        #endregion



        #region EventHandlers

        private void InputGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lastPoint = e.GetPosition(InputGrid);
        }

        private void InputGrid_MouseMove(object sender, MouseEventArgs e)
        {
            var mp = e.GetPosition(InputGrid);
            var rect = new Rect(this.lastPoint, mp);

            if (e.LeftButton == MouseButtonState.Pressed && !isReDraw)
            {
                // Either side of the rectangle from the last point reaching 15 starts a drag; e.g.
                // a press at (10,10) then a move to (20,30) gives height 20, so drawing begins.
                if (rect.Width >= 15 || rect.Height >= 15)
                {
                    InputGrid.CaptureMouse();

                    // Each new drag discards the earlier points, so each Result covers one drag.
                    points = string.Empty;

                    spc = new StylusPointCollection();
                    spc.Add(new StylusPoint(mp.X, mp.Y));

                    stroke = new PathStroke(spc);
                    InkPresenter.Strokes.Clear();
                    InkPresenter.Strokes.Add(stroke);

                    BuildPoints(mp, true);

                    isReDraw = true;
                }
            }

            // This also runs in the call that started the drag, so the first position is recorded
            // twice, once above and once here.
            if (isReDraw && InputGrid.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                spc.Add(new StylusPoint(mp.X, mp.Y));
                BuildPoints(mp, false);
            }

            if (isReDraw)
            {
                lastPoint = mp;
            }
        }

        private void InputGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a release that ends a captured drag produces a result; a click or a short move
            // leaves Result unchanged and raises no Completed.
            if (InputGrid.IsMouseCaptured)
            {
                InputGrid.ReleaseMouseCapture();
                isReDraw = false;

                Result = points;

                OnCompleted(this, EventArgs.Empty);
            }
        }

        private void OnCompleted(object sender, EventArgs e)
        {
            if (Completed != null)
            {
                Completed(sender, e);
            }
        }

        /// <summary>
        /// Divides by ScaleRatio to get unscaled coordinates, e.g. (100,50) at ratio 2 becomes
        /// (50,25), then appends Point.ToString, whose separator follows the current culture.
        /// </summary>
        private void BuildPoints(Point p, bool isNewStart)
        {
            p.X = p.X/ScaleRatio;
            p.Y =p. Y/ScaleRatio;

            if (isNewStart)
            {
                points += "||" + p.ToString();
            }
            else
            {
                points += "|" + p.ToString();
            }
        }

        private void RemoveLastPoint()
        {
            int index = points.LastIndexOf('|');
            points = points.Remove(index);
        }

        #endregion

    }
}
