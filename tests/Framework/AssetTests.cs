/*
 * Checks asset bundle loading through HF.AS against a real zip file written to a temp folder for
 * each test. The constructor resets the framework, unloads earlier assets and writes a bundle with
 * the entries data/easy.txt and data/hard.txt, each holding its file name followed by " data";
 * tests load it by its file URL. Each test asks for a different version number.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

namespace Tests.Framework
{
    public class AssetTests
    {
        readonly string _zip;
        readonly string _url;

        public AssetTests()
        {
            FrameworkFixture.Reset();
            HF.AS.UnloadAssets();
            _zip = Path.Combine(FrameworkFixture.TempDir(), "levels bundle.zip");
            using(var zip = ZipFile.Open(_zip, ZipArchiveMode.Create))
                foreach(var name in new[] { "easy.txt", "hard.txt" })
                    using(var w = new StreamWriter(zip.CreateEntry("data/" + name).Open()))
                        w.Write(name + " data");
            // AbsoluteUri gives a file URL, with the space in the file name escaped.
            _url = new Uri(_zip).AbsoluteUri;
        }

        /// <summary>
        /// Hands start a callback that stores the result, then runs the engine for 0.1 seconds so
        /// the asynchronous load can finish; if the callback never fires, the default of T comes
        /// back.
        /// </summary>
        T Load<T>(Action<Action<T>> start)
        {
            var result = default(T);
            start(r => result = r);
            EngineHost.Run(0.1f);
            return result;
        }

        [Fact]
        public void BundleAssetsLoadByTypeAndByName()
        {
            var all = Load<TextAsset[]>(done => HF.AS.LoadAssetBundle(_url, 1, false, done));
            // Asset names are expected without folder or extension: data/easy.txt loads as easy.
            Assert.Equal(new[] { "easy", "hard" }, Array.ConvertAll(all, a => a.name));
            var hard = Load<TextAsset>(done => HF.AS.LoadAssetBundle("hard", _url, 1, false, done));
            Assert.Equal("hard.txt data", hard.text);

            // A request made while the bundle is still downloading is served once it is in.
            var easy = Load<TextAsset>(done => HF.AS.LoadAssetBundle<TextAsset>(_url, 4, false, _ => HF.AS.LoadAssetBundle("easy", _url, 4, false, done)));
            Assert.Equal("easy.txt data", easy.text);
        }

        [Fact]
        public void LoadedBundleIsServedFromTheCacheUntilUnloaded()
        {
            float progress = 0;
            var asset = Load<TextAsset>(done => HF.AS.LoadAssetBundle("easy", _url, 2, true, done));
            // With the file deleted, anything loaded after this can only come from the cache.
            File.Delete(_zip);
            var bundle = Load<AssetBundle>(done => HF.AS.LoadAssetbundle(_url, 2, false, p => progress = p, done));
            Assert.True(bundle && asset);
            // The progress callback is expected to end at 1 even though the bundle came from the
            // cache.
            Assert.Equal(1, progress);

            HF.AS.Unload(_url, 2);
            // Unloading version 2 destroys both the bundle and the asset taken from it, so both
            // read as false.
            Assert.False(bundle);
            Assert.False(asset);
            // With the file gone and the cache emptied, the load ends with null.
            Assert.Null(Load<AssetBundle>(done => HF.AS.LoadAssetbundle(_url, 2, false, null, done)));
        }

        [Fact]
        public void MissingFileGivesTheEmptyResult()
        {
            File.Delete(_zip);
            Assert.Empty(Load<TextAsset[]>(done => HF.AS.LoadAssetBundle(_url, 3, false, done)));
            Assert.Null(Load<TextAsset>(done => HF.AS.LoadAssetBundle("easy", _url, 3, false, done)));
        }
    }
}
