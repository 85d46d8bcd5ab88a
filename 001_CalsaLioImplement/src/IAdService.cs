/// <summary>
/// One ad provider's contract: load, show, hide and destroy its banner and interstitial, and report
/// whether each is loaded.
/// </summary>
public interface IAdService
{
    void LoadBanner();
    void ShowBanner();
    void HideBanner();
    void DestroyBanner();
    bool IsBannerLoaded { get; }
    void LoadInterstitial();
    void ShowIntestitial();
    void HideInterstitial();
    void DestroyInterstitial();
    bool IsInstitialLoaded { get; }
}
