/*
 * Resolves Quanotia user ids from API user ids or emails and reads user details and API access. It
 * also adds API users and adds or deletes their secrets, where a secret carries a name, id, hint
 * and expiry.
 */
using Quanotia.Data.Models;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IProductUserRepository
    {
        Task<string> GetQuanotiaUserIdAsync(string apiUserId);

        Task<string> GetQuanotiaUserIdFromEmailAsync(string userEmail);
        Task<QuanotiaUserFromDb> GetQuanotiaUserDetailsTrustedAsync(string userId);
        Task<ApiAccess> GetApiAccessTrustedAsync(string userId);
        Task AddApiUserTrustedAsync(string userId, string apiId, string apiName);
        Task AddApiSecretTrustedAsync(string apiId, string secretName, string secretId, string secretHint, System.DateTime expiry);
        Task DBDeleteApiSecretTrustedAsync(string apiId, string secretId);
    }
}
