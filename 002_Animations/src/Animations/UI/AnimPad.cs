/*
 * Declares what an animation pad offers: the listed animations and their selection, the animation
 * types it can add, flags for which commands are enabled, play state, and events for each user
 * action. PropertyInputedArgs carries a request for a typed value to a handler, and
 * IAnimationDescriptor describes each supported animation type for grouping, sorting, thumbnails
 * and per-shape support.
 */
using BelraRio.Documents;
using BelraRio.Framework;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Animations
{
	public interface IAnimPad : IPad
	{
		IEnumerable<Animation> Animations { get; }

		int AnimationCount { get; }

		IEnumerable<Animation> SelectedAnimation { get; set; }

		int SelectCount { get; }

		Animation CurrentAnimation { get; }

		IEnumerable<IAnimationDescriptor> SupportTypes { get; set; }

		bool IsModifyMode { get; set; }

		bool CanOperate { get; set; }

		bool IsDeleteEnabled { get; set; }

		bool IsStartEnabled { get; set; }

		bool IsStopEnabled { get; set; }

		bool IsPlaying { get; }

		event EventHandler Added;

		event EventHandler<AnimDataChangeEventArgs> Modified;

		event EventHandler Removed;

		event EventHandler Starting;

		event EventHandler Started;

		event EventHandler Stopped;

		event EventHandler<PropertyInputedArgs> Inputed;

		event EventHandler SelectedAnimationChanged;

		void Add(Animation anim);

		void Remove(Animation anim);

		void Modify(Animation oAnim, Animation nAnim);

		void ChangePosition(Animation animation, int offset);

		void Clear();

		void Play();

		void Stop();

		void Update(bool isPlaying, bool isAnimating);

		void Focus();
	}

	/// <summary>
	/// Handlers answer by setting Result; each set raises ResultChanged, so the requester can also
	/// learn of an answer given later.
	/// </summary>
	public class PropertyInputedArgs : EventArgs
	{
		private string result;
		public string Type { get; private set; }
		public event EventHandler ResultChanged;
		public PropertyInputedArgs(string type) { Type = type; }

		public string Result
		{
			get { return this.result; }
			set
			{
				// Fires on every assignment, even when the value is unchanged.
				this.result = value;
				OnResultChanged(this, EventArgs.Empty);
			}
		}
		private void OnResultChanged(object sender, EventArgs e)
		{
			if (this.ResultChanged != null) this.ResultChanged(sender, e);
		}
	}

	public interface IAnimationDescriptor
	{
		string Group { get; }

		string Title { get; }

		string Type { get; }

		int SortIndex { get; }

		ImageSource Thumbnail { get; }

		ImageSource MiniThumbnail { get; }

		bool IsSupport(ShapeElement shape);
	}
}
