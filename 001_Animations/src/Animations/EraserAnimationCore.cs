/*
 * Wipes one shape in or out by sweeping a two-stop linear gradient that serves as the content's
 * opacity mask. PrepareAnimation reads an "x,y" start point from the "dir" parameter, derives the
 * opposite edge as EndPoint, and animates EndPoint back onto the start. InnerInitializeAttribute,
 * completion and Dispose set solid masks around the run, and IsExit swaps the two stop colors.
 */
using System;
using System.Globalization;
using BelraRio.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    class EraserAnimationCore : AnimationCore
    {
        public bool IsExit { get; set; }

        public EraserAnimationCore(Animation ani)
            : base(ani)
        {
        }

        public override bool PriorityInitialize
        {
            get
            {
                return IsExit;
            }
        }

        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);
            this.Children.Clear();
            String key = "AnimationEraser_" + shape.Element.ID.Replace('-', '_');

            string dir = Paras.GetValue("dir");
            // Without a dir value the gradient runs from the left corner (0,0) to (1,0).
            Point startPoint = new Point(0, 0);
            Point endPoint = new Point(1, 0);

            if (!string.IsNullOrEmpty(dir))
            {
                string[] startPoinArr = dir.Split(',');
                // Parsing uses the invariant culture, so "0.5" reads the same in every locale.
                Point point = new Point(Convert.ToDouble(startPoinArr[0], CultureInfo.InvariantCulture), Convert.ToDouble(startPoinArr[1], CultureInfo.InvariantCulture));
                startPoint = point;
                // Each coordinate is mirrored: 0.5 stays, 1 becomes 0, and anything else gains 1.
                // For example, "1,0.5" gives start (1,0.5) and end (0,0.5).
                endPoint = new Point(point.X == 0.5 ? 0.5 : (point.X == 1 ? point.X - 1 : point.X + 1)
                    , point.Y == 0.5 ? 0.5 : (point.Y == 1 ? point.Y - 1 : point.Y + 1)
                    );
            }




            LinearGradientBrush brush = new LinearGradientBrush();
            AnimationHelper.RegisterAnimationName(Container, key, brush);
            brush.StartPoint = startPoint;
            brush.EndPoint = endPoint;

            // Both stops sit at offset 1, so the span up to EndPoint takes stop1's color, and with
            // the default Pad spread the area past EndPoint takes stop2's. An entrance pairs
            // transparent then white; an exit uses the reverse.
            GradientStop stop1 = new GradientStop(IsExit ? Colors.White : Colors.Transparent, 1);
            GradientStop stop2 = new GradientStop(IsExit ? Colors.Transparent : Colors.White, 1);

            brush.GradientStops.Add(stop1);
            brush.GradientStops.Add(stop2);

            shape.Presenter.Content.OpacityMask = brush;

            // Only To is set, so the animation starts from the current EndPoint and shrinks the
            // gradient onto StartPoint over CoreDuration, sweeping stop2's color across the shape.
            PointAnimation animation = new PointAnimation();
            animation.Duration = CoreDuration;
            animation.To = startPoint;
            Storyboard.SetTargetName(animation, key);
            Storyboard.SetTargetProperty(animation, new PropertyPath(LinearGradientBrush.EndPointProperty));
            this.Children.Add(animation);

        }

        protected override void InnerInitializeAttribute()
        {
            base.InnerInitializeAttribute();
            IShape shape = GetShape(TargetElement);
            // Before playback an exit shape shows fully and an entrance shape is hidden.
            shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Black : Brushes.Transparent;
        }

        protected override void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
            base.OnAnimationCoreCompleted(sender, e);
            IShape shape = GetShape(TargetElement);
            if (AnimationHelper.EnsureShapeNotDisposed(shape))
            {
                // The solid end state hides the shape after an exit and shows it after an
                // entrance.
                shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Transparent : Brushes.Black;
            }
          
        }

        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        IShape shape = GetShape(TargetElement);
                        if (AnimationHelper.EnsureShapeNotDisposed(shape))
                        {
                            shape.Presenter.Content.OpacityMask = Brushes.Black;
                            shape = null;
                        }

                    }

                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
