/// <summary>
/// Holds leaderboard ids for the classic, timing, total and quest boards and five achievement ids
/// as compile-time string constants; GameMode, declared beside them, numbers its difficulties from
/// Easy at 0 to Hardcore at 3.
/// </summary>
public static class LeaderboardIds
{
    public const string leaderboard_pc_classic = "YOUR_LEADERBOARD_PC_CLASSIC_ID";
    public const string leaderboard_timing = "YOUR_LEADERBOARD_TIMING_ID";
    public const string leaderboard_total = "YOUR_LEADERBOARD_TOTAL_ID";
    public const string leaderboard_quest = "YOUR_LEADERBOARD_QUEST_ID";


    public const string achievement_professional = "YOUR_ACHIEVEMENT_PROFESSIONAL_ID";
    public const string achievement_hunter = "YOUR_ACHIEVEMENT_HUNTER_ID";
    public const string achievement_good = "YOUR_ACHIEVEMENT_GOOD_ID";
    public const string achievement_nice_finder = "YOUR_ACHIEVEMENT_NICE_FINDER_ID";
    public const string achievement_god = "YOUR_ACHIEVEMENT_GOD_ID";

}

public enum GameMode
{
    Easy = 0,
    Normal,
    Hard,
    Hardcore
}
