/*
 * Keyed cache of typed values, each stored with an absolute expiry time.
 */
using System;

namespace BrariNor.Xamarin.Core.Cache
{
    public interface ICacheProvider
    {
        void Set<T>(string key, T value, DateTimeOffset absoluteExpiry);
        T Get<T>(string key);
        void Remove(string key);
        void DisposeCache();
    }
}
