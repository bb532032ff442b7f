/*
 * Keyed generic cache with an absolute expiry per entry, typed reads, removal by key and disposal
 * of the whole cache.
 */
using System;

namespace Peldavik.Xamarin.Core.Cache
{
    public interface ICacheProvider 
    {
        void Set<T>(string key, T value, DateTimeOffset absoluteExpiry);

        T Get<T>(string key);

        void Remove(string key);

        void DisposeCache();
    }
}
