/*
 * Runs a blinds reveal or hide on one shape. It gives the shape's presented content a repeating
 * linear-gradient opacity mask and animates one gradient stop's offset between 0 and 1.
 * PrepareAnimation builds the mask and a storyboard child that targets the stop through a name
 * registered on the container. InnerInitializeAttribute sets the starting mask,
 * OnAnimationCoreCompleted sets the final one, and Dispose puts back a black mask. IsExit picks
 * the direction in each step, and the creator class supplies this core for animations of type
 * "Blinds".
 */
namespace BelraRio.Animations
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    using BelraRio.Documents;
    using BelraRio.Framework;

    sealed class BlindsAnimationCore : AnimationCore
    {
        private IShape shape;
        private bool disposed;

        public BlindsAnimationCore(Animation animation)
            : base(animation)
        {
        }

        /// <summary>
        /// Turns the effect into a hide: offsets run from 1 to 0, the final mask is transparent,
        /// and initialization takes priority.
        /// </summary>
        public bool IsExit { get; set; }

        public override bool PriorityInitialize
        {
            get { return IsExit; }
        }

        /// <remarks>渐变百叶窗动画的实现通过改变图形展现控件遮罩层的线性渐变起止频移位值来实现</remarks>
        protected override void PrepareAnimation()
        {
            double blindsHeight = Convert.ToDouble(Paras.GetValue("blindsHeight"));
            string orientation = Paras.GetValue("orientation");
            double from = IsExit ? 1 : 0;
            double to = IsExit ? 0 : 1;

            shape = GetShape(TargetElement);
            Children.Clear();

            // Hyphens in the element ID are replaced because registered WPF names may not contain
            // them. The IsExit prefix keeps an entrance and an exit on the same shape under
            // separate names.
            string animateBlindsRad = IsExit.ToString() + "_AnimateBlinds_" + shape.Element.ID.Replace('-', '_');
            GradientStop start = new GradientStop();
            start.Offset = from;
            GradientStop end = new GradientStop();
            start.Offset = from;
            AnimationHelper.RegisterAnimationName(Container, animateBlindsRad + "1", start);
            AnimationHelper.RegisterAnimationName(Container, animateBlindsRad + "2", end);
            GradientStopCollection gsc = new GradientStopCollection();
            end.Color = Colors.Red;
            gsc.Add(start);
            gsc.Add(end);
            // Absolute mapping with Repeat spread makes the gradient repeat every blindsHeight
            // units from the origin, one stripe per blind. For blindsHeight 25 and "Horz", it
            // repeats every 25 units along the x axis.
            LinearGradientBrush lgb = new LinearGradientBrush(gsc);
            lgb.MappingMode = BrushMappingMode.Absolute;
            lgb.SpreadMethod = GradientSpreadMethod.Repeat;
            lgb.StartPoint = new Point(0, 0);
            // Any orientation other than exactly "Horz", including an empty one, runs the gradient
            // along the y axis.
            if (string.Compare(orientation, "Horz") == 0)
            {
                lgb.EndPoint = new Point(blindsHeight, 0);
            }
            else
            {
                lgb.EndPoint = new Point(0, blindsHeight);
            }

            shape.Presenter.Content.OpacityMask = lgb;

            // Only the first stop's offset is animated. HoldEnd keeps the last offset until the
            // completion handler replaces the mask.
            DoubleAnimation da = new DoubleAnimation();
            da.From = from;
            da.To = to;
            da.FillBehavior = FillBehavior.HoldEnd;
            da.Duration = new Duration(CoreDuration);
            // The target is found by name, so the stops must be registered on the same Container
            // that hosts the storyboard.
            Storyboard.SetTargetName(da, animateBlindsRad + "1");
            Storyboard.SetTargetProperty(da, new PropertyPath(GradientStop.OffsetProperty));
            Children.Add(da);
        }

        protected override void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
            // The final mask is applied only while the shape still exists: black leaves the
            // content fully shown, and transparent hides it.
            if (AnimationHelper.EnsureShapeNotDisposed(shape))
            {
                shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Transparent : Brushes.Black;
            }
        }

        protected override void InnerInitializeAttribute()
        {
            shape = GetShape(TargetElement);
            // The starting mask is the opposite of the final one, so an exit starts shown and an
            // entrance starts hidden.
            shape.Presenter.Content.OpacityMask = IsExit ? Brushes.Black : Brushes.Transparent;
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Disposing puts back a black, fully visible mask and drops the shape
                        // reference. The finally block still runs the base dispose if this throws.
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

    [AddIn("Animations.Blinds.CoreCreator")]
    sealed class BlindsAnimationCoreCreator : IAnimationCoreCreator
    {
        #region IAnimationCoreCreator 成员

        public IAnimationCore Create(Animation anim)
        {
            return new BlindsAnimationCore(anim);
        }

        /// <summary>
        /// Matches only the exact type "Blinds", and IsExit is left false on the cores created
        /// here.
        /// </summary>
        public bool IsSupport(Animation anim)
        {
            return anim.Type == "Blinds";
        }

        #endregion
    }
}
