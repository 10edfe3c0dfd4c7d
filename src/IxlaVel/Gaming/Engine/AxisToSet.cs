namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Axis or combination of axes to work on.
	/// </summary>
	public enum AxisToSet
	{
		/// <summary>
		/// Single axes are 0 to 2, and combinations follow from 3 to 6.
		/// </summary>
		X = 0,
		Y = 1,
		Z = 2,
		XY = 3,
		XZ = 4,
		YZ = 5,
		XYZ = 6
	}
}
