namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback interface implemented by those who are interested in 
    /// receiving messages from remote endpoints.
    /// </summary>
    public interface IMessageListener {
        /// <summary>
        /// Raises the message received event.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived (string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Raises the remote endpoint disconnected event.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected (string remoteEndpointId);
    }
}
