using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// How a menu item gets executed.
	/// </summary>
	[Serializable]
	public enum MenuExecutation
	{
		/// <summary>
		/// Both is its own value, not a bit combination of the other two.
		/// </summary>
		SelectionTap = 0,
		PitPoint = 1,
		Both = 2
	}
}
