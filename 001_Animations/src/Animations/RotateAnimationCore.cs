/*
 * Spins a shape by animating a named RotateTransform from 0 to the "angle" parameter over
 * CoreDuration. The transform is placed ahead of the content's existing transform.
 */
using BelraRio.Documents;
using System.Windows.Media.Animation;
using System;
using BelraRio.Framework;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Animations
{
    internal sealed class RotateAnimationCore : AnimationCore
    {

        public RotateAnimationCore(Documents.Animation animation) : base(animation) { }

        protected override void PrepareAnimation()
        {

            this.Children.Clear();
            IShape shape = GetShape(TargetElement);

            var size = shape.Presenter.Size;
            double width = size.Width;
            double height = shape.Presenter.Size.Height;

            TransformGroup tg = new TransformGroup();
            // Centered on half the presenter size and placed first in the group, the rotation
            // turns the content about its own middle before the existing transform positions it.
            RotateTransform rt = new RotateTransform(0, width / 2, height / 2);
            tg.Children.Add(rt);
            tg.Children.Add(shape.Presenter.Content.RenderTransform);
            shape.Presenter.Content.RenderTransform = tg;

            string name = "Rotate_" + shape.Element.ID.Replace('-', '_');

            AnimationHelper.RegisterAnimationName(this.Container, name, rt);

            double angle = 360;
            // Falls back to a full 360° turn when the parameters are empty or angle fails to parse
            // under the current culture. For example, "90" gives a quarter turn.
            if (!string.IsNullOrEmpty(Paras.ToString()))
            {
                if (!double.TryParse(Paras.GetValue("angle"), out angle))
                    angle = 360;
            }

            DoubleAnimation rotate = new DoubleAnimation();
            rotate.Duration = CoreDuration;
            rotate.From = 0;
            rotate.To = angle;


            Storyboard.SetTargetName(rotate, name);
            Storyboard.SetTargetProperty(rotate,
                new PropertyPath(RotateTransform.AngleProperty));


            Children.Add(rotate);
        }
    }
}
