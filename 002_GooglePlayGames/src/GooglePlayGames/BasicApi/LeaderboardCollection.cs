namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The type of player collection for reading/showing leaderboards.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The values start at 1, so default(LeaderboardCollection) is not a named member.
        /// </summary>
        Public = 1,
        Social = 2
    }
}
