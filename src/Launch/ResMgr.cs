/*
 * Loads asset bundles by name and keeps them, then serves assets from them through a cache keyed
 * by asset type and path. A bundle must be loaded through IE_LoadAssetBundleAsync before
 * GetAssetCache can find its assets. Otherwise GetAssetCache logs an error and returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResMgr : UnitySingleton<ResMgr>
{
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
    private Dictionary<string, Object> assetCache = new Dictionary<string, Object>();
    private HashSet<string> loadingBundles = new HashSet<string>();

    public IEnumerator IE_LoadAssetBundleAsync(string bundleName)
    {
        // A second load of a bundle already in flight waits here until the first finishes, then
        // returns at the check below.
        while (loadingBundles.Contains(bundleName))
        {
            yield return null;
        }
        if (bundles.ContainsKey(bundleName))
        {
            yield break;
        }
        loadingBundles.Add(bundleName);
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(bundleName);
        yield return request;
        loadingBundles.Remove(bundleName);
        // The result is stored even when it is null. The name is then known, so later calls do not
        // request the file again.
        bundles[bundleName] = request.assetBundle;
    }

    public T GetAssetCache<T>(string path) where T : Object
    {
        // The type name is part of the key, so one path loaded as two different types gives two
        // cache entries.
        string key = typeof(T).Name + ":" + path;
        Object asset;
        // The comparison uses UnityEngine.Object equality, so a destroyed or unloaded asset misses
        // the cache and is loaded again.
        if (assetCache.TryGetValue(key, out asset) && asset != null)
        {
            return asset as T;
        }
        AssetBundle bundle = GetBundle(path);
        if (bundle == null)
        {
            Debug.LogError("ResMgr: no asset bundle loaded for " + path);
            return null;
        }
        T t = bundle.LoadAsset<T>(path);
        // A null result is stored too, but the null check above retries it on the next call.
        assetCache[key] = t;
        return t;
    }

    public void UnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

    // 资源所在的包：单独打包的预制体 (HotfixRes/UI/HomeUI.prefab -> hotfixres/ui/homeui_prefab.assetbundle)，否则按第一级目录 (GUI/TipsUI.prefab -> gui.assetbundle)
    private AssetBundle GetBundle(string path)
    {
        AssetBundle bundle;
        string single = path.ToLower().Replace('.', '_') + ".assetbundle";
        if (bundles.TryGetValue(single, out bundle))
        {
            return bundle;
        }
        // The single-prefab name is tried first. A path with no '/' (or one starting with '/')
        // uses the whole path as the folder, e.g. "Main" gives main.assetbundle.
        int index = path.IndexOf('/');
        string folder = index > 0 ? path.Substring(0, index) : path;
        bundles.TryGetValue(folder.ToLower() + ".assetbundle", out bundle);
        return bundle;
    }
}
