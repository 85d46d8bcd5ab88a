/*
 * Where a leaderboard listing begins, numbered from 1: top scores or centred on the player.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
