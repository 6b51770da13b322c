using System;

namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate for the notification that an invitation has been received.
    /// </summary>
    /// <param name="shouldAutoAccept">Whether the game should automatically
    /// show the waiting room after receiving this invitation.</param>
    /// <param name="invitation">The invitation.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
