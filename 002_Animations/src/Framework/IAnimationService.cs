using BelraRio.Documents;
using System;
using System.Collections.Generic;

namespace BelraRio.Framework
{
	/// <summary>
	/// 动画服务接口
	/// </summary>
	public interface IAnimationService : ISpareService
	{
		/// <summary>
		/// 动画管理器
		/// </summary>
		IList<Animation> Animations { get; }

		/// <summary>
		/// 是否正在进行动画
		/// </summary>
		bool IsAnimating { get; }

		/// <summary>
		/// 添加一个动画
		/// </summary>
		/// <param name="anim"></param>
		void Add(Animation anim);

		/// <summary>
		/// 添加事件
		/// </summary>
		event EventHandler<AnimationEventArgs> Added;

		/// <summary>
		/// 移除一个动画
		/// </summary>
		/// <param name="anim"></param>
		void Remove(Animation anim);

		/// <summary>
		/// 移除事件
		/// </summary>
		event EventHandler<AnimationEventArgs> Removed;

		/// <summary>
		/// 修改一个动画
		/// </summary>
		/// <param name="oldAnim"></param>
		/// <param name="newAnim"></param>
		void Modify(Animation oldAnim, Animation newAnim);

		/// <summary>
		/// 修改事件
		/// </summary>
		event EventHandler<AnimationModifyEventArgs> Modified;

		/// <summary>
		/// 开始播放
		/// </summary>
		void Start();

		/// <summary>
		/// 开始播放时的事件(用于清除上一次动画)
		/// </summary>
		event EventHandler Starting;

		/// <summary>
		/// 开始播放时的事件
		/// </summary>
		event EventHandler Started;

		/// <summary>
		/// 停止播放
		/// </summary>
		void Stop();

		/// <summary>
		/// 停止播放时事件
		/// </summary>
		event EventHandler Stoped;
	}
}
