// Stand-in for the Unity engine (UnityEngine.PlayerPrefs: every key kept in one JSON file in Folder), written from this project's callers.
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

        static void Write()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, Keys.ToString(Formatting.Indented));
        }

        public static void SetString(string key, string value)
        {
            Keys[key] = new JValue(value);
            // Each SetString rewrites the whole file at once in this stub, whereas Unity keeps
            // changes in memory until PlayerPrefs.Save or a normal quit writes them.
            Write();
        }

        public static string GetString(string key, string defaultValue)
        {
            JToken t = Keys[key];
            return t != null && t.Type == JTokenType.String ? (string)t : defaultValue;
        }
    }
}
