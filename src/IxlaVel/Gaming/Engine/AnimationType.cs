using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Type of animation.
	/// </summary>
	public enum AnimationType
	{
		/// <summary>
		/// Explicit values keep serialized choices stable.
		/// </summary>
		Fixed = 0,
		Regular = 1
	}
}
