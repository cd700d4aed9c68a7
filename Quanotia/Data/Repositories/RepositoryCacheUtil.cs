using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Keys of the reference data the repositories share through the distributed cache.
    /// </summary>
    public static class RepositoryCacheUtil
    {
        public static string GetBatchReferenceDataCacheKey(string deviceId) => $"BatchReferenceData:{deviceId}";

        /// <summary>
        /// Drops the device's cached batch reference data so the next read goes to the database.
        /// Without a cache there is nothing to drop.
        /// </summary>
        public static async Task OnBatchReferenceDataChanged(IDistributedCache cache, string deviceId)
        {
            if (cache == null)
            {
                return;
            }

            await cache.RemoveAsync(GetBatchReferenceDataCacheKey(deviceId)).ConfigureAwait(false);
        }
    }
}
