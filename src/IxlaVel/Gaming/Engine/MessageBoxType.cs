using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Kind of message box.
	/// </summary>
	[Serializable]
	public enum MessageBoxType
	{
		/// <summary>
		/// Values are explicit and ordered from least to most severe.
		/// </summary>
		Information = 0,
		Warning = 1,
		Error = 2
	}
}
