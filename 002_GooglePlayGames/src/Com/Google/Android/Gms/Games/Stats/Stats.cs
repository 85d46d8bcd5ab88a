/*
 * Declares a player stats loader that returns a pending result, and the result type that exposes
 * the loaded PlayerStats alongside the Status it inherits from Result.
 */
using Com.Google.Android.Gms.Common;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
