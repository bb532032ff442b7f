/*
 * Contract for app preferences: typed Get and Set overloads per key for string, int, double,
 * float, bool, long and DateTime, with each Get taking a fallback value. It also covers async
 * secure storage with its own removal calls, and a ValueChanged event that carries a string.
 */
using System;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.DataPreferences
{
    public interface IPrefrencesService
    {
        event EventHandler<string> ValueChanged;
        Task SetSecureAsync(string key, string value);

        Task<string> GetSecureAsync(string key);

        void RemoveAllDataFromSecureStorage();

        void RemoveKeyFromSecureStorage(string key);

        /// <summary>
        /// Only the string overloads take an encrypt flag, and it defaults to false.
        /// </summary>
        string Get(string key, string defaultValue, bool encrypt = false);

        int Get(string key, int defaultValue);

        double Get(string key, double defaultValue);

        float Get(string key, float defaultValue);

        bool Get(string key, bool defaultValue);
        long Get(string key, long defaultValue);

        DateTime Get(string key, DateTime defaultValue);

        void Set(string key, string value, bool encrypt = false);

        void Set(string key, int value);

        void Set(string key, double value);

        void Set(string key, float value);

        void Set(string key, bool value);

        void Set(string key, long value);

        void Set(string key, DateTime value);

        void RemoveAllDataFromPrefs();

        void RemoveKeyFromPrefs(string key);
    }
}
