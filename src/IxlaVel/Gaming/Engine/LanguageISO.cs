namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The ISO 639-2 language columns of the ISO data file.
	/// </summary>
	public enum LanguageISO
	{
		/// <summary>
		/// Two-letter ISO 639-1 code, such as "en"; not every language has one.
		/// </summary>
		BIT2 = 0,
		/// <summary>
		/// Three-letter code, such as "eng" ("deu", not "ger", for German).
		/// </summary>
		BIT3 = 1,
		/// <summary>
		/// English name, such as "English".
		/// </summary>
		Name = 2
	}
}
