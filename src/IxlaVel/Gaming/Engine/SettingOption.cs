namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Property a setting is applied to.
	/// </summary>
	public enum SettingOption
	{
		/// <summary>
		/// Value 2 is skipped, so Scale is 3.
		/// </summary>
		None = 0,
		Position = 1,
		Scale = 3
	}
}
