namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for objects that are interested in discovering
    /// remote endpoints.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when the caller has discovered an endpoint that is
        /// available for connection and advertising.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when the endpoint is no longer available or reachable.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
