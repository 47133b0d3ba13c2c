/*
 * Base for turning a UI selection into a document animation. Create resets Parameter to an empty
 * set and lets the subclass build the animation in InnerCreater while it writes into Parameter. It
 * then serialises Parameter into Paras and fills in a fresh GUID ID, the duration, trigger event,
 * repeat settings and sound from the descriptor. Parameter is only available during a Create call.
 */
using System;
using BelraRio.Documents;

namespace BelraRio.Animations
{
    abstract class AnimationModelCreator : IAnimationModelCreator
    {
        public abstract bool IsSupport(string type);

        protected AnimationParas Parameter { get; private set; }

        #region IAnimationModelCreator 成员

        public BelraRio.Documents.Animation Create(AnimationUIDescriptor descriptor)
        {
            Parameter = new AnimationParas(string.Empty);
            var animation = InnerCreater(descriptor);
            if (animation != null)
            {
                animation.Paras = this.Parameter.ToString();

                var condition = new BelraRio.Documents.AnimationCondition();
                condition.TriggerEvent = descriptor.FireWay;
                animation.ID = Guid.NewGuid().ToString();
                double duration = 0.0;
                // A failed parse leaves 0, so "1.5" gives 1.5 seconds and "abc" gives a
                // zero-length animation.
                double.TryParse(descriptor.Duration, out duration);
                animation.Duration = TimeSpan.FromSeconds(duration);
                animation.Condition = condition;

                if (!string.IsNullOrEmpty(descriptor.RepeatMode))
                {
                    int value;
                    // This writes into the RepeatBehavior object the subclass created, so
                    // InnerCreater must return an animation whose RepeatBehavior is not null
                    // whenever a repeat mode is given.
                    animation.RepeatBehavior.Type = ParseRepeat(descriptor.RepeatMode, out value);
                    animation.RepeatBehavior.RepeatCount = value;
                }
                else
                {
                    animation.RepeatBehavior = null;
                }

                if (!string.IsNullOrEmpty(descriptor.Sound))
                {
                    animation.Sound = this.ParseSound(descriptor.Sound);
                }
            }

            Parameter = null;

            return animation;
        }

        #endregion

        #region 私有方法
        public abstract Documents.Animation InnerCreater(AnimationUIDescriptor descriptor);
        /// <summary>
        /// A failed parse sets repeat to 0, which AnimationCore treats as repeat forever. "-1"
        /// yields PageClosed with value -1, and "3" yields Count with value 3.
        /// </summary>
        private Documents.RepeatType ParseRepeat(string mode, out int value)
        {
            value = 1;
            Documents.RepeatType type = Documents.RepeatType.Count;
            int repeat = 1;
            int.TryParse(mode, out repeat);

            switch (repeat)
            {
            case -1:
                type = Documents.RepeatType.PageClosed;
                break;
            default:
                break;
            }

            value = repeat;

            return type;
        }

        private BelraRio.Documents.Sound ParseSound(string name)
        {
            BelraRio.Documents.Sound sound = new BelraRio.Documents.Sound();
            sound.Name = name;
            sound.IsStart = true;
            sound.IsLoop = false;
            sound.IsStopBefore = false;
            return sound;
        }
        #endregion
    }
}
