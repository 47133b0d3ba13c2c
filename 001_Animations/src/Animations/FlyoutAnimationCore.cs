/*
 * Flies a shape out from its resting place to just beyond a slide edge or corner.
 * InnerInitializeAttribute realigns the content so its transformed half-size point sits on
 * Presenter.Center. PrepareAnimation appends a named MatrixTransform to the current transform and
 * animates it along a straight line from zero to the off-slide offset chosen by "dir". It times
 * the move from the line's length and "moveSpeed".
 */
using BelraRio.Documents;
using System.Windows.Media.Animation;
using BelraRio.Framework;
using System.Windows;
using System;
using System.Globalization;
using BelraRio.Framework.Slides;
using System.Windows.Media;

namespace BelraRio.Animations
{
    internal sealed class FlyoutAnimationCore : AnimationCore
    {
        public FlyoutAnimationCore(Documents.Animation animation) :
            base(animation)
        {

        }

        public override bool PriorityInitialize
        {
            get
            {
                return  true;
            }
        }

        protected override void PrepareAnimation()
        {
            shape = GetShape(TargetElement);

            Children.Clear();
            string name = "AnimationFlyout_" + shape.Element.ID.Replace('-', '_');


            TransformGroup transGroup = new TransformGroup();
            newTransform = new MatrixTransform();
            transGroup.Children.Add(shape.Presenter.Content.RenderTransform);
            transGroup.Children.Add(newTransform);

            shape.Presenter.Content.RenderTransform = transGroup;

            AnimationHelper.RegisterAnimationName(Container, name, newTransform);


            PathFigure figure = new PathFigure();
            PathGeometry geometry = new PathGeometry();

            Point fromPoint = new Point(0, 0);

            Point toPoint;
            Point center = shape.Presenter.Center;

            // Without a dir, the shift is minus the center plus half the size, taking the shape's
            // bottom-right corner to the slide origin so it leaves past the top-left. Center
            // (300,200) with size 100×50 gives (−350,−225).
            toPoint = 
                new Point (
                    -(center.X + (shape.Presenter.Size.Width / 2)), 
                    -(shape.Presenter.Center.Y + (shape.Presenter.Size.Height / 2)));
            {
                var dirs = Paras.GetValue("dir");

                if (!string.IsNullOrEmpty(dirs))
                {
                    // A set dir needs two comma-separated invariant-culture numbers. Per axis, 0
                    // means the near edge, 0.5 keeps the current coordinate, and 1 or any other
                    // value means the far edge.
                    string[] ds = dirs.Split(',');
                    double posX = Convert.ToDouble(ds[0], CultureInfo.InvariantCulture);
                    double posY = Convert.ToDouble(ds[1], CultureInfo.InvariantCulture);
                    {
                        Size range = ShapeSlide.Slide.Size;
                        Size vsize = shape.Presenter.Size;
                        Point centerPoint = shape.Presenter.Center;
                        Point center1 = new Point(range.Width / 2, range.Height / 2); //slide的中心点;
                        Point offsetxy = new Point(centerPoint.X - center1.X, centerPoint.Y - center1.Y);

                        //取得相应的位置后计算位移偏移
                        //posX 存在0  0.5 1三种情况 0代表靠左 0.5代表中间 1 代表靠右
                        //posY 存在0  0.5 1三种情况 0代表靠上 0.5代表中间 1 代表靠下
                        double kx = posX == 0 ? -1 : (posX == 0.5 ? 0 : 1);
                        double ky = posY == 0 ? -1 : (posY == 0.5 ? 0 : 1);

                        double kxx = (posX == 0.5) ? 1 : 0;
                        double kyy = (posY == 0.5) ? 1 : 0;

                        // Same placement as FlyinAnimationCore.GetOffset, made relative to the
                        // center. With slide 800×600, shape 100×50 at (300,200) and dir (1,0.5), X
                        // = 800 + 50 − 300 = 550 and Y = 300 − 100 − 200 = 0.
                        toPoint = new Point(range.Width * posX + vsize.Width / 2 * kx + offsetxy.X * kxx
                            , range.Height * posY + vsize.Height / 2 * ky + offsetxy.Y * kyy);

                        toPoint = new Point(toPoint.X - center.X, toPoint.Y - center.Y);
                    }
                }
            }

            var moveSpeed = Paras.GetValue("moveSpeed");
            double speed = 200; //像素每秒
            if (!string.IsNullOrEmpty(moveSpeed))
            {
                double.TryParse(moveSpeed, out speed);
            }

            figure.StartPoint = fromPoint;
            figure.Segments.Add(new LineSegment(toPoint, true));

            geometry.Figures.Add(figure);
            geometry.Freeze();


            Vector v = Point.Subtract(toPoint, fromPoint);
            // Duration grows with distance: that 550-pixel path at speed 200 with a 1 s Duration
            // runs 550 / 200 × 1000 = 2750 ms.
            TimeSpan time = TimeSpan.FromMilliseconds(v.Length / speed * Animation.Duration.TotalMilliseconds);
            CoreDuration = time;

            MatrixAnimationUsingPath mapath = new MatrixAnimationUsingPath();
            mapath.Duration = time;
            mapath.PathGeometry = geometry;
            Storyboard.SetTargetName(mapath, name);
            Storyboard.SetTargetProperty(mapath, new PropertyPath(MatrixTransform.MatrixProperty));
            Children.Add(mapath);
        }

        /// <summary>
        /// Moves the content so the point its current transform maps the half-size point to lands
        /// on Presenter.Center, which is where the fly-out path starts at zero. A mapped point at
        /// (310,205) with center (300,200) gives a (−10,−5) translation.
        /// </summary>
        protected override void InnerInitializeAttribute()
        {
            base.InnerInitializeAttribute();
            var shape = GetShape(TargetElement);
            
            var dirs = Paras.GetValue("dir");

            {
                Point centerPoint = shape.Presenter.Center;
                var vsp = shape.Presenter.Content.RenderTransform.Transform(
                    new Point(shape.Presenter.Size.Width / 2.0, shape.Presenter.Size.Height / 2.0));
         

                var fromContentRenderTransform = shape.Presenter.Content.RenderTransform;
                var fromContentMatrix = fromContentRenderTransform.Value;
                fromContentMatrix.Translate(-(vsp.X - centerPoint.X), -(vsp.Y - centerPoint.Y));
                shape.Presenter.Content.RenderTransform = 
                    new MatrixTransform(fromContentMatrix);
            }
        }


        /// <summary>
        /// Set by PrepareAnimation: the target shape, and the MatrixTransform appended to its
        /// transform group that the path animation drives by name.
        /// </summary>
        BelraRio.Framework.IShape shape;
        MatrixTransform newTransform;
    }
}
