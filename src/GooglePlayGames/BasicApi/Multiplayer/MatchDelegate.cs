namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate for the notification that a match has been received.
    /// </summary>
    /// <param name="match">Match.</param>
    /// <param name="shouldAutoLaunch">Whether the game should automatically launch
    /// the match. This happens when the user accepts a multiplayer notification,
    /// and the game is expected to go directly into the game (without showing any UI).</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
