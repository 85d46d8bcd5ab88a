/*
 * Keeps ad services under a name, or under their type T in the generic overloads, and makes one of
 * them Current through Active or AttachAndActive. The banner and interstitial members repeat
 * IAdService's without an ad name. EventHandler delegates are filed per ad name and AdEvent.
 * RaiseAdEvent passes them an optional sender and EventArgs, both null by default. The Remove and
 * Clear calls drop one handler, one event's handlers, or all of one ad's handlers.
 */
using System;

public interface IAdManager
{
    void Attach<T>(T ads) where T : IAdService;
    void AttachAndActive<T>(T ads) where T : IAdService;
    void Attach(string adName, IAdService ads);
    void AttachAndActive(string adName, IAdService ads);
    void Active(string adName);
    void Active<T>();
    IAdService GetAd(string adName);
    T GetAd<T>() where T : IAdService;
    IAdService Current { get; }
    void LoadBanner();
    void ShowBanner();
    void HideBanner();
    void DestroyBanner();
    bool IsBannerLoaded { get; }
    void LoadInstitial();
    void ShowIntestitial();
    void HideInterstitial();
    void DestroyInterstitial();
    bool IsInstitialLoaded { get; }
    void RaiseAdEvent(string adName, AdEvent evt, object sender = null, EventArgs args = null);
    void RaiseAdEvent<T>(AdEvent evt, object sender = null, EventArgs args = null) where T : IAdService;
    void AddEventHandler(string adName, AdEvent evt, EventHandler handler);
    void AddEventHandler<T>(AdEvent evt, EventHandler handler) where T : IAdService;
    void RemoveEventHandler(string adName, AdEvent evt, EventHandler handler);
    void RemoveEventHandler<T>(AdEvent evt, EventHandler handler) where T : IAdService;
    void RemoveEventHandler(string adName, AdEvent evt);
    void RemoveEventHandler<T>(AdEvent evt) where T : IAdService;
    void ClearEventHandler(string adName);
    void ClearEventHandler<T>() where T : IAdService;
}
