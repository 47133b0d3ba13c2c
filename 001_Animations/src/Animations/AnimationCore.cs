/*
 * Wraps a document animation as a WPF Storyboard that plays on a slide's content element. The
 * constructor copies the ID, duration, trigger event and parameters from the Documents.Animation,
 * maps its repeat settings and creates a MediaPlayer for an optional sound. Initialize must run
 * before StartAnimation, because it supplies the Container that the storyboard is begun, paused
 * and stopped against. StartAnimation lets the subclass fill the storyboard in PrepareAnimation,
 * starts the sound and then begins. Completion is routed to OnAnimationCoreCompleted, and Dispose
 * stops playback and drops the references.
 */
using System;
using BelraRio.Documents;
using BelraRio.Framework;

using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Animations
{
    abstract class AnimationCore : Storyboard, IAnimationCore, IDisposable
    {
        public AnimationCore(Documents.Animation animation)
        {
            ID = animation.ID;
            CoreDuration = animation.Duration;
            TargetElement = animation.TargetElement;

            if (animation.Condition != null)
            {
                TriggerEvent = animation.Condition.TriggerEvent;
            }

            Paras = new AnimationParas(animation.Paras);

            // Must be assigned before PrepareRepeatBehavior runs, because that method reads this
            // property rather than the constructor argument.
            this.Animation = animation;

            PrepareRepeatBehavior();

            // HoldEnd keeps the animated properties at their final values after the storyboard
            // finishes instead of reverting them.
            this.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;

            // for play music
            player = new MediaPlayer();
            player.MediaEnded += new EventHandler(Player_MediaEnded);
            player.MediaFailed += new EventHandler<ExceptionEventArgs>(Player_MediaFailed);

        }
        #region 变量

        #region IAnimationCore 成员

        public Documents.Animation Animation { get; private set; }

        protected FrameworkElement Container { get; set; }

        protected IShapeSlide ShapeSlide { get; set; }

        protected AnimationParas Paras { get; private set; }

        public string ID { get; set; }

        public string TargetElement { get; set; }

        public string TriggerEvent { get; set; }

        public TimeSpan CoreDuration { get; set; }

        /// <summary>
        /// Forever-repeating storyboards report zero. Otherwise the result is the begin offset
        /// (zero when unset) plus one CoreDuration, so BeginTime 2 s with CoreDuration 3 s gives 5
        /// s.
        /// </summary>
        public TimeSpan EndTime
        {
            get
            {
                if (this.RepeatBehavior == RepeatBehavior.Forever)
                {
                    return TimeSpan.Zero;
                }
                else
                {
                    return this.BeginTime == null ? TimeSpan.Zero + CoreDuration : this.BeginTime.Value + CoreDuration;
                }
            }
        }

        public virtual bool PriorityInitialize
        {
            get { return false; }
        }
        #endregion
        #endregion

        #region 公有方法
        /// <summary>
        /// Each call attaches another Completed handler, so OnAnimationCoreCompleted runs once for
        /// every Initialize call made on this instance.
        /// </summary>
        public void Initialize(IShapeSlide slide)
        {
            ShapeSlide = slide;

            Container = ShapeSlide.Content;

            this.Completed += new EventHandler(AnimationCoreCompleted);
        }

        #region IDisposable 成员

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
        /// <summary>
        /// Cleanup runs only on the first call with disposing true. The flag is set even when
        /// disposing is false, so later calls do nothing. The Completed removal works because
        /// delegates to the same instance method compare equal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    StopAnimation();
                    RemoveMediaAnimation();
                    this.Children.Clear();
                    this.Completed -= new EventHandler(AnimationCoreCompleted);
                    Container = null;
                    ShapeSlide = null;
                    Animation = null;
                    Paras = null;
                }
            }

            this.disposed = true;
        }


        /// <summary>
        /// PrepareAnimation runs on every start so the subclass builds the children before Begin.
        /// Passing true makes the storyboard controllable, which PauseAnimation and StopAnimation
        /// rely on when they address the same Container.
        /// </summary>
        public void StartAnimation()
        {
            PrepareAnimation();

            AttachMediaAniamtion();

            this.Begin(Container, true);

        }

        protected abstract void PrepareAnimation();
        public void PauseAnimation()
        {
            this.Pause(Container);
        }

        public void StopAnimation()
        {
            this.Stop(Container);
        }

        public void InitializeAttribute()
        {
            InnerInitializeAttribute();
        }
        #endregion

        #region 重载

        protected virtual void OnAnimationCoreCompleted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 用于需要对动画元素的某些特效属性进行初始化的场合
        /// </summary>
        protected virtual void InnerInitializeAttribute()
        {

        }

        #endregion
        #region 私有方法


        void AnimationCoreCompleted(object sender, EventArgs e)
        {
            OnAnimationCoreCompleted(sender, e);
        }

        /// <summary>
        /// With no document repeat settings, or an unlisted type, the storyboard keeps its default
        /// single run. A count of 3 runs three times, while a count of 0 and PageClosed both map to
        /// Forever.
        /// </summary>
        private void PrepareRepeatBehavior()
        {
            if (Animation.RepeatBehavior != null)
            {
                switch (Animation.RepeatBehavior.Type)
                {
                    case RepeatType.Count:
                        {
                            bool forever = Animation.RepeatBehavior.RepeatCount == 0;
                            this.RepeatBehavior = forever ? RepeatBehavior.Forever : new RepeatBehavior(Animation.RepeatBehavior.RepeatCount);
                            break;
                        }
                    case RepeatType.Duration:
                        {
                            this.RepeatBehavior = new RepeatBehavior(Animation.RepeatBehavior.Duration);
                            break;
                        }
                    case RepeatType.PageClosed:
                        {
                            this.RepeatBehavior = RepeatBehavior.Forever;
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        protected BelraRio.Framework.IShape GetShape(string id)
        {
            return AnimationHelper.GetShape(id, this.ShapeSlide);
        }
        #endregion

        #region 播放动画相关音乐

        /// <summary>
        /// Nothing plays when there is no sound, when the player was already released (after a
        /// playback ended or failed, or after Dispose), or when the name is empty, "None" or
        /// "Stop". These name comparisons are case-sensitive. Otherwise the name is resolved to an
        /// audio resource path and opened.
        /// </summary>
        void AttachMediaAniamtion()
        {
            Sound sound = this.Animation.Sound;
            if (sound == null || player == null)
                return;
            if (String.IsNullOrEmpty(sound.Name) || string.Compare(sound.Name, "None") == 0 || string.Compare(sound.Name, "Stop") == 0)
            {
                return;
            }
            var url = ResourceHelper.GetResource(ResourceType.Audio, sound.Name);
            player.Open(new Uri(url));
            player.Play();
        }

        /// <summary>
        /// Setting the field to null turns later calls here and in AttachMediaAniamtion into
        /// no-ops, so each instance plays its sound at most once.
        /// </summary>
        void RemoveMediaAnimation()
        {
            if (player != null)
            {
                player.MediaEnded -= new EventHandler(Player_MediaEnded);
                player.MediaFailed -= new EventHandler<ExceptionEventArgs>(Player_MediaFailed);
                player.Close();
                player = null;
            }
        }


        void Player_MediaFailed(object sender, ExceptionEventArgs e)
        {
            RemoveMediaAnimation();
        }

        void Player_MediaEnded(object sender, EventArgs e)
        {
            RemoveMediaAnimation();
        }

        bool disposed = false;
        MediaPlayer player;
        #endregion
        #region IAnimationCore 成员


        /// <summary>
        /// These pass straight through to the inherited Storyboard members, so callers holding only
        /// IAnimationCore can schedule the storyboard, add children and observe completion.
        /// </summary>
        TimeSpan? IAnimationCore.BeginTime
        {
            get
            {
                return this.BeginTime;
            }
            set
            {
                this.BeginTime = value;
            }
        }

        TimelineCollection IAnimationCore.Children
        {
            get { return this.Children; }
        }

        event EventHandler IAnimationCore.Completed
        {
            add { this.Completed += value; }
            remove { this.Completed -= value; }
        }

        #endregion
    }
}
