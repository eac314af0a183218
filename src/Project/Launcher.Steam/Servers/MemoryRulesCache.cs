/*
 * Caches server data for a fixed lifetime in an in-process MemoryCache, using each ServerKey's
 * string form as the cache key.
 */
using System;
using System.Runtime.Caching;
using SteamLayerWrap;

namespace Launcher.Steam.Servers
{
    public class MemoryRulesCache : IRulesCache
    {
        private readonly ObjectCache _cache = new MemoryCache("GlobalRulesCache");

        private TimeSpan Lifetime { get; set; }

        public MemoryRulesCache(TimeSpan lifetime)
        {
            Lifetime = lifetime;
        }

        public void Set(ServerKey key, ServerDataWrap data)
        {
            // ObjectCache.Add keeps an existing entry, so setting a key that is already cached
            // changes neither its data nor its expiry. Expiry is absolute: with a two-minute
            // lifetime, an entry added at 10:00 expires at 10:02.
            _cache.Add(key.ToString(), data, DateTimeOffset.Now.Add(Lifetime));
        }

        public bool Contains(ServerKey key)
        {
            return _cache.Contains(key.ToString());
        }

        public ServerDataWrap Get(ServerKey key)
        {
            // Returns null when the key is missing or has expired.
            return (ServerDataWrap)_cache.Get(key.ToString());
        }
    }
}
