namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Status codes for initializing the Nearby Connections API.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Success is 0, so an unset status reads as success.
        /// </summary>
        Success = 0,
        VersionUpdateRequired = 1,
        InternalError = 2
    }
}
