/*
 * Rocks a shape about its centre. PrepareAnimation puts a RotateTransform in front of the
 * content's existing render transform and registers it by name in Container. It then adds a linear
 * key-frame animation of the transform's Angle that swings to -range, back to 0, to +range and
 * back to 0. The range comes from the "range" parameter and falls back to 10.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Animations
{
    internal sealed class SeesawAnimationCore : AnimationCore
    {
        public SeesawAnimationCore(Animation anim) : base(anim)
        { }

        protected override void PrepareAnimation()
        {
            this.Children.Clear();

            IShape shape = GetShape(TargetElement);
            double width = shape.Presenter.Size.Width;
            double height = shape.Presenter.Size.Height;

            TransformGroup group = new TransformGroup();
            // The pivot is half the presenter size, so a 200 by 100 shape turns about (100, 50).
            RotateTransform rotate = new RotateTransform(0, width / 2, height / 2);
            group.Children.Add(rotate);
            // The old transform stays in the group so its effect is kept, and the rotation is
            // applied first because it is listed first.
            group.Children.Add(shape.Presenter.Content.RenderTransform);
            shape.Presenter.Content.RenderTransform = group;

            string name = "Seesaw_" + shape.Element.ID.Replace('-', '_');
            AnimationHelper.RegisterAnimationName(Container, name, rotate);

            double range = 10;
            // A missing or non-numeric value makes TryParse fail, and the default of 10 is
            // restored.
            if (!double.TryParse(Paras.GetValue("range"), out range))
                range = 10;

            DoubleAnimationUsingKeyFrames result = new DoubleAnimationUsingKeyFrames();
            result.Duration = CoreDuration;

            // With a 2000 ms CoreDuration and range 10, the angle reaches -10 at 500 ms, 0 at
            // 1000, 10 at 1500 and 0 at 2000.
            LinearDoubleKeyFrame keyframe1 = new LinearDoubleKeyFrame(-range,
                KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(CoreDuration.TotalMilliseconds * 1 / 4)));

            LinearDoubleKeyFrame keyframe2 = new LinearDoubleKeyFrame(0,
                KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(CoreDuration.TotalMilliseconds * 2 / 4)));

            LinearDoubleKeyFrame keyframe3 = new LinearDoubleKeyFrame(range,
                KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(CoreDuration.TotalMilliseconds * 3 / 4)));

            LinearDoubleKeyFrame keyframe4 = new LinearDoubleKeyFrame(0,
                KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(CoreDuration.TotalMilliseconds)));

            result.KeyFrames.Add(keyframe1);
            result.KeyFrames.Add(keyframe2);
            result.KeyFrames.Add(keyframe3);
            result.KeyFrames.Add(keyframe4);

            Storyboard.SetTargetName(result, name);
            Storyboard.SetTargetProperty(result, new PropertyPath(RotateTransform.AngleProperty));

            this.Children.Add(result);
        }
    }
}
