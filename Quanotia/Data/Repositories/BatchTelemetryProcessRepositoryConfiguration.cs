/*
 * Holds the connection string and cache expiry time given at construction; code outside this
 * assembly can read both but cannot reassign them.
 */
namespace Quanotia.Data.Repositories
{
    public class BatchTelemetryProcessRepositoryConfiguration
    {
        public BatchTelemetryProcessRepositoryConfiguration(string connectionString, int cacheExpiryTime)
        {
            this.ConnectionString = connectionString;
            this.CacheExpiryTime = cacheExpiryTime;
        }

        public string ConnectionString { get; internal set; }

        public int CacheExpiryTime { get; internal set; }
    }
}
