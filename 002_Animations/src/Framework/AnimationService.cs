/*
 * Keeps the active slide's animation list through the document manager and raises an event for
 * each change and play-state step. Add only inserts an animation not already present and Remove
 * only deletes one that is, so repeats change nothing and raise no event. Start raises Starting,
 * sets IsAnimating, then raises Started, and is skipped while already animating. OnInitialize
 * fetches the document manager, so it must run before Animations or any edit is used.
 */
using BelraRio.Documents;
using System;
using System.Collections.Generic;

namespace BelraRio.Framework
{
	[AddInAttribute("Workshop.SparesServices.AnimationService")]
	internal class AnimationService : SpareService, IAnimationService
	{
		private IDocumentManager docManager;

		public override string ID { get { return "AnimationService"; } }

		public IList<Animation> Animations
		{
			get
			{
				// Yields null when no slide is active.
				if (docManager.ActiveSlide != null)
					return docManager.ActiveSlide.Slide.Animations;
				return null;
			}
		}

		public bool IsAnimating { get; private set; }

		public event EventHandler<AnimationEventArgs> Added;
		public event EventHandler<AnimationEventArgs> Removed;
		public event EventHandler<AnimationModifyEventArgs> Modified;
		public event EventHandler Starting;
		public event EventHandler Started;
		public event EventHandler Stoped;

		public AnimationService()
			: base() { }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			docManager = Workshop.GetService<IDocumentManager>();
		}

		public void Add(Animation anim)
		{
			if (!Animations.Contains(anim))
			{
				Animations.Add(anim);
				OnAdded(this, new AnimationEventArgs(anim));
			}
		}

		public void Remove(Animation anim)
		{
			if (Animations.Contains(anim))
			{
				Animations.Remove(anim);
				OnRemoved(this, new AnimationEventArgs(anim));
			}
		}

		public void Modify(Animation oldAnim, Animation newAnim)
		{
			// Writes at the old item's index, so the new animation keeps its place in the order.
			Animations[Animations.IndexOf(oldAnim)] = newAnim;
			OnModified(this, new AnimationModifyEventArgs(oldAnim, newAnim));
		}

		public void Start()
		{
			if (!IsAnimating)
			{
				// Starting handlers still see IsAnimating false; Started handlers see it true.
				OnStarting(this, EventArgs.Empty);
				IsAnimating = true;
				OnStarted(this, EventArgs.Empty);
			}
		}

		public void Stop()
		{
			// Unlike Start there is no guard, so Stoped is raised even when nothing plays.
			IsAnimating = false;
			OnStoped(this, EventArgs.Empty);
		}

		private void OnAdded(object sender, AnimationEventArgs e)
		{
			// Each raiser checks for subscribers first, since invoking a null delegate throws.
			if (Added != null) Added(sender, e);
		}

		private void OnRemoved(object sender, AnimationEventArgs e)
		{
			if (Removed != null) Removed(sender, e);
		}

		private void OnModified(object sender, AnimationModifyEventArgs e)
		{
			if (Modified != null) Modified(sender, e);
		}

		private void OnStarting(object sender, EventArgs e)
		{
			if (Starting != null) Starting(sender, e);
		}

		private void OnStarted(object sender, EventArgs e)
		{
			if (Started != null) Started(sender, e);
		}

		public void OnStoped(object sender, EventArgs e)
		{
			if (Stoped != null) Stoped(sender, e);
		}
	}

	public class AnimationEventArgs : EventArgs
	{
		public Animation Animation { get; private set; }

		public AnimationEventArgs(Animation anim)
		{
			Animation = anim;
		}
	}

	public class AnimationModifyEventArgs : EventArgs
	{
		public Animation OldAnim { get; private set; }
		public Animation NewAnim { get; private set; }

		public AnimationModifyEventArgs(Animation oAnim, Animation nAnim)
		{
			OldAnim = oAnim;
			NewAnim = nAnim;
		}
	}
}
