/*
 * Loads asset bundles by URL and version, optionally cached, and hands back the bundle, its assets
 * of type T or one named asset through callbacks; the Unload calls release them.
 */
using System;
using UnityEngine;

public interface IAssetManager
{
    void LoadAssetbundle(string url, int version, bool useCache, Action<float> process, Action<AssetBundle> callback);
    void LoadAssetBundle<T>(string url, int version, bool useCache, Action<T[]> completed) where T : UnityEngine.Object;
    void LoadAssetBundle<T>(string name, string url, int version, bool useCache, Action<T> completed) where T : UnityEngine.Object;
    void Unload(string url, int version);
    void UnloadAssets();
}
