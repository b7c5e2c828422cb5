// Stands in for Xamarin.Essentials' Preferences: key/value settings kept in AppDataDirectory/preferences.json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only string, bool and int overloads of Get and Set exist here, with no shared-name variants
    /// and no Remove, Clear or ContainsKey, all of which Xamarin.Essentials provides.
    /// </summary>
    public static class Preferences
    {
        private static readonly object Gate = new object();

        public static string Get(string key, string defaultValue)
        {
            return Read(key, defaultValue);
        }

        public static bool Get(string key, bool defaultValue)
        {
            return Read(key, defaultValue);
        }

        public static int Get(string key, int defaultValue)
        {
            return Read(key, defaultValue);
        }

        /// <summary>Stores the value; null removes the key, so later reads get their default.</summary>
        public static void Set(string key, string value)
        {
            Write(key, value == null ? null : new JValue(value));
        }

        public static void Set(string key, bool value)
        {
            Write(key, new JValue(value));
        }

        public static void Set(string key, int value)
        {
            Write(key, new JValue(value));
        }

        // A missing key, a JSON null or a value of another type gives the default.
        private static T Read<T>(string key, T defaultValue)
        {
            lock (Gate)
            {
                JToken token = Load()[key];
                if (token == null || token.Type == JTokenType.Null)
                {
                    return defaultValue;
                }
                try
                {
                    return token.ToObject<T>();
                }
                catch (System.Exception)
                {
                    return defaultValue;
                }
            }
        }

        private static void Write(string key, JToken value)
        {
            lock (Gate)
            {
                JObject all = Load();
                if (value == null)
                {
                    all.Remove(key);
                }
                else
                {
                    all[key] = value;
                }
                string file = FilePath();
                File.WriteAllText(file + ".tmp", all.ToString(Formatting.Indented));
                File.Move(file + ".tmp", file, true);
            }
        }

        private static JObject Load()
        {
            string file = FilePath();
            if (!File.Exists(file))
            {
                return new JObject();
            }
            // Dates stay plain strings, so a stored string comes back exactly as it was set.
            using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(file))) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        private static string FilePath()
        {
            return Path.Combine(FileSystem.AppDataDirectory, "preferences.json");
        }
    }
}
