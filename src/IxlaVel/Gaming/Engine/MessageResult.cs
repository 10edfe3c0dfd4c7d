using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Button chosen in a message box.
	/// </summary>
	[Serializable]
	public enum MessageResult
	{
		/// <summary>
		/// Values are explicit, and they do not line up with the MessageBoxStyle numbers.
		/// </summary>
		Yes = 0,
		No = 1,
		Ok = 2,
		Cancel = 3
	}
}
