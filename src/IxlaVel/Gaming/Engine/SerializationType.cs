using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Format used to save data.
	/// </summary>
	[Serializable]
	public enum SerializationType
	{
		/// <summary>
		/// XML is 0, so it is the default of an unset field.
		/// </summary>
		XML = 0,
		Binary = 1
	}
}
