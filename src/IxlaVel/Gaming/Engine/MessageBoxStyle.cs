using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Buttons shown in a message box.
	/// </summary>
	[Serializable]
	public enum MessageBoxStyle
	{
		/// <summary>
		/// Explicit values keep serialized styles stable.
		/// </summary>
		YesNo = 0,
		Ok = 1,
		OkCancel = 2,
		YesOkNo = 3
	}
}
