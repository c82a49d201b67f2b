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

        /// <summary>
        /// Reads no file here: any path, even one that does not exist, yields an empty bundle,
        /// whereas Unity returns null for a file it cannot load.
        /// </summary>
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

        /// <summary>
        /// A name the bundle does not hold still yields a new blank asset here, whereas Unity
        /// returns null.
        /// </summary>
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
                    string[] parts = line.Split('|');
                    string childPath = parts[0].Trim();
                    Transform child = null;
                    if (childPath.StartsWith("-"))
                    {
                        child = prefab.transform.Find(childPath.Substring(1));
                        child.gameObject.SetActive(false);
                    }
                    else if (childPath.Length > 0)
                    {
                        child = prefab.transform.Find(childPath);
                    }
                    if (child != null)
                    {
                        for (int i = 1; i < parts.Length; i++)
                        {
                            SetSceneData(child, parts[i].Trim());
                        }
                    }
                }
            }
            return prefab;
        }

        // A scene prefab's line may add, after '|', what the scene holds for the code: "position X Y Z" (local), "scale X Y Z", "tag NAME", "collider" (a BoxCollider), "trigger" (a trigger BoxCollider).
        static void SetSceneData(Transform t, string data)
        {
            string[] words = data.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {
                case "position":
                    t.localPosition = ReadVector(words);
                    break;
                case "scale":
                    t.localScale = ReadVector(words);
                    break;
                case "tag":
                    t.gameObject.tag = words[1];
                    break;
                case "collider":
                case "trigger":
                    t.gameObject.AddComponent<BoxCollider>().isTrigger = words[0] == "trigger";
                    break;
            }
        }

        static Vector3 ReadVector(string[] words)
        {
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            return new Vector3(float.Parse(words[1], inv), float.Parse(words[2], inv), float.Parse(words[3], inv));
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
        /// <summary>
        /// Frees nothing here and only returns an operation that completes, whereas Unity unloads
        /// assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Begin();
            return op;
        }
    }
}
