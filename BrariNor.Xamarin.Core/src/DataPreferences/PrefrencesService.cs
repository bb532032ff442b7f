/*
 * Wraps the IPreferences and ISecureStorage services from IocHelper, resolving them again on every
 * use, and adds optional encryption of string settings through ISecurityService. Each Set overload
 * and RemoveKeyFromPrefs raise ValueChanged with the key once the write is done. Clearing all
 * preferences and every secure-storage call raise no event.
 */
using System;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using BrariNor.Xamarin.Core.Security;

namespace BrariNor.Xamarin.Core.DataPreferences
{
    /// <summary>
    /// Settings over the device's preferences and secure storage. A string stored with encrypt
    /// goes through ISecurityService, so it must be read back with encrypt too.
    /// </summary>
    public class PrefrencesService : IPrefrencesService
    {
        /// <summary>
        /// Raised synchronously on the thread that wrote, with the affected key as its argument.
        /// </summary>
        public event EventHandler<string> ValueChanged;

        static IPreferences Preferences => IocHelper.Resolve<IPreferences>();

        static ISecureStorage SecureStorage => IocHelper.Resolve<ISecureStorage>();

        public Task SetSecureAsync(string key, string value) => SecureStorage.SetAsync(key, value);

        public Task<string> GetSecureAsync(string key) => SecureStorage.GetAsync(key);

        public void RemoveAllDataFromSecureStorage() => SecureStorage.RemoveAll();

        public void RemoveKeyFromSecureStorage(string key) => SecureStorage.Remove(key);

        public string Get(string key, string defaultValue, bool encrypt = false)
        {
            if (!encrypt)
                return Preferences.Get(key, defaultValue);

            // A null default tells a missing key apart, so a missing key returns defaultValue as
            // given and never goes through Decrypt.
            var stored = Preferences.Get(key, null);
            if (stored == null)
                return defaultValue;
            // The security service is async; Task.Run keeps its awaits off the caller's context.
            return Task.Run(() => IocHelper.Resolve<ISecurityService>().Decrypt(stored)).Result;
        }

        /// <summary>
        /// The overload is chosen by the static type of defaultValue: Get("k", 0) reads an int,
        /// Get("k", 0L) a long and Get("k", 0.0) a double.
        /// </summary>
        public int Get(string key, int defaultValue) => Preferences.Get(key, defaultValue);

        public double Get(string key, double defaultValue) => Preferences.Get(key, defaultValue);

        public float Get(string key, float defaultValue) => Preferences.Get(key, defaultValue);

        public bool Get(string key, bool defaultValue) => Preferences.Get(key, defaultValue);

        public long Get(string key, long defaultValue) => Preferences.Get(key, defaultValue);

        public DateTime Get(string key, DateTime defaultValue) => Preferences.Get(key, defaultValue);

        public void Set(string key, string value, bool encrypt = false)
        {
            if (encrypt)
                value = Task.Run(() => IocHelper.Resolve<ISecurityService>().Encrypt(value)).Result;
            Preferences.Set(key, value);
            ValueChanged?.Invoke(this, key);
        }

        public void Set(string key, int value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        public void Set(string key, double value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        public void Set(string key, float value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        public void Set(string key, bool value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        public void Set(string key, long value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        public void Set(string key, DateTime value) { Preferences.Set(key, value); ValueChanged?.Invoke(this, key); }

        /// <summary>
        /// Clears the default store only and raises no ValueChanged.
        /// </summary>
        public void RemoveAllDataFromPrefs() => Preferences.Clear();

        public void RemoveKeyFromPrefs(string key)
        {
            Preferences.Remove(key);
            ValueChanged?.Invoke(this, key);
        }
    }
}
