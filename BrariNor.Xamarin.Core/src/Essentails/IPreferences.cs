/*
 * Describes a device key-value store through two parallel sets of members. The first set works on
 * the default store. The second repeats each of those members with a trailing sharedName that
 * names a separate store. Get and Set come in overloads for string, bool, int, double, float, long
 * and DateTime.
 */
using System;

namespace BrariNor.Xamarin.Core.Essentails
{
    /// <summary>
    /// Plain key-value settings kept on the device; sharedName picks a separate store.
    /// </summary>
    public interface IPreferences
    {
        bool ContainsKey(string key);
        void Remove(string key);
        /// <summary>
        /// PrefrencesService.RemoveAllDataFromPrefs calls this parameterless Clear.
        /// </summary>
        void Clear();
        /// <summary>
        /// The overload is chosen by the static type of defaultValue. PrefrencesService passes null
        /// here to tell a missing string key from a stored one.
        /// </summary>
        string Get(string key, string defaultValue);
        bool Get(string key, bool defaultValue);
        int Get(string key, int defaultValue);
        double Get(string key, double defaultValue);
        float Get(string key, float defaultValue);
        long Get(string key, long defaultValue);
        DateTime Get(string key, DateTime defaultValue);
        void Set(string key, string value);
        void Set(string key, bool value);
        void Set(string key, int value);
        void Set(string key, double value);
        void Set(string key, float value);
        void Set(string key, long value);
        void Set(string key, DateTime value);

        /// <summary>
        /// PrefrencesService never calls the sharedName overloads and works on the default store
        /// only.
        /// </summary>
        bool ContainsKey(string key, string sharedName);
        void Remove(string key, string sharedName);
        void Clear(string sharedName);
        string Get(string key, string defaultValue, string sharedName);
        bool Get(string key, bool defaultValue, string sharedName);
        int Get(string key, int defaultValue, string sharedName);
        double Get(string key, double defaultValue, string sharedName);
        float Get(string key, float defaultValue, string sharedName);
        long Get(string key, long defaultValue, string sharedName);
        DateTime Get(string key, DateTime defaultValue, string sharedName);
        void Set(string key, string value, string sharedName);
        void Set(string key, bool value, string sharedName);
        void Set(string key, int value, string sharedName);
        void Set(string key, double value, string sharedName);
        void Set(string key, float value, string sharedName);
        void Set(string key, long value, string sharedName);
        void Set(string key, DateTime value, string sharedName);
    }
}
