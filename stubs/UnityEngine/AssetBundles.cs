// Stands in for the engine's downloads and asset bundles (WWW, Caching, AssetBundle, AssetBundleRequest, TextAsset):
// a bundle is a zip file, read at once from a file:// URL or a local path; each entry becomes a TextAsset named after
// the entry's file name without folder or extension.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    public class WWW : IDisposable
    {
        static readonly Dictionary<string, byte[]> _cache = new Dictionary<string, byte[]>();
        readonly byte[] _bytes;
        AssetBundle _bundle;

        public WWW(string url)
        {
            var path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            if (File.Exists(path)) _bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + path;
        }

        WWW(byte[] bytes) { _bytes = bytes; }

        // The first load of a url and version reads it; later loads of the same pair are served from the cache.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var key = url + "#" + version;
            byte[] bytes;
            if (_cache.TryGetValue(key, out bytes)) return new WWW(bytes);
            var w = new WWW(url);
            if (w.error == null) _cache[key] = w._bytes;
            return w;
        }

        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (_bundle == null && _bytes != null) _bundle = AssetBundle.Read(_bytes);
                return _bundle;
            }
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        readonly List<TextAsset> _assets = new List<TextAsset>();

        internal static AssetBundle Read(byte[] bytes)
        {
            var bundle = new AssetBundle();
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(bytes)))
                    foreach (var entry in zip.Entries.Where(e => e.Name != ""))
                        using (var s = new MemoryStream())
                        {
                            using (var e = entry.Open()) e.CopyTo(s);
                            bundle._assets.Add(new TextAsset { name = Path.GetFileNameWithoutExtension(entry.Name), bytes = s.ToArray() });
                        }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The asset bundle can't be loaded: not a zip file");
                return null;
            }
            return bundle;
        }

        // Names match ignoring case.
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest(_assets.OfType<T>().Where(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)).Take(1).ToArray());
        }

        // Typed Object[] whatever T is, as the engine's request is.
        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            return new AssetBundleRequest(_assets.OfType<T>().ToArray<Object>());
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var a in _assets) Destroy(a);
            Destroy(this);
        }
    }

    // Done at once: the bundle is already in memory.
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object[] allAssets)
        {
            this.allAssets = allAssets;
            asset = allAssets.FirstOrDefault();
            isDone = true;
            progress = 1f;
        }

        public Object asset { get; private set; }
        public Object[] allAssets { get; private set; }
    }
}
