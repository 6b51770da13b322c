using System;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Client used for requesting tokens and Auth Code.
    /// </summary>
    /// <remarks> Can only be used after a user is authenticated. </remarks>
    internal interface TokenClient
    {
        /// <summary>
        /// Returns the email directly rather than through a callback. Like every member here, it
        /// needs an authenticated user.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Returns the user's email used in the current session, asynchronously.
        /// </summary>
        /// <param name="callback">Callback.  The first parameter is the status of the
        /// operation, and the second is a string which contains the email address.
        /// If the status is not Success, then a null email will be returned.</param>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Gets the OAuth 2.0 access token for the currently authenticated
        /// account.
        /// </summary>
        /// <remarks>
        /// When requesting an OAuth 2.0 access token, provide the set of scopes you
        /// wish to request for the access token, but do not include the prefix
        /// "oauth2:" or a space separated list of scopes. This method takes care of
        /// requesting the specified scopes with the prefix "oauth2:" and scope
        /// delimiter whitespace.
        /// </remarks>
        /// <returns>The OAuth 2.0 access token.</returns>
        string GetAccessToken();

        /// <summary>
        /// Gets the OAuth 2.0 ID token for the currently authenticated account.
        /// </summary>
        /// <remarks>
        /// The server client ID is required by the backend.  It should be generated
        /// in the developer console.  This method also automatically requests the
        /// PlusLoginScope and Email scope.
        /// </remarks>
        /// <param name="serverClientId">Server client identifier to use for obtaining the token.</param>
        /// <param name="idTokenCallback">Callback for receiving the ID token.  This will
        /// be called with null if there is an error generating a token.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>
        /// Sets the rationale to use when consent is asked.
        /// </summary>
        /// <remarks>Android only and does nothing on other platforms.</remarks>
        /// <param name="rationale">The message to show to users when consent is being asked.</param>
        void SetRationale(string rationale);
    }
}
