using BelraRio.Documents;
using System;
using System.Windows.Media.Animation;

namespace BelraRio.Framework
{
	/// <summary>
	/// 动画内核接口
	/// </summary>
	public interface IAnimationCore : IDisposable
	{
		/// <summary>
		/// ID
		/// </summary>
		string ID { get; set; }

		/// <summary>
		/// 获取设置空白时间
		/// </summary>
		TimeSpan? BeginTime { get; set; }

		/// <summary>
		/// 获取设置核心动画的动画时间
		/// </summary>
		TimeSpan CoreDuration { get; set; }

		/// <summary>
		/// 获取动画的结束时间
		/// </summary>
		TimeSpan EndTime { get; }

		/// <summary>
		/// 此内核对应的动画
		/// </summary>
		Animation Animation { get; }

		/// <summary>
		/// 子级的动画
		/// </summary>
		TimelineCollection Children { get; }

		/// <summary>
		/// 优先级初始化
		/// </summary>
		bool PriorityInitialize { get; }

		/// <summary>
		/// 动画完成事件
		/// </summary>
		event EventHandler Completed;

		/// <summary>
		/// 内核初始化函数
		/// </summary>
		void Initialize(IShapeSlide slide);

		void InitializeAttribute();

		void StartAnimation();

		void PauseAnimation();

		void StopAnimation();
	}
}
