// Stand-in for Unity's UnityEngine.PlayerPrefs: typed keys (int, string) in memory, read at first use from
// playerprefs.json in Application.persistentDataPath and written back there by Save() (and Engine.Quit). A value asked
// for under another type than it was stored with gives the default, as in Unity.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Does less than Unity's PlayerPrefs, which also offers GetFloat, SetFloat and DeleteKey; only
    /// int and string values are kept here.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    string file = Path.Combine(Application.persistentDataPath, FileName);
                    if (File.Exists(file))
                    {
                        foreach (KeyValuePair<string, JToken> pair in JObject.Parse(File.ReadAllText(file)))
                        {
                            values[pair.Key] = pair.Value.Type == JTokenType.Integer
                                ? (object)pair.Value.Value<int>()
                                : pair.Value.Value<string>();
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            var json = new JObject();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                json[pair.Key] = JToken.FromObject(pair.Value);
            }
            string file = Path.Combine(Application.persistentDataPath, FileName);
            File.WriteAllText(file, json.ToString(Formatting.Indented));
        }

        internal static List<KeyValuePair<string, object>> Entries()
        {
            return Values.ToList();
        }
    }
}
