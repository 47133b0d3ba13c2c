/*
 * Grows a shape from nothing by animating a named ScaleTransform from 0 to the "scale" parameter
 * on both axes over CoreDuration. The transform is placed ahead of the content's existing
 * transform.
 */
using BelraRio.Documents;
using System.Windows.Media.Animation;
using System;
using BelraRio.Framework;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Animations
{
    internal sealed class ScaleAnimationCore : AnimationCore
    {
        public ScaleAnimationCore(Documents.Animation anim)
            : base(anim)
        {
        }

        protected override void PrepareAnimation()
        {
            this.Children.Clear();
            var shape = GetShape(TargetElement);

            var size = shape.Presenter.Size;
            double width = size.Width;
            double height = shape.Presenter.Size.Height;

            var tg = new TransformGroup();
            // Starting at scale 0 collapses the content to a point at half its presenter size, so
            // it stays invisible until the scale animates up.
            var rt = new ScaleTransform(0, 0, width / 2, height / 2);
            tg.Children.Add(rt);
            tg.Children.Add(shape.Presenter.Content.RenderTransform);
            shape.Presenter.Content.RenderTransform = tg;

            string name = "Scale_" + shape.Element.ID.Replace('-', '_');

            AnimationHelper.RegisterAnimationName(this.Container, name, rt);


            DoubleAnimation daX = new DoubleAnimation();
            daX.Duration = CoreDuration;
            daX.From = 0;
            daX.To = Convert.ToDouble(Paras.GetValue("scale"));

            Storyboard.SetTargetName(daX, name);
            Storyboard.SetTargetProperty(daX,
                new PropertyPath(ScaleTransform.ScaleXProperty));
            Children.Add(daX);

            // Y gets its own animation to the same value, so the growth stays uniform.
            DoubleAnimation daY = new DoubleAnimation();
            daY.Duration = CoreDuration;
            daY.From = 0;
            daY.To = Convert.ToDouble(Paras.GetValue("scale"));
            Storyboard.SetTargetName(daY, name);
            Storyboard.SetTargetProperty(daY,
                new PropertyPath(ScaleTransform.ScaleYProperty));


            Children.Add(daY);
        }
    }
}
