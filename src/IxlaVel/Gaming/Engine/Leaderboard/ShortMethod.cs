namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Order in which leaderboard entries are sorted.
    /// </summary>
    public enum ShortMethod
    {
		/// <summary>
		/// Ascending is 0, so it is the default of an unset field.
		/// </summary>
		Ascending = 0x00,
		Descending = 0x01
    }
}
