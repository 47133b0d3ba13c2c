/*
 * Shows or hides a shape by animating an opacity mask on its presenter content, with IsExit
 * choosing the direction. PrepareAnimation installs a white mask brush, registers it by name in
 * Container and adds a discrete key-frame animation of that brush's opacity.
 * InnerInitializeAttribute sets the starting mask, OnAnimationCoreCompleted sets the final one,
 * and Dispose puts back an opaque mask.
 */
using System;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio;

namespace BelraRio.Animations
{
    internal class AppearAnimationCore : AnimationCore
    {
        private bool disposed;

        public AppearAnimationCore(Animation ani) : base(ani)
        { }

        public bool IsExit { get; set; }

        public override bool PriorityInitialize
        {
            get { return IsExit; }
        }

        protected override void PrepareAnimation()
        {
            IShape shape = GetShape(TargetElement);

            Children.Clear();
            // The IsExit prefix keeps entry and exit names on one shape apart, and hyphens in the
            // element ID become underscores because WPF names may not contain them.
            string name = IsExit.ToString() + "_AnimationApear_" + shape.Element.ID.Replace('-', '_');

            SolidColorBrush mask = new SolidColorBrush(Colors.White);
            mask.Opacity = this.IsExit ? 1 : 0;
            shape.Presenter.Content.OpacityMask = mask;

            AnimationHelper.RegisterAnimationName(Container, name, mask);

            DoubleAnimationUsingKeyFrames opacity = new DoubleAnimationUsingKeyFrames();
            opacity.Duration = CoreDuration;

            // Discrete frames jump rather than fade: with a 1000 ms CoreDuration an entry stays
            // hidden until 500 ms and then shows at once, and an exit does the reverse.
            DiscreteDoubleKeyFrame keyframe1 = new DiscreteDoubleKeyFrame(this.IsExit ? 1 : 0, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0)));
            DiscreteDoubleKeyFrame keyframe2 = new DiscreteDoubleKeyFrame(this.IsExit ? 0 : 1, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(CoreDuration.TotalMilliseconds * 2 / 4)));

            opacity.KeyFrames.Add(keyframe1);
            opacity.KeyFrames.Add(keyframe2);
            Storyboard.SetTargetName(opacity, name);
            Storyboard.SetTargetProperty(opacity, new PropertyPath(Brush.OpacityProperty));
            this.Children.Add(opacity);
        }

        protected override void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
            IShape shape = GetShape(TargetElement);
            if (!AnimationHelper.EnsureShapeNotDisposed(shape)) return;
            // A black mask shows the content and a transparent one hides it, so an exit ends
            // hidden and an entry ends visible.
            shape.Presenter.Content.OpacityMask = this.IsExit ? Brushes.Transparent : Brushes.Black;
        }

        protected override void InnerInitializeAttribute()
        {
            IShape shape = GetShape(TargetElement);
            if (!AnimationHelper.EnsureShapeNotDisposed(shape)) return;
            shape.Presenter.Content.OpacityMask = this.IsExit ? Brushes.Black : Brushes.Transparent;
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing, while the finally block still lets
            // the base class clean up on the first call even if restoring the mask throws.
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
