/// <summary>
/// Lists the ad providers with fixed values 0 to 2, and the supported ad sizes.
/// </summary>
public enum DefautActiveAd
{
    Admob = 0,
    Startapp = 1,
    Unity = 2
}

public enum AdsSize
{
    Banner,
    MediumRectangle,
    IABBanner,
    Leaderboard,
    SmartBanner
}
