// Empty stand-ins for the platform plug-ins' types that the vendored files in 002_GooglePlayGames/src name
// (Play Games, Mobile Ads, the Android Play services bindings): declared so those files compile, nothing more.
using System;

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }
    public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface IConflictResolver { }
    public interface ISavedGameMetadata { }
}

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
    public class AdRequest { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> { }
    public class GoogleApiClient { }
    public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
