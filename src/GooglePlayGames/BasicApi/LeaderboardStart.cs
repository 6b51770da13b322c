namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Show the top of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Show the player centric view
        /// </summary>
        PlayerCentered = 2,
    }
}
