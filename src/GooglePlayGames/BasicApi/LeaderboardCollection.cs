namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public collection.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The social collection.  This is an android only collection.
        /// </summary>
        Social = 2,
    }
}
