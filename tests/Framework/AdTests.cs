/*
 * Checks the ad facade HF.AD against a fake service that records the name of every call it gets,
 * so each test can read back which calls reached which service and in what order. Services are
 * attached under names or by type, one of them is made current, and calls and events go through
 * the facade. The class does not reset the framework between tests, and each test attaches its
 * services under its own name prefix.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests.Framework
{
    public class AdTests
    {
        /// <summary>
        /// Fake ad service: each method appends its own name to calls, and the two loaded flags
        /// only report whether the matching load call has been recorded.
        /// </summary>
        public class Ad : IAdService
        {
            public List<string> calls = new List<string>();
            public void LoadBanner() { calls.Add("LoadBanner"); }
            public void ShowBanner() { calls.Add("ShowBanner"); }
            public void HideBanner() { calls.Add("HideBanner"); }
            public void DestroyBanner() { calls.Add("DestroyBanner"); }
            public bool IsBannerLoaded { get { return calls.Contains("LoadBanner"); } }
            public void LoadInterstitial() { calls.Add("LoadInterstitial"); }
            public void ShowIntestitial() { calls.Add("ShowIntestitial"); }
            public void HideInterstitial() { calls.Add("HideInterstitial"); }
            public void DestroyInterstitial() { calls.Add("DestroyInterstitial"); }
            public bool IsInstitialLoaded { get { return calls.Contains("LoadInterstitial"); } }
        }

        /// <summary>
        /// An empty subclass, so the type-keyed Attach, GetAd and Active overloads have a distinct
        /// type to find.
        /// </summary>
        public class TypedAd : Ad { }

        [Fact]
        public void AdCallsGoToTheCurrentService()
        {
            var ad = new Ad();
            HF.AD.AttachAndActive("job.ad", ad);
            // Nothing has been loaded yet, so the flag forwarded from the fake must be false.
            Assert.False(HF.AD.IsBannerLoaded);
            HF.AD.LoadBanner();
            // The facade's LoadInstitial is expected to reach the service's LoadInterstitial, as
            // the recorded names below show.
            HF.AD.LoadInstitial();
            HF.AD.ShowBanner();
            HF.AD.HideBanner();
            HF.AD.ShowIntestitial();
            Assert.True(HF.AD.IsBannerLoaded && HF.AD.IsInstitialLoaded);
            Assert.Equal("LoadBanner LoadInterstitial ShowBanner HideBanner ShowIntestitial", string.Join(" ", ad.calls));
        }

        [Fact]
        public void NamesKeepTheirFirstServiceAndUnknownNamesFindNothing()
        {
            Ad first = new Ad(), second = new Ad(), typed = new TypedAd();
            HF.AD.Attach("names.a", first);
            HF.AD.Attach("names.b", second);
            // The name names.a already holds first, so this attach keeps first under it and only
            // makes first current, which the next assert checks.
            HF.AD.AttachAndActive("names.a", second);
            Assert.Same(first, HF.AD.Current);
            HF.AD.Active("names.b");
            HF.AD.ShowBanner();
            Assert.Equal(new[] { "ShowBanner" }, second.calls);
            // Activating an unknown name leaves no current service rather than keeping names.b.
            HF.AD.Active("names.none");
            Assert.Null(HF.AD.Current);
            Assert.Null(HF.AD.GetAd("names.none"));

            // Attached by its type with no name, then found and made current by that type.
            HF.AD.Attach(typed);
            Assert.Same(typed, HF.AD.GetAd<TypedAd>());
            HF.AD.Active<TypedAd>();
            Assert.Same(typed, HF.AD.Current);
        }

        [Fact]
        public void AdEventsReachTheirHandlersUntilRemoved()
        {
            HF.AD.Attach("events.ad", new Ad());
            var got = new List<string>();
            // one records the sender it was given and two only its own name, so the log shows both
            // order and sender.
            EventHandler one = (s, e) => got.Add("one:" + s), two = (s, e) => got.Add("two");
            HF.AD.AddEventHandler("events.ad", AdEvent.BannerLoaded, one);
            HF.AD.AddEventHandler("events.ad", AdEvent.BannerLoaded, two);
            // A handler added under a name with no service attached is never called, and raising
            // that name adds nothing.
            HF.AD.AddEventHandler("events.none", AdEvent.BannerLoaded, one);
            HF.AD.RaiseAdEvent("events.ad", AdEvent.BannerLoaded, "s");
            // No handler waits for InterstitialLoaded, so this raise adds nothing.
            HF.AD.RaiseAdEvent("events.ad", AdEvent.InterstitialLoaded);
            HF.AD.RaiseAdEvent("events.none", AdEvent.BannerLoaded);
            Assert.Equal("one:s two", string.Join(" ", got));

            // Removing one leaves two, so the next raise logs two; removing two then leaves
            // nothing to log.
            HF.AD.RemoveEventHandler("events.ad", AdEvent.BannerLoaded, one);
            HF.AD.RaiseAdEvent("events.ad", AdEvent.BannerLoaded);
            HF.AD.RemoveEventHandler("events.ad", AdEvent.BannerLoaded, two);
            HF.AD.RaiseAdEvent("events.ad", AdEvent.BannerLoaded);
            HF.AD.AddEventHandler("events.ad", AdEvent.BannerLoaded, two);
            // Without a handler argument every handler of that event is removed, so two, just
            // added again, does not run.
            HF.AD.RemoveEventHandler("events.ad", AdEvent.BannerLoaded);
            HF.AD.RaiseAdEvent("events.ad", AdEvent.BannerLoaded);
            HF.AD.AddEventHandler("events.ad", AdEvent.InterstitialClosed, one);
            // Clearing the name drops the handlers of all its events, here InterstitialClosed.
            HF.AD.ClearEventHandler("events.ad");
            HF.AD.RaiseAdEvent("events.ad", AdEvent.InterstitialClosed);
            // Since the first check only one more two was logged, from the raise that followed the
            // removal of one.
            Assert.Equal("one:s two two", string.Join(" ", got));
        }
    }
}
