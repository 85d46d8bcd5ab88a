namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// A listener for endpoint discovery events.
    /// </summary>
    public interface IDiscoveryListener
    {
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// A lost endpoint is reported by its ID only, without its full details.
        /// </summary>
        void OnEndpointLost(string lostEndpointId);
    }
}
