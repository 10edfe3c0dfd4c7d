using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Area of the screen used as a touch zone.
	/// </summary>
	[Serializable]
	public enum ScreenTouchZoneType
	{
		/// <summary>
		/// None is 0, so an unset field means no zone is used.
		/// </summary>
		None = 0,
		Horizontal = 1,
		HorizontalLeft = 2,
		HorizontalRight = 3,
		Vertical = 4,
		VerticalBottam = 5,
		VerticalTop = 6,
		/// <summary>
		/// Corner zones come after the edge zones, at values 7 to 10.
		/// </summary>
		TopLeftCorner = 7,
		TopRightCorner = 8,
		BottomLeftCorner = 9,
		BottomRightCorner = 10
	}
}
