/*
 * Downloads asset bundles, keeps them in a static cache keyed by URL and version, and loads assets
 * from them, all through coroutines on CoroutineRunner. A load first checks whether the same key
 * is already downloading and, if so, waits for it. Otherwise it returns the cached bundle or
 * starts a download that fills the cache. The typed loads build on the bundle load, then read
 * either all assets of a type or one named asset asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Implement
{
    internal class AssetManager : IAssetManager
    {
        /// <summary>
        /// Static, so the cache and the in-flight list are shared by every instance. A key stays in
        /// _downloadingKey from the start of its download until its callback has run.
        /// </summary>
        static readonly IDictionary<string, AssetBundle> _assetBundles = new Dictionary<string, AssetBundle>();
        static IList<string> _downloadingKey = new List<string>();

        public void LoadAssetbundle(string url, int version, bool useCache, Action<float> process, Action<AssetBundle> callback)
        {
            // The key is the URL and the version, split by a sign no version holds.
            var key = url + "#" + version.ToString();

            // A request for a key already downloading waits for that download, then loads again.
            if(_downloadingKey.Contains(key))
            {
                CoroutineRunner.Instance.StartCoroutine(WaitForDownload(url, version, useCache, key, process, callback));
                return;
            }

            AssetBundle asset;
            // A cached bundle that Unity has since destroyed tests false, so it is downloaded
            // again like a missing one.
            if(!_assetBundles.TryGetValue(key, out asset) || !asset)
            {
                // The key is marked before the coroutine starts, so a second request in the same
                // frame goes to WaitForDownload.
                _downloadingKey.Add(key);
                CoroutineRunner.Instance.StartCoroutine(DownloadAssetBundle(url, version, useCache, key, process, callback));
            }
            else
            {
                // A null process is skipped here, as the typed loads pass none.
                if(process != null)
                    process(1);
                callback(asset);
            }
        }

        public void LoadAssetBundle<T>(string url, int version, bool useCache, Action<T[]> completed) where T : UnityEngine.Object
        {
            // A failed download passes a null bundle, which becomes an empty array here.
            LoadAssetbundle(url, version, useCache, null, (asset) =>
            {
                if(asset)
                    CoroutineRunner.Instance.StartCoroutine(Load<T>(asset, completed));
                else
                    completed(new T[0]);
            });
        }

        public void LoadAssetBundle<T>(string name, string url, int version, bool useCache, Action<T> completed) where T : UnityEngine.Object
        {
            LoadAssetbundle(url, version, useCache, null, (asset) =>
            {
                if(asset)
                    CoroutineRunner.Instance.StartCoroutine(Load(name, asset, completed));
                else
                    completed(default(T));
            });
        }

        /// <summary>
        /// Unload(true) also destroys the objects already loaded from the bundle; for URL u and
        /// version 3, the key removed is u#3.
        /// </summary>
        public void Unload(string url, int version)
        {
            var key = url + "#" + version.ToString();

            if(_assetBundles.ContainsKey(key))
            {
                _assetBundles[key].Unload(true);
                _assetBundles.Remove(key);
            }
        }

        public void UnloadAssets()
        {
            foreach(var i in _assetBundles)
            {
                if(i.Value)
                    i.Value.Unload(true);
            }

            _assetBundles.Clear();
        }

        IEnumerator DownloadAssetBundle(string url, int version, bool useCached, string key, Action<float> progress, Action<AssetBundle> completed)
        {
            // Null callbacks become no-ops, so the loop and the completion step need no checks.
            progress = progress ?? ((float p) => { });
            completed = completed ?? ((AssetBundle ab) => { });

            WWW w3;
            if(useCached)
            {
                // LoadFromCacheOrDownload needs the cache system ready, so the coroutine waits one
                // frame at a time until it is.
                while(!Caching.ready)
                    yield return null;

                w3 = WWW.LoadFromCacheOrDownload(url, version);
            }
            else
                w3 = new WWW(url);

            using(w3)
            {
                // Progress is reported once per frame until the request finishes or reports an
                // error.
                while(!w3.isDone && string.IsNullOrEmpty(w3.error))
                {
                    progress(w3.progress);
                    yield return null;
                }

                // A failed request gives a null bundle, which is not cached but is still passed to
                // completed.
                var bundle = string.IsNullOrEmpty(w3.error) ? w3.assetBundle : null;
                if(bundle)
                    _assetBundles[key] = bundle;

                completed(bundle);

                // The key is cleared only after completed returns, so if completed throws, the key
                // stays marked as downloading and later loads for it keep waiting.
                _downloadingKey.Remove(key);
            }
        }

        IEnumerator WaitForDownload(string url, int version, bool useCache, string key, Action<float> process, Action<AssetBundle> callback)
        {
            while(_downloadingKey.Contains(key))
                yield return null;

            // Runs the full load again, which now finds the bundle cached or, if that download
            // failed, starts a new one.
            LoadAssetbundle(url, version, useCache, process, callback);
        }

        IEnumerator Load<T>(AssetBundle asset, Action<T[]> completed) where T : UnityEngine.Object
        {
            while(!Caching.ready)
                yield return null;

            var assetAsync = asset.LoadAllAssetsAsync<T>();
            assetAsync.allowSceneActivation = false;

            while(!assetAsync.isDone)
                yield return null;

            // allAssets is typed Object[], so each asset is cast on its own.
            completed(Array.ConvertAll(assetAsync.allAssets, a => a as T));
        }

        IEnumerator Load<T>(string name, AssetBundle asset, Action<T> completed) where T : UnityEngine.Object
        {
            while(!Caching.ready)
                yield return null;

            var assetAsync = asset.LoadAssetAsync<T>(name);
            assetAsync.allowSceneActivation = false;

            while(!assetAsync.isDone)
                yield return null;

            completed(assetAsync.asset as T);
        }

    }
}
