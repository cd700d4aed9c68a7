using System;
using System.Threading.Tasks;
using NodaTime;

namespace Quanotia.Mobile.Installer.Contracts.Persistence
{
    /// <summary>
    /// Used to interact with a local persistent data store for persisting user session data
    /// </summary>
    public interface IPersistentStore : IDisposable
    {
        /// <summary>
        /// Saves the user session data to this user store. An optional expiry time can also be set.
        /// </summary>
        Task SaveAsync<Type>(string key, Type instance, Instant? expiration = null);

        /// <summary>
        /// Default of TType when the key is missing, including null for reference types and 0 for
        /// numbers.
        /// </summary>
        Task<TType> GetOrDefaultAsync<TType>(string key);

        /// <summary>
        /// Removes the given key from entry
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task RemoveAsync(string key);
    }
}
