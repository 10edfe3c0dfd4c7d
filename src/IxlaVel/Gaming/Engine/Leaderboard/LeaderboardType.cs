namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Types of Leaderboard available.
    /// </summary>
    public enum LeaderboardType
    {
        /// <summary>
        /// To show highest score in descending order.
        /// </summary>
		Score = 0x00,
        /// <summary>
		/// To show highest time in descending order.
        /// </summary>
		Time = 0x01
    }
}
