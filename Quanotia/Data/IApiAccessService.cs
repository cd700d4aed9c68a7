/*
 * Async calls to read a user's API access, add access under a secret name, and delete a secret by
 * client id and secret id.
 */
using System.Threading.Tasks;
using Quanotia.Contracts.Telemetry.SystemStatus;


namespace Quanotia.Data
{
    public interface IApiAccessService
    {
        Task<ApiAccess> GetExistingApiAccessTrustedAsync(string userId);
        Task<ApiAccess> AddNewAccessTrustedAsync(string userId, string secretName);
        Task DeleteAPISecretTrustedAsync(string userId, string clientId, string secretId);
    }
}
