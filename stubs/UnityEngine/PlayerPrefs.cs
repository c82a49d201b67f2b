// Stand-in for the Unity engine (UnityEngine.PlayerPrefs: every key kept in one JSON file in Folder), written from this project's callers.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string folder = Path.Combine(Directory.GetCurrentDirectory(), "save");
        static JObject keys;

        public static string Folder
        {
            get { return folder; }
            set
            {
                folder = value;
                keys = null;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(folder, "PlayerPrefs.json"); }
        }

        static JObject Keys
        {
            get
            {
                if (keys == null)
                {
                    keys = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                }
                return keys;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, Keys.ToString(Formatting.Indented));
        }

        public static void SetString(string key, string value)
        {
            Keys[key] = new JValue(value);
            Save();
        }

        static JToken Get(string key, JTokenType type)
        {
            JToken t = Keys[key];
            return t != null && t.Type == type ? t : null;
        }

        public static string GetString(string key, string defaultValue)
        {
            JToken t = Get(key, JTokenType.String);
            return t == null ? defaultValue : (string)t;
        }

    }
}
