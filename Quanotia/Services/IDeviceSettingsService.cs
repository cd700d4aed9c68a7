using System;
using System.Threading.Tasks;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Data.Models;
using Quanotia.Units;

namespace Quanotia.Services
{
    /// <summary>
    /// Each operation has a user variant and a Trusted variant. The Trusted variants take no logged
    /// in user id, so they cannot be scoped to one user's site access.
    /// </summary>
    public interface IDeviceSettingsService
    {
        /// <summary>
        /// Applies limits to inverter's settings, for those limits that are lower than the device's current defaults (keeping the device's defaults for those limits that are higher that the site soft limits).
        /// If null is passed in, the inverter will be set to no limit for that value.
        /// The update is using authorisation, and the logged in user to be authorised for the target site.
        /// Throws an exception if user does not have site/device access.
        /// </summary>
        /// <param name="loggedInUserId">ASPNETUsers.Id of the logged in user that the request is performed as</param>
        /// <param name="publicSiteId"><see cref="Site.PublicSiteId"/> of the target site</param>
        /// <param name="exportLimit">The new grid export soft limit for the site.</param>
        /// <param name="generationLimit">The new generation limit for the site.</param>
        /// <param name="treatNullAsUnlimited">true to treat null value in parameters as active value, not to be used in normal circumstances, only for recovery from "corrupted" siteconfig</param>
        /// <returns><see cref="Task"/> encapsulating the call to SPs and Kafka messaging</returns>
        /// <remarks>
        /// This MUST NOT be used outside of the account UI.
        ///
        /// This method has been introduced to faithfully replicate legacy UPsite functionality
        /// where the site soft limits are updated (via website UI) without any regard to the
        /// immediate effect that has on the non-modified system default (inverterconfig) limits.
        ///
        /// This effectively means we need to have special business logic for allowing the following PUT call
        /// /api/account/v3/site/{SITE_PUBLIC_ID}/limits
        /// which does not exist in legacy UPsite.
        ///
        /// The most straightforward approach was to keep the default device limits at a high value and treat
        /// the raise device default in the future as a Firmware update. This is achieved by making the
        /// MVP firmware to have a high device default (higher than the maximum supported limits in Australia),
        /// then building a mechanism to simulate the site soft limit behaviour when it is updated by the user
        /// from the account UI.
        ///
        /// No other system component is allowed to reference this method.
        /// </remarks>
        Task ApplyNewSiteSoftLimitsToDeviceAsync(string loggedInUserId, string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true);

        /// <summary>
        /// Applies limits to inverter's settings, for those limits that are lower than the device's current defaults (keeping the device's defaults for those limits that are higher that the site soft limits).
        /// This update is done for the specified site ID, and is run as a trusted service, ignoring authorisation around the logged in user's access to a device.
        /// </summary>
        /// <param name="publicSiteId"><see cref="Site.PublicSiteId"/> of the target site</param>
        /// <param name="exportLimit">The new grid export soft limit for the site.</param>
        /// <param name="generationLimit">The new generation limit for the site.</param>
        /// <param name="treatNullAsUnlimited">true to treat null value in parameters as active value, not to be used in normal circumstances, only for recovery from "corrupted" siteconfig</param>
        /// <returns></returns>
        Task ApplyNewSiteSoftLimitsToDeviceTrustedAsync(string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true);

        /// <summary>
        /// Reads the power change ramp limit for the site's inverter.
        /// For performance reasons, the user is NOT checked for access to the siteID.
        /// The <see cref="ISiteDashboardService.GetSiteInfoAsync(string, string, int, int?, System.Threading.CancellationToken)"/> call must be
        /// used prior to calls to this method if access check is required.
        /// </summary>
        /// <param name="loggedInUserId">Id of the ASPNETUsers who requests the operation.</param>
        /// <param name="publicSiteId">The public site id for which to retrieve the information dor.</param>
        /// <returns>A <see cref="Task"/> encapsulating the asynchronous operation which wraps the result as a nullable <see cref="TimeSpan"/> parameter.</returns>
        Task<TimeSpan?> GetPowerRateLimitForSiteAsync(string loggedInUserId, string publicSiteId);

        /// <summary>
        /// Reads the power change ramp limit for the site's inverter as a trusted service.
        /// </summary>
        /// <param name="publicSiteId">The public site id for which to retrieve the information dor.</param>
        /// <returns>A <see cref="Task"/> encapsulating the asynchronous operation which wraps the result as a nullable <see cref="TimeSpan"/> parameter.</returns>
        Task<TimeSpan?> GetPowerRateLimitForSiteTrustedAsync(string publicSiteId);

        /// <summary>
        /// Updates the device's power ramp limit with the new value, as directed by a logged in user (user is authorised for the site).
        /// </summary>
        /// <param name="loggedInUserId">Id of the ASPNETUsers who requests the operation.</param>
        /// <param name="publicSiteId">The public site id for which to update the information dor.</param>
        /// <param name="rampLimit">The new power change ramp limit.</param>
        /// <param name="changeId">Correlation ID of record in SAPphire <see cref="ISiteProggermanService.UpdatePowerChangeRampChangeLogAsync"/></param>
        /// <returns></returns>
        Task UpdatePowerChangeRampForSiteAsync(string loggedInUserId, string publicSiteId, TimeSpan rampLimit, string changeId);

