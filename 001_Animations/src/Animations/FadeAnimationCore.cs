/*
 * Fades one shape in or out by masking its content with a white SolidColorBrush and animating that
 * brush's Opacity between 0 and 1 over CoreDuration. InnerInitializeAttribute sets the starting
 * mask, PrepareAnimation builds the animated one, and completion and Dispose replace it with solid
 * brushes. IsFadeOut picks the direction.
 */
using System;
using BelraRio.Documents;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Media;
using BelraRio.Framework;

namespace BelraRio.Animations
{
    class FadeAnimationCore : AnimationCore
    {
        public bool IsFadeOut { get; set; }

        public FadeAnimationCore(Animation ani)
            : base(ani)
        {
        }

        /// <summary>
        /// Returns true only when fading out.
        /// </summary>
        public override bool PriorityInitialize
        {
            get
            {
                return IsFadeOut;
            }
        }

        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);
            this.Children.Clear();
            // Including IsFadeOut keeps fade-in and fade-out names distinct on the same element.
            string key = IsFadeOut.ToString() + "_AnimationFade_" + shape.Element.ID.Replace('-', '_');
            double fromvalue = IsFadeOut ? 1 : 0;
            double endvalue = IsFadeOut ? 0 : 1;
            
            SolidColorBrush brush = new SolidColorBrush(Colors.White);
            // The starting opacity matches From, so the mask already shows the start state when
            // applied.
            brush.Opacity = fromvalue;
            shape.Presenter.Content.OpacityMask = brush;
            AnimationHelper.RegisterAnimationName(Container, key, brush);

            // From and To are set explicitly: 0 to 1 for a fade-in, and 1 to 0 for a fade-out.
            DoubleAnimation da = new DoubleAnimation();
            da.Duration = CoreDuration;
            da.From = fromvalue;
            da.To = endvalue;
            Storyboard.SetTargetName(da, key);
            
            Storyboard.SetTargetProperty(da, new PropertyPath(Brush.OpacityProperty));
            
            this.Children.Add(da);
        }


        protected override void InnerInitializeAttribute()
        {
            base.InnerInitializeAttribute();
            IShape shape = GetShape(TargetElement);
            // Before playback a fading-out shape is visible and a fading-in shape is hidden.
            shape.Presenter.Content.OpacityMask = IsFadeOut ? Brushes.White : Brushes.Transparent;
        }

        protected override void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
            base.OnAnimationCoreCompleted(sender, e);
            IShape shape = GetShape(TargetElement);
            if (AnimationHelper.EnsureShapeNotDisposed(shape))
            {
                // The end state hides the shape after a fade-out and shows it after a fade-in.
                shape.Presenter.Content.OpacityMask = IsFadeOut ? Brushes.Transparent : Brushes.White;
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
                            // Disposal restores a black mask, leaving the content visible.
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
