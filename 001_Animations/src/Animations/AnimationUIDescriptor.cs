/*
 * Carries the string values chosen in the animation UI. AnimationModelCreator.Create parses
 * Duration as seconds and RepeatMode as an integer.
 */
using System;

namespace BelraRio.Animations
{
    sealed class AnimationUIDescriptor
    {
        #region 动画参数
        public string Type { get; set; }

        public string RepeatMode { get; set; }

        public string FireWay { get; set; }

        public string Sound { get; set; }

        public string Parameter { get; set; }

        public string Duration { get; set; }
        #endregion
    }
}
