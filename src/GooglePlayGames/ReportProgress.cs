namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// Progresscallback for the reportprogress method of the achievements client
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
