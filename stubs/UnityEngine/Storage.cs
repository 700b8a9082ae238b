// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a file in persistentDataPath,
// and JsonUtility handing on to System.Text.Json over public fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            // Each set writes the whole file at once, unlike Unity, which holds changes in memory
            // until Save or quit.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key) => Prefs.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.WriteAllText(file, "{}");
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public properties are written here too, which Unity's JsonUtility skips.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        /// <summary>Broken JSON throws ArgumentException, as Unity's does.</summary>
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}
