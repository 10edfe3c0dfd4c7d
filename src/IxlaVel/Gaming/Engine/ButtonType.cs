using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// How a button detects a touch.
	/// </summary>
	[Serializable]
	public enum ButtonType
	{
		/// <summary>
		/// Values are explicit, so serialized buttons keep their detection mode.
		/// </summary>
		Ray = 0,
		Rect = 1
	}
}
