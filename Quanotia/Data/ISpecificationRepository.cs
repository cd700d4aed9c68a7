using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.Data.Models;
using System.Threading.Tasks;

namespace Quanotia.Data
{

    /// <summary>
    /// Provides the single source of truth on all product's identity and capabilities.
    /// Notes: HardwareFirmwareSpecification capability lists are decremental. E.g. ChasON
    /// is able to do everything agera does, and plus more capabilities.
    /// </summary>
    public interface ISpecificationRepository
    {
        Task<HardwareFirmwareSpecification> GetSpecAsync(string userId, string serialNumber);
        Task<InstallationSpecification> GetInstallationSpecAsync(string userId, string serialNumber);

        /// <summary>
        /// The dashboard banner specification
        /// </summary>
        /// <param name="userId">The logged in user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>A DashboardBannerSpecification object.</returns>
        Task<DashboardBannerSpecification> GetDashboardBannerAsync(string userId, string serialNumber);
        Task<DashboardBannerSpecification> GetDashboardBannerTrustedAsync(string serialNumber);

        /// <summary>
        /// Gets the model information.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>A tuple containing model info object and a DesiredAndReported object.</returns>
        Task<(ModelInfo, DesiredAndReported)> GetModelInfoAsync(string userId, string serialNumber);
        Task<DesiredAndReportedString> GetDesiredAndReported(string serialNumber);

        Task<InverterIdentityCard> GetIdCardAsync(string userId, string serialNumber);
        Task<InverterIdentityCard> GetIdCardTrustedAsync(string serialNumber);
        Task<InverterIdCardWithDisplay> GetIdCardWithDisplayTrustedAsync(string serialNumber);

        Task<bool> CheckInverterSuitableAsWarrantyReplacementAsync(string userId, string serialNumber);

        /// <summary>
        /// Gets the Device Info and account settings.
        /// </summary>
        Task<DeviceInfoAndSettings> GetDeviceInfoAndSettings(string userId, string serialNumber, System.DateTime? asOf = null);
        Task<DeviceInfoAndSettings> GetDeviceInfoAndSettingsTrustedAsync(string serialNumber, System.DateTime? asOf = null);
        Task<DeviceInfoAndSettings> GetDeviceInfoAndSettingsByDeviceTrustedAsync(string deviceId, System.DateTime? asOf = null);
        /// <summary>
        /// Takes the serial number first and the logged-in user id second; the result is an unnamed
        /// pair of strings.
        /// </summary>
        Task<(string, string)> GetDisplayName(string serialNumber, string loggedInUserId);
    }
}
