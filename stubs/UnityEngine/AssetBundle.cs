// Stand-in for the Unity engine (UnityEngine.AssetBundle: assets served by path from the repo's Assets/ folder, or blank placeholders), written from this project's callers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static string AssetsFolder = Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        static readonly List<AssetBundle> loaded = new List<AssetBundle>();
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromFile(string path)
        {
            foreach (AssetBundle b in loaded)
            {
                if (b.name == path)
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = path;
            loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            request.onComplete = () => request.bundle = LoadFromFile(path);
            request.Begin();
            return request;
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in loaded.ToArray())
            {
                b.Unload(unloadAllObjects);
            }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in assets.Values)
                {
                    asset.DestroyNow();
                }
            }
            assets.Clear();
            destroyed = true;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        Object LoadAsset(string name, Type type)
        {
            if (destroyed)
            {
                return null;
            }
            string key = type.FullName + ":" + name;
            Object asset;
            if (assets.TryGetValue(key, out asset) && asset)
            {
                return asset;
            }
            asset = type == typeof(GameObject) ? MakePrefab(name) : (Object)Activator.CreateInstance(type, true);
            if (!(asset is GameObject))
            {
                asset.name = name;
            }
            assets[key] = asset;
            return asset;
        }

        static GameObject MakePrefab(string path)
        {
            string file = Path.Combine(AssetsFolder, path);
            bool listed = File.Exists(file);
            GameObject prefab = new GameObject(Path.GetFileNameWithoutExtension(path), listed, true, true);
            if (listed)
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string childPath = line.Trim();
                    if (childPath.StartsWith("-"))
                    {
                        prefab.transform.Find(childPath.Substring(1)).gameObject.SetActive(false);
                    }
                    else if (childPath.Length > 0)
                    {
                        prefab.transform.Find(childPath);
                    }
                }
            }
            return prefab;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle bundle;

        public AssetBundle assetBundle
        {
            get { return bundle; }
        }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Begin();
            return op;
        }
    }
}
