// Stand-in for the Unity 5 engine's PlayerPrefs: keys and values kept in PlayerPrefs.json under
// Application.persistentDataPath, written at each Set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_File;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (s_File != file)
            {
                s_File = file;
                s_Values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return s_Values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            // Unity keeps changes in memory until PlayerPrefs.Save or quitting; here the whole map
            // is rewritten to disk on every Set.
            File.WriteAllText(s_File, JsonSerializer.Serialize(s_Values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            return Values().TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }
}
