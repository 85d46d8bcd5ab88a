/// <summary>
/// What an ad service reports through HF.AD.RaiseAdEvent.
/// </summary>
public enum AdEvent
{
    BannerLoaded,
    BannerFailedToLoad,
    InterstitialLoaded,
    InterstitialFailedToLoad,
    InterstitialClosed
}
