/*
 * Contract for device records. It covers software update data, provisioning records and whether
 * provisioning is allowed, creating and reading devices, updating desired and reported settings,
 * and looking up pairings. The settings updates take a user id and an optional cloud platform name
 * that defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    public interface IDeviceManagementRepository
    {
        Task<GetSoftwareUpdateDataDto> GetSoftwareUpdateDataAsync(string userId, SoftwareSetupRequestDeviceDto data);
        Task AddProvisioningRecordAsync(string deviceId, string edgeId, string outcome, string secretUsed, string applicationName);

        /// <summary>
        /// The nullable bool allows a third answer besides allowed and not allowed.
        /// </summary>
        Task<bool?> GetProvisioningAllowAsync(string deviceId);

        Task SafeCreateDeviceAsync(DeviceIds device);
        Task SafeCreateDevicesAsync(IEnumerable<DeviceIds> devices);
        Task CreateOrUpdateDeviceAsync(DeviceFull device);
        Task<DeviceFull> GetDeviceAsync(DeviceIds device);
        Task<DeviceFull> GetRossDeviceBySerialNumberAsync(string serialNumber);
        Task UpdateDeviceSettingsDesiredAsync(string deviceId, string desired, int desiredVersion, string userId, string cloudPlatformName = null);
        Task UpdateDeviceSettingsReportedAsync(string deviceId, string reported, DateTime reportedLastUpdated, string userId, string cloudPlatformName = null);
        Task UpdateDeviceSettingsAsync(string deviceId, string desired, string reported, int desiredVersion, DateTime reportedLastUpdated, string userId, string cloudPlatformName = null);
        /// <summary>
        /// Unlike the other settings updates, this takes a Guid device id and no user id.
        /// </summary>
        Task UpdateDeviceDesiredPatchAndIntentAsync(Guid deviceId, string desiredSettingsPatchJson, string settingsIntentJson);
        Task<PairingStatus> GetRossPairingsAsync(string userId, string serialNumber, string deviceId);
        Task<PairingStatus> GetRossPairingsTrustedAsync(string serialNumber, string deviceId);
    }
}
