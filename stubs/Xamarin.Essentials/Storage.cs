// Stands in for the phone's Xamarin.Essentials: Preferences and SecureStorage kept in JSON files in the phone folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>A JSON file of named sections of string values; read and written on every call, under one lock.</summary>
    internal sealed class JsonStore
    {
        private readonly string _fileName;
        private readonly object _gate = new object();

        internal JsonStore(string fileName) => _fileName = fileName;

        private string FilePath => Path.Combine(PhoneStandIn.Folder, _fileName);

        internal T Read<T>(string section, Func<Dictionary<string, string>, T> read)
        {
            lock (_gate)
            {
                var all = Load();
                return read(all.TryGetValue(section ?? string.Empty, out var values) ? values : new Dictionary<string, string>());
            }
        }

        internal T Change<T>(string section, Func<Dictionary<string, string>, T> change)
        {
            lock (_gate)
            {
                var all = Load();
                section = section ?? string.Empty;
                if (!all.TryGetValue(section, out var values))
                    all[section] = values = new Dictionary<string, string>();
                var result = change(values);
                Directory.CreateDirectory(PhoneStandIn.Folder);
                // Written beside and swapped in, so a reader never sees half a file.
                var temp = FilePath + "." + Guid.NewGuid().ToString("N") + ".tmp";
                File.WriteAllText(temp, JsonConvert.SerializeObject(all, Formatting.Indented));
                if (File.Exists(FilePath))
                    File.Replace(temp, FilePath, null);
                else
                    File.Move(temp, FilePath);
                return result;
            }
        }

        private Dictionary<string, Dictionary<string, string>> Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new Dictionary<string, Dictionary<string, string>>();
            return JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                ?? new Dictionary<string, Dictionary<string, string>>();
        }
    }

    public static class Preferences
    {
        /// <summary>
        /// Each shared name is a section of one JSON file in the phone folder, and the whole file
        /// is rewritten on every change, while Xamarin.Essentials on Android keeps preferences in
        /// SharedPreferences.
        /// </summary>
        private static readonly JsonStore Store = new JsonStore("preferences.json");
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static bool ContainsKey(string key) => ContainsKey(key, null);
        public static bool ContainsKey(string key, string sharedName) => Store.Read(sharedName, values => values.ContainsKey(key));

        public static void Remove(string key) => Remove(key, null);
        public static void Remove(string key, string sharedName) => Store.Change(sharedName, values => values.Remove(key));

        public static void Clear() => Clear(null);
        public static void Clear(string sharedName) => Store.Change(sharedName, values => { values.Clear(); return 0; });

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, null);
        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, null);
        public static int Get(string key, int defaultValue) => Get(key, defaultValue, null);
        public static double Get(string key, double defaultValue) => Get(key, defaultValue, null);
        public static float Get(string key, float defaultValue) => Get(key, defaultValue, null);
        public static long Get(string key, long defaultValue) => Get(key, defaultValue, null);
        public static DateTime Get(string key, DateTime defaultValue) => Get(key, defaultValue, null);

        public static void Set(string key, string value) => Set(key, value, null);
        public static void Set(string key, bool value) => Set(key, value, null);
        public static void Set(string key, int value) => Set(key, value, null);
        public static void Set(string key, double value) => Set(key, value, null);
        public static void Set(string key, float value) => Set(key, value, null);
        public static void Set(string key, long value) => Set(key, value, null);
        public static void Set(string key, DateTime value) => Set(key, value, null);

        public static string Get(string key, string defaultValue, string sharedName) =>
            Store.Read(sharedName, values => values.TryGetValue(key, out var text) ? text : defaultValue);
        public static bool Get(string key, bool defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (bool.TryParse(text, out var v), v));
        public static int Get(string key, int defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (int.TryParse(text, NumberStyles.Integer, Invariant, out var v), v));
        public static double Get(string key, double defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (double.TryParse(text, NumberStyles.Float, Invariant, out var v), v));
        public static float Get(string key, float defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (float.TryParse(text, NumberStyles.Float, Invariant, out var v), v));
        public static long Get(string key, long defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (long.TryParse(text, NumberStyles.Integer, Invariant, out var v), v));
        public static DateTime Get(string key, DateTime defaultValue, string sharedName) =>
            Parse(key, defaultValue, sharedName, text => (long.TryParse(text, NumberStyles.Integer, Invariant, out var v), DateTime.FromBinary(v)));

        // As on the phone, setting null removes the key.
        public static void Set(string key, string value, string sharedName) =>
            Store.Change(sharedName, values => { if (value == null) values.Remove(key); else values[key] = value; return 0; });
        public static void Set(string key, bool value, string sharedName) => Put(key, value.ToString(), sharedName);
        public static void Set(string key, int value, string sharedName) => Put(key, value.ToString(Invariant), sharedName);
        public static void Set(string key, double value, string sharedName) => Put(key, value.ToString("R", Invariant), sharedName);
        public static void Set(string key, float value, string sharedName) => Put(key, value.ToString("R", Invariant), sharedName);
        public static void Set(string key, long value, string sharedName) => Put(key, value.ToString(Invariant), sharedName);
        public static void Set(string key, DateTime value, string sharedName) => Put(key, value.ToBinary().ToString(Invariant), sharedName);

        private static void Put(string key, string text, string sharedName) =>
            Store.Change(sharedName, values => values[key] = text);

        private static T Parse<T>(string key, T defaultValue, string sharedName, Func<string, (bool ok, T value)> parse) =>
            Store.Read(sharedName, values =>
            {
                if (!values.TryGetValue(key, out var text))
                    return defaultValue;
                var parsed = parse(text);
                return parsed.ok ? parsed.value : defaultValue;
            });
    }

    public static class SecureStorage
    {
        private static readonly JsonStore Store = new JsonStore("securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            // A blank key is accepted here, while Xamarin.Essentials throws ArgumentNullException
            // for it.
            return Task.FromResult(Store.Read(null, values => values.TryGetValue(key, out var value) ? value : null));
        }

        public static Task SetAsync(string key, string value)
        {
            // No check is made on key or value, while Xamarin.Essentials throws
            // ArgumentNullException for a blank key or a null value; here a null value is stored,
            // and GetAsync then gives null.
            Store.Change(null, values => values[key] = value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Store.Change(null, values => values.Remove(key));

        public static void RemoveAll() => Store.Change(null, values => { values.Clear(); return 0; });
    }
}
