using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Reference used for the border of a touch zone.
	/// </summary>
	[Serializable]
	public enum TouchZoneBorderBase
	{
		/// <summary>
		/// None is 0, so an unset field means no border reference.
		/// </summary>
		None = 0,
		ScreenSize = 1,
		RectSize = 2
	}
}
