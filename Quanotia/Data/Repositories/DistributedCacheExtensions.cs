using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using Newtonsoft.Json;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Keeps objects in an IDistributedCache as JSON.
    /// </summary>
    public static class DistributedCacheExtensions
    {
        /// <summary>
        /// The cached object, or null (default) when the key is not cached.
        /// </summary>
        public static async Task<T> TryGetFromCacheAsync<T>(this IDistributedCache cache, string key)
        {
            var json = await cache.GetStringAsync(key).ConfigureAwait(false);
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }

        public static Task SetAsync<T>(this IDistributedCache cache, string key, T value, DistributedCacheEntryOptions options)
        {
            return cache.SetStringAsync(key, JsonConvert.SerializeObject(value), options);
        }
    }
}
