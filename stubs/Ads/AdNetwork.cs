// Stands in for the ad networks' SDKs (AdMob, StartApp, Unity Ads): ads load at once, and each call writes one line to standard error.
using System;

public class AdNetwork : IAdService
{
    private readonly string _name;
    private bool _bannerLoaded;
    private bool _interstitialLoaded;

    public AdNetwork(string name)
    {
        _name = name;
    }

    private void Log(string text)
    {
        Console.Error.WriteLine("[ads " + _name.ToLowerInvariant() + "] " + text);
    }

    public void LoadBanner()
    {
        Log("load banner");
        _bannerLoaded = true;
        // The loaded event is raised inside LoadBanner itself, so its handlers run before this
        // call returns, while the networks' SDKs report a load only once the request completes.
        HF.AD.RaiseAdEvent(_name, AdEvent.BannerLoaded, this);
    }

    public void ShowBanner()
    {
        Log("show banner");
    }

    public void HideBanner()
    {
        Log("hide banner");
    }

    public void DestroyBanner()
    {
        Log("destroy banner");
        _bannerLoaded = false;
    }

    public bool IsBannerLoaded { get { return _bannerLoaded; } }

    public void LoadInterstitial()
    {
        Log("load interstitial");
        _interstitialLoaded = true;
        HF.AD.RaiseAdEvent(_name, AdEvent.InterstitialLoaded, this);
    }

    public void ShowIntestitial()
    {
        Log(_interstitialLoaded ? "show interstitial" : "show interstitial: none loaded");
        _interstitialLoaded = false;
    }

    public void HideInterstitial()
    {
        Log("hide interstitial");
    }

    public void DestroyInterstitial()
    {
        Log("destroy interstitial");
        _interstitialLoaded = false;
    }

    public bool IsInstitialLoaded { get { return _interstitialLoaded; } }
}
