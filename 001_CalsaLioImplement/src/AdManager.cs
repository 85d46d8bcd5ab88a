/*
 * Keeps a registry of ad services keyed by name, one of which is the current service that the
 * banner and interstitial calls forward to. Each service is wrapped with its own table of event
 * handlers, so handlers are added, removed and raised per service name. The generic overloads turn
 * a type into a name. Attaching uses the full name of the runtime type, while lookups use the full
 * name of the type argument, so they match only when that argument is the concrete type that was
 * attached.
 */
using System;
using System.Collections.Generic;

namespace CalsaLio.Implement
{
    internal class AdManager : IAdManager
    {
        /// <summary>
        /// Static, so every AdManager instance shares one registry and one set of handlers, though
        /// Current is held per instance.
        /// </summary>
        static IDictionary<string, AdService> _adServices = new Dictionary<string, AdService>();

        public void Attach<T>(T ads) where T : IAdService
        {
            Attach(ads.GetType().FullName, ads);
        }

        public void AttachAndActive<T>(T ads) where T : IAdService
        {
            AttachAndActive(ads.GetType().FullName, ads);
        }

        /// <summary>
        /// A name already present keeps its first service, and the new one is ignored.
        /// </summary>
        public void Attach(string adName, IAdService ads)
        {
            if(!_adServices.ContainsKey(adName))
                _adServices.Add(adName, new AdService(ads));
        }

        /// <summary>
        /// For a name already present, the stored service becomes current, not the one passed in.
        /// </summary>
        public void AttachAndActive(string adName, IAdService ads)
        {
            if(!_adServices.ContainsKey(adName))
                _adServices.Add(adName, new AdService(ads));

            Current = _adServices[adName].Service;
        }

        public void Active(string adName)
        {
            // An unknown name sets Current to null.
            Current = GetAd(adName);
        }

        public void Active<T>()
        {
            Active(typeof(T).FullName);
        }

        public IAdService GetAd(string adName)
        {
            AdService result = null;

            if(_adServices.TryGetValue(adName, out result))
                return result.Service;

            return null;
        }

        public T GetAd<T>() where T : IAdService
        {
            var service = GetAd(typeof(T).FullName);
            if(null == service)
                return default(T);

            // This cast throws if the string overload attached a different type under T's full
            // name.
            return (T)service;
        }

        public IAdService Current { get; private set; }

        /// <summary>
        /// Every forwarding member needs Current to be set first by AttachAndActive or Active;
        /// while it is null, each one throws NullReferenceException.
        /// </summary>
        public void LoadBanner()
        {
            Current.LoadBanner();
        }

        public void ShowBanner()
        {
            Current.ShowBanner();
        }

        public void HideBanner()
        {
            Current.HideBanner();
        }

        public void DestroyBanner()
        {
            Current.DestroyBanner();
        }

        public bool IsBannerLoaded
        {
            get { return Current.IsBannerLoaded; }
        }

        public void LoadInstitial()
        {
            Current.LoadInterstitial();
        }

        public void ShowIntestitial()
        {
            Current.ShowIntestitial();
        }

        public void HideInterstitial()
        {
            Current.HideInterstitial();
        }

        public void DestroyInterstitial()
        {
            Current.DestroyInterstitial();
        }

        public bool IsInstitialLoaded
        {
            get { return Current.IsInstitialLoaded; }
        }

        public void RaiseAdEvent(string adName, AdEvent evt, object sender = null, EventArgs args = null)
        {
            EventHandler handler;
            // Nothing happens when the name is unknown or no handler is stored for the event.
            if(_adServices.ContainsKey(adName) && _adServices[adName].TryGetHandler(evt, out handler))
                handler(sender, args);
        }

        public void RaiseAdEvent<T>(AdEvent evt, object sender = null, EventArgs args = null) where T : IAdService
        {
            RaiseAdEvent(typeof(T).FullName, evt, sender, args);
        }

        /// <summary>
        /// Handlers for a name that has not been attached are dropped, so the service must be
        /// attached before handlers are added.
        /// </summary>
        public void AddEventHandler(string adName, AdEvent evt, EventHandler handler)
        {
            if(_adServices.ContainsKey(adName))
                _adServices[adName].AddEvent(evt, handler);
        }

        public void AddEventHandler<T>(AdEvent evt, EventHandler handler) where T : IAdService
        {
            AddEventHandler(typeof(T).FullName, evt, handler);
        }

        public void RemoveEventHandler(string adName, AdEvent evt, EventHandler handler)
        {
            if(_adServices.ContainsKey(adName))
                _adServices[adName].Remove(evt, handler);
        }

        public void RemoveEventHandler<T>(AdEvent evt, EventHandler handler) where T : IAdService
        {
            RemoveEventHandler(typeof(T).FullName, evt, handler);
        }

        public void RemoveEventHandler(string adName, AdEvent evt)
        {
            if(_adServices.ContainsKey(adName))
                _adServices[adName].Remove(evt);
        }

        public void RemoveEventHandler<T>(AdEvent evt) where T : IAdService
        {
            RemoveEventHandler(typeof(T).FullName, evt);
        }

        public void ClearEventHandler(string adName)
        {
            if(_adServices.ContainsKey(adName))
                _adServices[adName].Clear();
        }

        public void ClearEventHandler<T>() where T : IAdService
        {
            ClearEventHandler(typeof(T).FullName);
        }
    }
}
