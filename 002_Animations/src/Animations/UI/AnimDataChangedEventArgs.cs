/*
 * Event data naming which animation setting changed and its new text value, with an optional
 * replacement Animation.
 */
using BelraRio.Documents;
using System;

namespace BelraRio.Animations
{
	public class AnimDataChangeEventArgs : EventArgs
	{
		public AnimDataChangeEventArgs() { }
		public AnimDataChangeEventArgs(AnimDataChangeType type, string value)
			: this()
		{
			Type = type;
			NewValue = value;
		}

		public AnimDataChangeType Type { get; private set; }

		public string NewValue { get; private set; }

		/// <summary>
		/// Settable at any time, unlike Type and NewValue, which only the two-argument constructor
		/// fills.
		/// </summary>
		public Animation NewAnimation { get; set; }
	}

	public enum AnimDataChangeType
	{
		Type,
		Firway,
		Duration,
		Sound,
		Parameter,
		Repeat,
		Up,
		Down
	}
}
