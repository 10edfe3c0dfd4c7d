namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// How a setting value is applied.
	/// </summary>
	public enum SettingMode
	{
		/// <summary>
		/// Addition is 0, so it is the default of an unset field.
		/// </summary>
		Addition = 0,
		Subtraction = 1
	}
}
