/*
 * Moves a shape along a polyline from its "data" parameter. PrepareAnimation rebuilds the render
 * transform from the element's stored Transform string plus a named TranslateTransform. It turns
 * the points into figures relative to the shape center and sums their lengths to derive the
 * duration with "moveSpeed". Two path animations sharing one geometry then drive the translation's
 * X and Y.
 */
using BelraRio.Documents;
using System.Windows.Media.Animation;
using System;
using BelraRio.Framework;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Animations
{
    class PathAnimationCore : AnimationCore
    {
        public PathAnimationCore(Documents.Animation ani)
            : base(ani)
        {
        }

        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);

            Children.Clear();
            string name = "AnimationPath_" + shape.Element.ID.Replace('-', '_');

            TransformGroup transGroup = new TransformGroup();
            TranslateTransform translation = new TranslateTransform();
            // The group starts from the element's stored transform, not the content's current
            // RenderTransform, which the assignment below replaces.
            Matrix matrix = Matrix.Parse(shape.Element.Properties.Transform);
            transGroup.Children.Add(new MatrixTransform(matrix));
            transGroup.Children.Add(translation);


            shape.Presenter.Content.RenderTransform = transGroup;

            AnimationHelper.RegisterAnimationName(Container, name + "Translate", translation);

            double tolength = 0;

            var pstring = Paras.GetValue("data");

            var data = new PathGeometry();

            if (!string.IsNullOrEmpty(pstring))
            {
                Point tShapeCenter = shape.Presenter.Center;

                // Figures are separated by "||" and points by "|", each parsed by Point.Parse as
                // "x,y". Empty pieces are dropped, and a figure with no points is not added.
                var ps = pstring.Split(new string[]{"||"},StringSplitOptions.RemoveEmptyEntries);

                foreach (var paths in ps)
                {
                    var fp = new Point(0, 0);
                    PathFigure tfigure = new PathFigure();
                    tfigure.IsClosed = false;
                    var tps = paths.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var tp in tps)
                    {
                        Point tpoi = Point.Parse(tp);
                        // Subtracting the shape center turns each point into a displacement of the
                        // shape, so a point at the center means no movement.
                        tpoi.X -= tShapeCenter.X;
                        tpoi.Y -= tShapeCenter.Y;
                        LineSegment tsegment = new LineSegment(tpoi, false);
                        tfigure.Segments.Add(tsegment);
                        // Length counts from (0,0) in each figure, matching the figure's default
                        // start. For example, data "350,200|450,200" with center (300,200) gives
                        // points (50,0) and (150,0), so the length is 50 + 100 = 150.
                        Vector v1 = Point.Subtract(tpoi, fp);
                        tolength += v1.Length;
                        fp = tpoi;
                    }
                    if (tfigure.Segments.Count > 0)
                    {
                        data.Figures.Add(tfigure);
                    }
                }
            }


            double speed = 200; // 像素每秒


            pstring = Paras.GetValue("moveSpeed");
            if (!string.IsNullOrEmpty(pstring))
            {
                double.TryParse(pstring, out speed);
            }

            data.Freeze();

            // At speed 200 with a 1 s Duration, that 150-pixel path lasts 750 ms. Milliseconds is
            // only the 0–999 component, so empty data (0 ms) and whole seconds such as 2000 ms
            // both gain 1 ms.
            TimeSpan time = TimeSpan.FromMilliseconds(tolength / speed * Animation.Duration.TotalMilliseconds);
            if (time.Milliseconds == 0)
            {
                time = time.Add(TimeSpan.FromMilliseconds(1));
            }
            CoreDuration = time;
            // x 轴移动
            {
                // X and Y are animated separately from the same geometry and duration, so the
                // translation follows the path in step.
                DoubleAnimationUsingPath animationX = new DoubleAnimationUsingPath();
                animationX.Duration = time;
                animationX.Source = PathAnimationSource.X;
                animationX.PathGeometry = data;
                Storyboard.SetTargetName(animationX, name + "Translate");
                Storyboard.SetTargetProperty(animationX,
                    new PropertyPath(TranslateTransform.XProperty));
                Children.Add(animationX);
            }

            {
                DoubleAnimationUsingPath animationY = new DoubleAnimationUsingPath();
                animationY.Duration = time;
                animationY.PathGeometry = data;
                animationY.Source = PathAnimationSource.Y;
                Storyboard.SetTargetName(animationY, name + "Translate");
                Storyboard.SetTargetProperty(animationY,
                    new PropertyPath(TranslateTransform.YProperty));


                Children.Add(animationY);
            }
        }

    }
}
