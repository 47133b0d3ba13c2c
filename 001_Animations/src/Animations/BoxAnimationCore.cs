/*
 * Reveals or hides one shape through a zoom box. A 0.01-unit square drawn into a DrawingBrush
 * becomes the content's opacity mask, and two key-frame animations scale that square in X and Y
 * through a fixed factor table. InnerInitializeAttribute sets the mask shown before playback,
 * PrepareAnimation builds the mask and the storyboard, and completion or disposal swaps in a solid
 * mask. IsExit flips the colors, and zoomMode "out" picks the ascending table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelraRio.Documents;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Media;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    class BoxAnimationCore : AnimationCore
    {
        public bool IsExit { get; set; }

          /// <summary>
          /// Ascending factors from 0.1 to 1000, used when zoomMode is "out".
          /// </summary>
          private static readonly double[] IncrementalValueList;

        /// <summary>
        /// The same factors sorted largest first, used for every other zoomMode.
        /// </summary>
        private static readonly double[] ReductionValueList;

        public BoxAnimationCore(Animation ani)
            : base(ani)
        {
 
        }

        static BoxAnimationCore()
        {
            IncrementalValueList = new double[]{0.1,0.2,0.3,0.4,0.5,0.6,0.7,0.8,0.9,1.0,
                                1.2,1.3,1.4,1.5,2.0,2.2,2.4,2.6,2.8,3.0,3.3,3.6,4,4.5,5,6,7,8,9,10,15,20,25,30,35,40,45,50,60,70,80,90,100,600,1000};
                
            ReductionValueList = (double[])IncrementalValueList.Clone();

            List<double> reBuilder = ReductionValueList.ToList();
            // The comparer returns -1 when d1 is larger, so the copy ends up descending (1000,
            // 600, 100 ... 0.1) while IncrementalValueList keeps its ascending order.
            reBuilder.Sort((d1, d2) => { return d1 == d2 ? 0 : (d1 > d2 ? -1 : 1); });
            ReductionValueList = reBuilder.ToArray();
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
            // Prefixing IsExit gives an entrance and an exit on the same element different
            // registered names.
            string key = IsExit.ToString() + "AnimationBox_" + shape.Element.ID.Replace('-', '_');
            double width = 0.01;
            string mode = Paras.GetValue("zoomMode");
            Rect rect = new Rect(0, 0, width, width);
            var gradientStopStartColor = IsExit ? Colors.White : Colors.Transparent;
            var pen = IsExit ? Brushes.Transparent : Brushes.Black;
            // Any zoomMode other than "out", including empty, runs the descending table: an
            // entrance fills transparent with a black outline, and an exit fills white with a
            // transparent outline.
            var values = ReductionValueList;
            if (!string.IsNullOrEmpty(mode) && mode == "out")
            {
                gradientStopStartColor = IsExit ? Colors.Transparent : Colors.White;
                pen = IsExit ? Brushes.White : Brushes.Transparent;
                values = IncrementalValueList;
            }
            
            var contentSize = shape.Presenter.Size;
            RectangleGeometry rectGeometry = new RectangleGeometry(rect);
            GeometryDrawing gDrawing = new GeometryDrawing();
            gDrawing.Geometry = rectGeometry;
            
            RadialGradientBrush b = new RadialGradientBrush();
            // A single stop paints the whole radial brush in that one color.
            GradientStop stop = new GradientStop(gradientStopStartColor, 1);
            b.GradientStops.Add(stop);
            gDrawing.Brush = b;
            gDrawing.Pen = new Pen(pen, width);

            DrawingBrush drawingBrush = new DrawingBrush(gDrawing);

            shape.Presenter.Content.OpacityMask = drawingBrush;

            // The scale starts at the table's first factor (1000 by default, 0.1 for "out") and
            // scales about the square's centre (0.005, 0.005).
            ScaleTransform scaleTransform = new ScaleTransform(values[0], values[0], rect.Width / 2, rect.Width / 2);
            rectGeometry.Transform = scaleTransform;
            AnimationHelper.RegisterAnimationName(this.Container, key, scaleTransform);
            

            DoubleAnimationUsingKeyFrames dakf1 = new DoubleAnimationUsingKeyFrames();
            dakf1.Duration = CoreDuration;
            dakf1.DecelerationRatio = 0.1;
            IEnumerable<DoubleKeyFrame> frames = this.GetFrames(values, this.CoreDuration);
            foreach (DoubleKeyFrame f in frames)
            {
                dakf1.KeyFrames.Add(f);
            }
            Storyboard.SetTargetName(dakf1, key);
            Storyboard.SetTargetProperty(dakf1, new PropertyPath(ScaleTransform.ScaleXProperty));
            this.Children.Add(dakf1);

            // ScaleY gets an identical frame list, so both axes hit the same factor at every key
            // time.
            DoubleAnimationUsingKeyFrames dakf2 = new DoubleAnimationUsingKeyFrames();
            dakf2.DecelerationRatio = 0.1;
            IEnumerable<DoubleKeyFrame> frames1 = this.GetFrames(values, this.CoreDuration);
            foreach (DoubleKeyFrame f in frames1)
            {
                dakf2.KeyFrames.Add(f);
            }
            Storyboard.SetTargetName(dakf2, key);
            Storyboard.SetTargetProperty(dakf2, new PropertyPath(ScaleTransform.ScaleYProperty));
            this.Children.Add(dakf2);


        }

       
        protected override void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
            // After the run a solid mask replaces the animated one: transparent after an exit, and
            // black so that an entrance stays fully visible.
            base.OnAnimationCoreCompleted(sender, e);
            IShape shape = GetShape(TargetElement);
            if (AnimationHelper.EnsureShapeNotDisposed(shape))
            {
                shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Transparent : Brushes.Black;
            }
           
        }

        protected override void InnerInitializeAttribute()
        {
            base.InnerInitializeAttribute();
            IShape shape = GetShape(TargetElement);
            // Before playback an exit shape shows fully (black mask) and an entrance shape is
            // hidden (transparent mask).
            shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Black : Brushes.Transparent;
        }

        /// <summary>
        /// Places value k (1-based) at CoreDuration * k / count, so the last value lands on the
        /// end. For example, 45 values over 900 ms give a frame every 20 ms, starting at 20 ms.
        /// </summary>
        private IEnumerable<DoubleKeyFrame> GetFrames(IEnumerable<double> values, TimeSpan duration)
        {
            List<DoubleKeyFrame> frames = new List<DoubleKeyFrame>();
            int count = values.Count();
            int i = 1;
            foreach (var value in values)
            {
                LinearDoubleKeyFrame frame = new LinearDoubleKeyFrame(value, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(this.CoreDuration.TotalMilliseconds * i / count)));
                i++;
                frames.Add(frame);
            }
            return frames;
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
                        // Disposal restores a black mask, leaving the content fully visible;
                        // base.Dispose runs in finally even if this step throws.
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
