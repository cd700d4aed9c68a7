/*
 * Contracts for changing and reading logical settings for a device named by serial number, on
 * behalf of a logged-in user. ISettingChangeService extends ISettingReaderService, so one
 * implementation serves both reads and writes. ApplyAsync returns a long, and its
 * updateDeviceSettings flag defaults to true.
 */
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Public;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Contracts.Api.Settings
{
    public interface ISettingChangeService : ISettingReaderService
    {
        Task<long> ApplyAsync(string loggedInUserId, string serialNumber, string changeRequestId,
            IEnumerable<LogicalSettingsChangeRequestDto> changeRequest, CancellationToken cancellationToken, bool updateDeviceSettings = true);

        /// <summary>
        /// Takes an existing reader and DeviceSettingsIntent, so callers can reuse ones they
        /// already hold.
        /// </summary>
        Task<UniversalSettingValueDto> GetResponseForSetting(ICommonSettingsReader reader, DeviceSettingsIntent intent, UniversalSettingId setting, string loggedInUserId, string serialNumber, bool quanotiaBatterySwitch = false);
        
        /// <summary>
        /// Updates all the explict settings on a device, if the device no longer supports a setting, it will reset it to null.
        /// </summary>
        Task UpdateExplicitSettingsAsync(string loggedInUserId, string serialNumber, CancellationToken ct);
    }
    public interface ISettingReaderService
    {
        Task<IDictionary<UniversalSettingId, UniversalSettingValueDto>> GetLogicalSettingsAsync(
            string loggedInUserId,
            string serialNumber,
            IEnumerable<UniversalSettingId> settings,
            CancellationToken cancellationToken,
            bool quanotiaBatterySwitch = false);

        /// <summary>
        /// Same result shape as GetLogicalSettingsAsync, but takes no list of ids to fetch.
        /// </summary>
        Task<IDictionary<UniversalSettingId, UniversalSettingValueDto>> GetAllLogicalSettingsAsync(
            string loggedInUserId,
            string serialNumber,
            CancellationToken cancellationToken,
            bool quanotiaBatterySwitch = false);
    }
}
