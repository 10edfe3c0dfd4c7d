namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The ISO 3166-1 country columns of the ISO data file.
	/// </summary>
	public enum CountryISO
	{
		/// <summary>
		/// Two-letter code, such as "US".
		/// </summary>
		BIT2 = 0,
		/// <summary>
		/// Three-letter code, such as "USA".
		/// </summary>
		BIT3 = 1,
		/// <summary>
		/// Three-digit code, such as "840".
		/// </summary>
		Numeric = 2,
		/// <summary>
		/// English short name, such as "United States".
		/// </summary>
		Name = 3
	}
}
