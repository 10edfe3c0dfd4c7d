using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Direction of rotation.
	/// </summary>
	[Serializable]
	public enum RotaionDirection
	{
		/// <summary>
		/// Forward is 0, so it is the default value of an unset field.
		/// </summary>
		Forward = 0,
		Reverse = 1
	}
}
