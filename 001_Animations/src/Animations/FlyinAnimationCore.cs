/*
 * Flies a shape in from just beyond a slide edge or corner. InnerInitializeAttribute shifts the
 * content's render transform by the off-slide offset that GetOffset computes from "dir".
 * PrepareAnimation wraps the current transform in a group with an extra named MatrixTransform and
 * drives it along one straight line, so that the path ends with the content back at
 * Presenter.Center. The duration comes from the path length and "moveSpeed".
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
    class FlyinAnimationCore : AnimationCore
    {
        public FlyinAnimationCore(Documents.Animation ani)
            : base(ani)
        {
        }

        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);

            Children.Clear();
            // Hyphens in the element ID are replaced because WPF registered names must be valid
            // identifiers.
            string name = "AnimationFlyin_" + shape.Element.ID.Replace('-', '_');

            TransformGroup transGroup = new TransformGroup();
            MatrixTransform trans = new MatrixTransform();
            // The existing transform stays first and the new identity MatrixTransform second, so
            // the animated matrix adds its shift after any offset already applied.
            transGroup.Children.Add(shape.Presenter.Content.RenderTransform);
            transGroup.Children.Add(trans);

            shape.Presenter.Content.RenderTransform = transGroup;

            AnimationHelper.RegisterAnimationName(Container, name, trans);


            PathFigure figure = new PathFigure();
            PathGeometry geometry = new PathGeometry();

            Point fromPoint = new Point(0, 0);

            var dirs = Paras.GetValue("dir");
            // Falls back to bottom-edge entry (0.5,1) when dir is empty. A set dir needs two
            // comma-separated invariant-culture numbers, or the parsing throws.
            Point dir = new Point(0.5, 1);
            if (!string.IsNullOrEmpty(dirs))
            {

                var ds = dirs.Split(',');
                dir = new Point(Convert.ToDouble(ds[0], CultureInfo.InvariantCulture), Convert.ToDouble(ds[1], CultureInfo.InvariantCulture));
            }
            double speed = 200; //像素每秒;
            dirs = Paras.GetValue("moveSpeed");
            if (!string.IsNullOrEmpty(dirs))
            {
                double.TryParse(dirs, out speed);
            }

            Point center = shape.Presenter.Center;
            Point ff = GetOffset(dir, center, shape.Presenter.Size, ShapeSlide.Slide.Size);
            var content = shape.Presenter.Content;
            Point shapeCenter = content.RenderTransform.Transform(
                new Point(content.ActualWidth / 2.0, content.ActualHeight / 2));
            Point dist = new Point(center.X + ff.X, center.Y + ff.Y);

            //当前的动画对象中心点
            //判断当前点位置
            if (shapeCenter != dist)
            {
                // shapeCenter is mapped while trans is still identity. If the content already sits
                // at dist, as after InnerInitializeAttribute, the path starts at zero. Otherwise
                // it starts at the gap to dist. Either way, toPoint subtracts ff, so the path ends
                // with the half-size point on Presenter.Center.
                fromPoint = new Point(dist.X - shapeCenter.X, dist.Y - shapeCenter.Y);
            }
            else
            {
                fromPoint = new Point(0, 0);
            }
            Point toPoint = new Point(fromPoint.X - ff.X, fromPoint.Y - ff.Y);

            Vector v = Point.Subtract(toPoint, fromPoint);
            // Duration is path length over speed, scaled by Animation.Duration. A 425-pixel path
            // at speed 200 with a 1 s Duration lasts 425 / 200 × 1000 = 2125 ms.
            TimeSpan time = TimeSpan.FromMilliseconds(v.Length / speed * Animation.Duration.TotalMilliseconds);

            CoreDuration = time;
            figure.StartPoint = fromPoint;
            figure.Segments.Add(new LineSegment(toPoint, true));

            geometry.Figures.Add(figure);
            geometry.Freeze();

            MatrixAnimationUsingPath mapath = new MatrixAnimationUsingPath();
            mapath.Duration = time;
            mapath.PathGeometry = geometry;
            Storyboard.SetTargetName(mapath, name);
            Storyboard.SetTargetProperty(mapath, new PropertyPath(MatrixTransform.MatrixProperty));

            Children.Add(mapath);
        }

        /// <summary>
        /// Pre-positions the shape off-slide: when dir is set, the render transform is replaced by
        /// a MatrixTransform with the GetOffset shift appended. With no dir, nothing moves.
        /// </summary>
        protected override void InnerInitializeAttribute() 
        {
            var shape = GetShape(TargetElement);
            
            var dirs = Paras.GetValue("dir");
            if (!string.IsNullOrEmpty(dirs))
            {
                string[] ds = dirs.Split(',');
                Point dir = new Point(Convert.ToDouble(ds[0], CultureInfo.InvariantCulture), Convert.ToDouble(ds[1], CultureInfo.InvariantCulture));
                var f = GetOffset(dir, shape.Presenter.Center, shape.Presenter.Size, ShapeSlide.Slide.Size);
                var trans = shape.Presenter.Content.RenderTransform;
                var matrix = trans.Value;
                matrix.Translate(f.X, f.Y);
                shape.Presenter.Content.RenderTransform =
                    new MatrixTransform(matrix);
            }
        }

        /// <summary>
        /// Returns the shift that puts the shape just outside the slide on the side dir names. Per
        /// axis, 0 puts the shape's far edge on the slide's near edge, 1 (or any value but 0 and
        /// 0.5) puts its near edge on the far edge, and 0.5 keeps the current coordinate. Example:
        /// slide 800×600, shape 100×50 centered at (300,200), dir (0.5,1): X = 400 − 100 − 300 = 0,
        /// Y = 600 + 25 − 200 = 425.
        /// </summary>
        private Point GetOffset(Point dir, Point centerPoint, Size vsize, Size range)
        {
            Point from = new Point();
            var posX = dir.X;
            var posY = dir.Y;
            Point center = new Point(range.Width / 2, range.Height / 2); //slide的中心点;
            Point offsetxy = new Point(centerPoint.X - center.X, centerPoint.Y - center.Y);

            //取得相应的位置后计算位移偏移
            //posX 存在0  0.5 1三种情况 0代表靠左 0.5代表中间 1 代表靠右
            //posY 存在0  0.5 1三种情况 0代表靠上 0.5代表中间 1 代表靠下
            double kx = posX == 0 ? -1 : (posX == 0.5 ? 0 : 1);
            double ky = posY == 0 ? -1 : (posY == 0.5 ? 0 : 1);

            double kxx = (posX == 0.5) ? 1 : 0;
            double kyy = (posY == 0.5) ? 1 : 0;

            from = new Point(range.Width * posX + vsize.Width / 2 * kx + offsetxy.X * kxx
                , range.Height * posY + vsize.Height / 2 * ky + offsetxy.Y * kyy);

            //获取 shape的位置后 添加相应的位移偏移
            from = new Point(from.X - centerPoint.X, from.Y - centerPoint.Y);
            return from;
        }

    }
}
