/*
 * Draws an ink stroke as a dashed polyline with round dots at both ends and a filled triangle on
 * each end, green at the first point and red at the last. The constructor parses both triangles
 * once. DrawCore strokes the points, then DrawHead and DrawEnd rotate each triangle and move it
 * onto its endpoint, using the neighbouring point for direction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using BelraRio.Framework;
using System.Windows.Media;


namespace BelraRio.Animations
{
    /// <summary>
    /// 带首尾箭头的虚线路径笔画
    /// </summary>
    internal class PathStroke : Stroke
    {
        //前进箭头
        private static string HeadGeometryString = "M 0,{1} L {0},0 L{0},{0}z";
        //后退箭头
        private static string EndGeometryString = "M 0,0 L {0},{1} L0,{0}z";

        //笔画粗细
        private static double Thickness = 3;
        //箭头的放大倍数
        private static double Ratio = 5;

        //虚线间隔数据
        private static double[] dashs = new double[] { 5, 3 };

        //箭头前进颜色
        private static Brush HeadBrush = Brushes.Green;
        //箭头后退颜色
        private static Brush EndBrush = Brushes.Red;

        //箭头形状
        private Geometry headGeometry;
        //后退形状
        private Geometry endGeometry;
        //箭头大小
        private Size headSize;
        //后退大小
        private Size endSize;

        /// <summary>
        /// With Thickness 3 and Ratio 5, both triangles fill a 15 by 15 box: the head's tip is at
        /// (0,7.5) and the end's tip is at (15,7.5).
        /// </summary>
        public PathStroke(StylusPointCollection spc)
            : base(spc)
        {
            // InvariantCulture writes 7.5 with a dot, because the path parser would read a comma
            // as a coordinate separator.
            string head = String.Format(CultureInfo.InvariantCulture, HeadGeometryString, Thickness * Ratio, Thickness * Ratio / 2);
            string end = String.Format(CultureInfo.InvariantCulture, EndGeometryString, Thickness * Ratio, Thickness * Ratio / 2);
            this.headGeometry = Geometry.Parse(head);
            this.endGeometry = Geometry.Parse(end);
            this.headSize = new Size(Thickness * Ratio, Thickness * Ratio);
            this.endSize = new Size(Thickness * Ratio, Thickness * Ratio);
        }

        /// <summary>
        /// Colour comes from the drawing attributes, but the width is the fixed Thickness and the
        /// arrows use their own brushes.
        /// </summary>
        protected override void DrawCore(DrawingContext dc, DrawingAttributes da)
        {
            Brush brush = new SolidColorBrush(da.Color);
            StylusPointCollection spc = base.StylusPoints;

            if (dashs == null || dashs.Length == 0)
            {
                base.DrawCore(dc, da);
            }
            else if (spc.Count > 0)
            {
                //默认的形状
                Pen p = new Pen();
                p.Brush = brush;
                p.Thickness = Thickness;
                // Dash lengths scale with pen thickness, so {5, 3} gives 15-unit dashes and 9-unit
                // gaps.
                p.DashStyle = new DashStyle(dashs, 0);
                p.DashCap = PenLineCap.Round;
                p.LineJoin = PenLineJoin.Round;
                p.MiterLimit = 0;
                //画形状
                var pg = new PathGeometry();
                PathFigure seg = new PathFigure();
                seg.StartPoint = (Point)spc[0];
                seg.IsClosed = false;
                // A single point adds no segments, so only the end dots show.
                for (int i = 1; i < spc.Count; i++)
                {
                    seg.Segments.Add(new LineSegment((Point)spc[i], true));
                }
                pg.Figures.Add(seg);
                dc.DrawGeometry(null, p, pg);

                //画首尾点
                dc.DrawGeometry(brush, null, new EllipseGeometry((Point)spc[0], Thickness / 2, Thickness / 2));
                dc.DrawGeometry(brush, null, new EllipseGeometry((Point)spc[spc.Count - 1], Thickness / 2, Thickness / 2));
            }

            // Arrows take their direction from a neighbouring point, so two points are needed.
            if (spc.Count > 1)
            {
                //画箭头
                if (this.headGeometry != null)
                {
                    DrawHead(dc, (Point)spc[0], (Point)spc[1], HeadBrush);
                }
                //画后退
                if (this.endGeometry != null)
                {
                    DrawEnd(dc, (Point)spc[spc.Count - 1], (Point)spc[spc.Count - 2], EndBrush);
                }
            }
        }

        /// <summary>
        /// Order matters: centre the shape on the origin, rotate its positive x axis onto the
        /// direction from p0 to p1, then move it to p0. The head tip lies on negative x, so it
        /// points away from the line.
        /// </summary>
        private void DrawHead(DrawingContext dc, Point p0, Point p1, Brush b)
        {
            //几何形状  中心为原点 需要进行位置的转换
            Geometry g = this.headGeometry;
            Matrix m = new Matrix();
            m.Translate(-this.headSize.Width / 2, -this.headSize.Height / 2);
            //需要转换的向量 为 水平向量
            Vector bv = new Vector(1, 0);
            Vector pv = Point.Subtract(p1, p0);
            m.Rotate(Vector.AngleBetween(bv, pv));
            m.Translate(p0.X, p0.Y);
            // Combining with an empty geometry yields a new transformed geometry, which leaves the
            // stored shape intact for later draws.
            g = Geometry.Combine(g, Geometry.Empty, GeometryCombineMode.Union, new MatrixTransform(m));
            dc.DrawGeometry(b, null, g);
        }

        /// <summary>
        /// Here the direction runs from p1 to the endpoint p0, and the tip lies on positive x, so
        /// this arrow also points outward past the last point.
        /// </summary>
        private void DrawEnd(DrawingContext dc, Point p0, Point p1, Brush b)
        {
            //几何形状  中心为原点 需要进行位置的转换
            Geometry g = this.endGeometry;
            Matrix m = new Matrix();
            m.Translate(-this.endSize.Width / 2, -this.endSize.Height / 2);
            //需要转换的向量 为水平向量
            Vector bv = new Vector(1, 0);
            Vector pv = Point.Subtract(p0, p1);
            m.Rotate(Vector.AngleBetween(bv, pv));
            m.Translate(p0.X, p0.Y);
            g = Geometry.Combine(g, Geometry.Empty, GeometryCombineMode.Union, new MatrixTransform(m));
            dc.DrawGeometry(b, null, g);
        }

        /// <summary>
        /// The last point added is where the end arrow is drawn.
        /// </summary>
        public void AddPoints(IEnumerable<StylusPoint> stylusPoints)
        {
            foreach (StylusPoint p in stylusPoints)
            {
                this.StylusPoints.Add(p);
            }
        }
    }
}
