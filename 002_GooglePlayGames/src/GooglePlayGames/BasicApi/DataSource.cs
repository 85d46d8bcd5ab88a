namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Source of the data being requested - from the local cache or from the network.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork comes first, so it is the default when unset.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