        /// <summary>
        /// Updates the device's power ramp limit with the new value as a trusted service, ignoring site/device authorisation with a logged in user.
        /// </summary>
        /// <param name="publicSiteId">The public site id for which to update the information dor.</param>
        /// <param name="rampLimit">The new power change ramp limit.</param>
        /// <param name="changeId">Correlation ID of record in SAPphire <see cref="ISiteProggermanService.UpdatePowerChangeRampChangeLogAsync"/></param>
        /// <returns></returns>
        Task UpdatePowerChangeRampForSiteTrustedAsync(string publicSiteId, TimeSpan rampLimit, string changeId);

        /// <summary>
        /// Submits a request to Kafka topic instructing inverter to start upgrading firmware.
        /// The query is carried out as a logged in user, who must be an authorised person to modify inverter settings.
        /// The request always targets firmware named Inverter.
        /// </summary>
        /// <param name="loggedInUserId">Id of the ASPNETUsers who requests the operation.</param>
        /// <param name="serialNumber">ID of the inverter to request the change on.</param>
        /// <param name="targetSoftware">Software settings to push to the device, for the required firmware.</param>
        /// <returns>A <see cref="Task"/> that represents the operation of submitting a request to Kafka.</returns>
        Task UpdateDeviceDesiredSoftwareVersionAsync(string loggedInUserId, string serialNumber, SoftwareSettingsDto targetSoftware);

        /// <summary>
        /// Submits a request to Kafka topic instructing inverter to change some of its settings.
        /// The query is carried out as a logged in user, who must be an authorised person to modify inverter settings.
        /// </summary>
        /// <param name="loggedInUserId">Id of the ASPNETUsers who requests the operation.</param>
        /// <param name="serialNumber">ID of the inverter to request the change on.</param>
        /// <param name="jsonPatch">A string on Json Patch (RFC 6902) structure that contains list of ops, relative paths, and new values for each value that needs changing.</param>
        /// <param name="intent">Additional information submitted as part of the design resson to submit JSON Patch change.</param>
        /// <param name="updateDeviceSettings">Flag that determines whether the inverter should be notified of the change, or only the DesiredInverterConfig is updated in the Device Table.</param>
        /// <returns>A <see cref="Task"/> that represents the operation of submitting a request to Kafka.</returns>
        Task UpdateDesiredDeviceSettingsFromObjectPatchAsync(string loggedInUserId, string serialNumber, object jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true);

        /// <summary>
        /// Submits a request to Kafka topic instructing inverter to change some of its settings.
        /// The query is carried out as a logged in user, who must be an authorised person to modify inverter settings.
        /// </summary>
        /// <param name="loggedInUserId">Id of the ASPNETUsers who requests the call.</param>
        /// <param name="serialNumber">ID of the inverter to request the change on.</param>
        /// <param name="jsonPatch">A string on Json Patch (RFC 6902) structure that contains list of ops, relative paths, and new values for each value that needs changing.</param>
        /// <param name="intent">Additional information submitted as part of the design resson to submit JSON Patch change.</param>
        /// <param name="updateDeviceSettings">Flag that determines whether the inverter should be notified of the change, or only the DesiredInverterConfig is updated in the Device Table.</param>
        /// <returns>A <see cref="Task"/> that represents the operation of submitting a request to Kafka.</returns>
        Task UpdateDesiredDeviceSettingsFromJsonPatchAsync(string loggedInUserId, string serialNumber, string jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true);

        /// <summary>
        /// Submits a request to Kafka topic instructing inverter to change some of its settings, in the context of a service (not on behalf of a user). DO NOT USE in contexts when a user is available.
        /// Access should be governed either by special role, or verified supplied credentials.
        /// </summary>
        /// <param name="serialNumber">ID of the inverter to request the change on.</param>
        /// <param name="jsonPatch">A string on Json Patch (RFC 6902) structure that contains list of ops, relative paths, and new values for each value that needs changing.</param>
        /// <param name="intent">Additional information submitted as part of the design resson to submit JSON Patch change.</param>
        /// <param name="updateDeviceSettings">Flag that determines whether the inverter should be notified of the change, or only the DesiredInverterConfig is updated in the Device Table.</param>
        /// <returns>A <see cref="Task"/> that represents the operation of submitting a request to Kafka.</returns>
        Task UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync(string serialNumber, string jsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true);

        /// <summary>
        /// Takes only a serial number and no user id, so no per-user access context is passed for
        /// this call.
        /// </summary>
        Task ResetInverterFirmwareUpdateRetries(string serialNumber);

        /// <summary>
        /// Like the retry reset, this is keyed by serial number alone, with no user id.
        /// </summary>
        Task EnsureInverterIsOutOfAgingMode(string serialNumber);
    }
}
