/*
 * Makes one shape flicker by running two animations together: a matrix animation that jitters the
 * content's scale by 0.1% about its centre, and a key-frame animation on the content's own
 * Opacity. PrepareAnimation wraps the existing RenderTransform in a TransformGroup with a new
 * MatrixTransform, registers both targets under names derived from the element ID, and adds both
 * animations as children.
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
    class FlickeringAnimationCore : AnimationCore
    {
        public FlickeringAnimationCore(Animation ani)
            : base(ani)
        {
        }



        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);
            this.Children.Clear();
            String key = "AnimationFlickering_" + shape.Element.ID.Replace('-', '_');

            var group = new TransformGroup();

            var matrixTransform = new MatrixTransform();

            // The existing transform goes first and the animated matrix second, so the jitter
            // applies on top of whatever transform the content already had.
            group.Children.Add(shape.Presenter.Content.RenderTransform);
            group.Children.Add(matrixTransform);
            shape.Presenter.Content.RenderTransform = group;

            AnimationHelper.RegisterAnimationName(Container, key + "Scale", matrixTransform);

            double duration = CoreDuration.TotalMilliseconds;


            // There are twenty steps: GetScaleAnimation places 19 alternating frames and a final
            // reset at the full duration.
            double frameCount = 20;


            
            UIElement element = shape.Presenter.Content;

            AnimationHelper.RegisterAnimationName(this.Container, key  + "Opacity", element);
          
             var scaleAnimation = GetScaleAnimation(duration, frameCount, shape.Presenter.Center);
             Storyboard.SetTargetName(scaleAnimation, key + "Scale");
             Storyboard.SetTargetProperty(scaleAnimation, new PropertyPath(MatrixTransform.MatrixProperty));
             this.Children.Add(scaleAnimation);

             // Opacity dips to 0.2, then recovers through 0.5, 0.8 and 0.6 back to 1.
             var opacityAnimation = this.GetOpacityAnimation(duration, new double[] { 1, 0.2, 0.5, 0.8, 0.6, 1 });
             Storyboard.SetTargetName(opacityAnimation, key + "Opacity");
             Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));
             this.Children.Add(opacityAnimation); 
        }

        /// <summary>
        /// Value k (0-based) sits at duration * k / count, so the last value lands at 5/6 of the
        /// run and holds. For example, at 1200 ms the frames fall at 0, 200, 400, 600, 800 and 1000
        /// ms.
        /// </summary>
        private DoubleAnimationUsingKeyFrames GetOpacityAnimation(double duration, IEnumerable<double> opacityList)
        {
            DoubleAnimationUsingKeyFrames storyboard = new DoubleAnimationUsingKeyFrames();
            storyboard.Duration = TimeSpan.FromMilliseconds(duration);

            double count = opacityList.Count();
            int i = 0;
            foreach (var value in opacityList)
            {
                LinearDoubleKeyFrame frame = new LinearDoubleKeyFrame(value, TimeSpan.FromMilliseconds(duration * i / count));

                storyboard.KeyFrames.Add(frame);
                i++;
            }
            return storyboard;
        }

        private MatrixAnimationUsingKeyFrames GetScaleAnimation(double duration, double frameCount, Point scaleCenter)
        {
            MatrixAnimationUsingKeyFrames storyboard = new MatrixAnimationUsingKeyFrames();
            storyboard.Duration = TimeSpan.FromMilliseconds(duration);

            double per = 0.001;
            // Odd steps jump to 1.001 and even steps to 0.999 as discrete frames. With 1000 ms
            // each step lasts 50 ms, running from 1.001 at 50 ms to 1.001 again at 950 ms.
            for (var i = 1; i <= frameCount - 1; i++)
            {
                var scaleRate = i % 2 == 1 ? per : -per;
                var matrix = new Matrix();
                matrix.ScaleAt(1.0 + scaleRate, 1.0 + scaleRate, scaleCenter.X, scaleCenter.Y);
                var frame = new DiscreteMatrixKeyFrame(matrix, TimeSpan.FromMilliseconds(duration * i / frameCount));
                storyboard.KeyFrames.Add(frame);
            }

            // Scaling by 1 leaves the identity matrix, so the content ends at its unscaled size.
            var endmatrix = new Matrix();
            endmatrix.ScaleAt(1.0, 1.0, scaleCenter.X, scaleCenter.Y);
            var endframe = new DiscreteMatrixKeyFrame(endmatrix, TimeSpan.FromMilliseconds(duration * frameCount / frameCount));
            storyboard.KeyFrames.Add(endframe);
            return storyboard;
        }

      
    }
}
