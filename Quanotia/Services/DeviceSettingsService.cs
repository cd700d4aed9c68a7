/*
 * Applies desired-settings changes to devices and reads their ramp-rate settings. Each change has
 * three steps: load the device's current info and settings, have a settings builder produce a JSON
 * patch and an intent, then send that patch through UpdateDeviceControlInternalTrustedAsync. That
 * method stores the patch and intent in the device management repository, then pushes the patch to
 * either the Tuya or the Azure hub service. Public methods come in pairs: the user variant rejects
 * a blank user id, and the Trusted variant passes null for it, which makes the shared internal
 * method use the repository lookups that take no user. Site-level operations expand a public site
 * id into its primary product or its product list.
 */
namespace Quanotia.Services
{
    using global::Quanotia.Extensions.Logging;
    using Newtonsoft.Json;
    using NodaTime;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using global::Quanotia.Contracts.Api.Settings;
    using global::Quanotia.Contracts.Api.Settings.Models;
    using global::Quanotia.Contracts.Api.Settings.Readers;
    using global::Quanotia.Contracts.DeviceSettings;
    using global::Quanotia.Contracts.Product;
    using global::Quanotia.Dashboard;
    using global::Quanotia.Data.Models;
    using global::Quanotia.Contracts.ViewModels;
    using global::Quanotia.Data;
    using global::Quanotia.Data.Repositories;
    using global::Quanotia.Data.Services;
    using static global::Quanotia.Utils.Serialization;
    using global::Quanotia.Units;

    /// <summary>
    /// Turns settings requests into JSON patches and sends them to each device's cloud platform,
    /// after an access check when a user id is given.
    /// </summary>
    public class DeviceSettingsService : IDeviceSettingsService
    {
        private readonly ILoggerService loggerService;
        private readonly IClock clock;
        private readonly Quanotia.Data.Services.IIotHubServiceNoAzureModels iotHubService;
        private readonly ISiteRepository siteRepository;
        private readonly ISpecificationRepository specificationRepository;
        private readonly IProductDbRepository productDbRepository;
        private readonly IDeviceManagementRepository deviceManagementRepository;
        private readonly Quanotia.Data.Services.IIotHubServiceNoAzureModels tuyaService;
        private readonly IHubServiceNoModelsFactory hubServiceNoModelsFactory;

        public DeviceSettingsService(
            ILoggerService loggerService,
            IClock clock,
            IHubServiceNoModelsFactory hubServiceNoModelsFactory,
            ISiteRepository siteRepository,
            ISpecificationRepository specificationRepository,
            IProductDbRepository productDbRepository,
            IDeviceManagementRepository deviceManagementRepository)
        {
            this.loggerService = loggerService ?? throw new ArgumentNullException(nameof(loggerService));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.hubServiceNoModelsFactory = hubServiceNoModelsFactory ?? throw new ArgumentNullException(nameof(hubServiceNoModelsFactory));
            this.siteRepository = siteRepository ?? throw new ArgumentNullException(nameof(siteRepository));
            this.specificationRepository = specificationRepository ?? throw new ArgumentNullException(nameof(specificationRepository));
            this.productDbRepository = productDbRepository ?? throw new ArgumentNullException(nameof(productDbRepository));
            this.deviceManagementRepository = deviceManagementRepository ?? throw new ArgumentNullException(nameof(deviceManagementRepository));

            // The Azure and Tuya hub services are resolved once here, but the update and command
            // methods below ask the factory again on each call.
            this.iotHubService = hubServiceNoModelsFactory.GetHubService(CloudPlatformType.Azure);
            this.tuyaService = hubServiceNoModelsFactory.GetHubService(CloudPlatformType.Tuya);
        }

        /// <summary>
        /// A blank or whitespace user id is rejected here, so that null can only reach the internal
        /// method through the Trusted variant, where it selects the lookups that take no user.
        /// </summary>
        public async Task ApplyNewSiteSoftLimitsToDeviceAsync(string loggedInUserId, string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true)
        {
            if (string.IsNullOrWhiteSpace(loggedInUserId))
            {
                throw new ArgumentNullException(nameof(loggedInUserId));
            }

            await ApplyNewSiteSoftLimitsToDeviceInternalAsync(loggedInUserId, publicSiteId, exportLimit, generationLimit, treatNullAsUnlimited).ConfigureAwait(false);
        }

        public async Task ApplyNewSiteSoftLimitsToDeviceTrustedAsync(string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true)
        {
            await ApplyNewSiteSoftLimitsToDeviceInternalAsync(null, publicSiteId, exportLimit, generationLimit, treatNullAsUnlimited).ConfigureAwait(false);
        }

        public async Task<TimeSpan?> GetPowerRateLimitForSiteAsync(string loggedInUserId, string publicSiteId)
        {
            // No blank-id check is made here; the user id goes straight to the site repository's
            // product lookup.
            var siteDevices = await this.siteRepository.GetSiteProducts(publicSiteId, loggedInUserId).ConfigureAwait(false);
            return await GetPowerRateLimitForSiteInternalAsync(siteDevices).ConfigureAwait(false);
        }

        public async Task<TimeSpan?> GetPowerRateLimitForSiteTrustedAsync(string publicSiteId)
        {
            var siteDevices = await this.siteRepository.GetSiteProductsTrustedAsync(publicSiteId).ConfigureAwait(false);
            return await GetPowerRateLimitForSiteInternalAsync(siteDevices).ConfigureAwait(false);
        }

        public async Task UpdatePowerChangeRampForSiteAsync(string loggedInUserId, string publicSiteId, TimeSpan rampLimit, string changeId)
        {
            if (string.IsNullOrWhiteSpace(loggedInUserId))
            {
                throw new ArgumentNullException(nameof(loggedInUserId));
            }

            await UpdatePowerChangeRampForSiteInternalAsync(loggedInUserId, publicSiteId, rampLimit, changeId).ConfigureAwait(false);
        }

        public async Task UpdatePowerChangeRampForSiteTrustedAsync(string publicSiteId, TimeSpan rampLimit, string changeId)
        {
            await UpdatePowerChangeRampForSiteInternalAsync(null, publicSiteId, rampLimit, changeId).ConfigureAwait(false);
        }


        /// <summary>
        /// The device is read using the user's id, and the patch then passes through
        /// UpdateDeviceControlInternalAsync, so HasProductAccessAsync must also pass before
        /// anything is stored or sent.
        /// </summary>
        public async Task UpdateDeviceDesiredSoftwareVersionAsync(string loggedInUserId, string serialNumber, SoftwareSettingsDto targetSoftware)
        {
            var deviceInfoAndSettings = await this.specificationRepository.GetDeviceInfoAndSettings(loggedInUserId, serialNumber).ConfigureAwait(false);

            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(deviceInfoAndSettings, this.clock);
            builder.UpdateSoftwareVersion(targetSoftware);

            // ToPatchString returns both the JSON patch and the intent that goes with it, and both
            // are forwarded together.
            var patch = builder.ToPatchString();
            await UpdateDeviceControlInternalAsync(loggedInUserId, serialNumber, patch.patch, patch.intent).ConfigureAwait(false);
        }

        public async Task UpdateDesiredDeviceSettingsFromObjectPatchAsync(
            string loggedInUserId,
            string serialNumber,
            object jsonPatch,
            DeviceSettingsIntent intent = null,
            bool updateDeviceSettings = true)
        {
            // The object is serialized with the SettingsIncludeNullsBlueprint settings before the
            // user access check runs, so a serialization error surfaces before any access check.
            string json = JsonConvert.SerializeObject(jsonPatch, SettingsIncludeNullsBlueprint);
            await UpdateDeviceControlInternalAsync(loggedInUserId, serialNumber, json, intent, updateDeviceSettings).ConfigureAwait(false);
        }

        public async Task UpdateDesiredDeviceSettingsFromJsonPatchAsync(
            string loggedInUserId,
            string serialNumber,
            string jsonPatch,
            DeviceSettingsIntent intent = null,
            bool updateDeviceSettings = true)
        {
            await UpdateDeviceControlInternalAsync(loggedInUserId, serialNumber, jsonPatch, intent, updateDeviceSettings).ConfigureAwait(false);
        }

        public async Task UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync(
            string serialNumber,
            string jsonPatch,
            DeviceSettingsIntent intent = null,
            bool updateDeviceSettings = true)
        {
            // No user access check happens on this path; the patch goes directly to the storing
            // and sending step.
            await UpdateDeviceControlInternalTrustedAsync(serialNumber, jsonPatch, intent, updateDeviceSettings).ConfigureAwait(false);
        }


        public async Task ResetInverterFirmwareUpdateRetries(string serialNumber)
        {
            try
            {
                var device = await this.deviceManagementRepository.GetRossDeviceBySerialNumberAsync(serialNumber).ConfigureAwait(false);

                if (device == null)
                {
                    throw new Exception($"No device found for product {serialNumber}.");
                }

                // Up to four sends are made in total. For example, failures one, two and three
                // raise attempts to 1, 2 and 3, and each is followed by a 10 second delay; a
                // fourth failure makes attempts 4, which rethrows.
                int attempts = 0;
                while (true)
                {
                    try
                    {
                        // A CloudPlatformName that doesn't parse as a CloudPlatformType, including
                        // null, falls back to the Azure hub service.
                        var cloudPlatformTypeParsed = Enum.TryParse(device.CloudPlatformName, out CloudPlatformType cloudPlatformType);
                        await this.hubServiceNoModelsFactory.GetHubService(cloudPlatformTypeParsed ? cloudPlatformType : CloudPlatformType.Azure)
                            .SendDirectCommandAsync(
                                device.DeviceId,
                                "reset_firmware_fetcher",
                                TimeSpan.FromSeconds(10)).ConfigureAwait(false); // 10 seconds timeout of device response
                        break;
                    }
                    catch
                    {
                        attempts++;
                        if (attempts <= 3)
                        {
                            await Task.Delay(TimeSpan.FromSeconds(10));
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including the missing device and the rethrown last send error, is
                // logged with its message here and then rethrown to the caller.
                this.loggerService.Error($"ResetInverterFirmwareUpdateRetries failed for product {serialNumber}. Message: {exception.Message}");
                throw;
            }
        }

        public async Task EnsureInverterIsOutOfAgingMode(string serialNumber)
        {
            try
            {
                var deviceInfoAndSettings = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);
                // The device is loaded without a user id, and the builder disables ageing mode
                // against the settings it was given, so the outcome depends on what those current
                // settings show.
                ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(deviceInfoAndSettings, this.clock);
                builder.DisableAgeingMode();

                var patch = builder.ToPatchString();
                await UpdateDeviceControlInternalTrustedAsync(serialNumber, patch.patch, patch.intent).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // A failure inside the update step has already been logged there, so such an error
                // is logged twice, once by each method.
                this.loggerService.Error($"EnsureInverterIsOutOfAgingMode failed for product {serialNumber}. Message: {exception.Message}");
                throw;
            }
        }

        internal async Task ApplyNewSiteSoftLimitsToDeviceInternalAsync(string loggedInUserId, string publicSiteId, Watt? exportLimit, VoltAmps? generationLimit, bool treatNullAsUnlimited = true)
        {
            // The primary product is always looked up without the user, even when a user id is
            // given; the user id only affects the settings lookup that follows.
            string primaryDevice = await this.siteRepository.GetPrimaryProductForSiteTrustedAsync(publicSiteId, CancellationToken.None).ConfigureAwait(false);

            if (primaryDevice == null)
            {
                throw new Exception($"Unable to locate site {publicSiteId}.");
            }

            // A null user id is the signal from the Trusted public variant, and it selects the
            // settings lookup that takes no user.
            DeviceInfoAndSettings deviceInfoAndSettings = loggedInUserId == null ?
                                                              await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(primaryDevice).ConfigureAwait(false) :
                                                              await this.specificationRepository.GetDeviceInfoAndSettings(loggedInUserId, primaryDevice).ConfigureAwait(false);

            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(deviceInfoAndSettings, this.clock);

            // If both limits are given, or nulls count as unlimited, both go to AddSoftSiteLimits,
            // nulls included. For example, with an export limit of 5000 W, no generation limit and
            // treatNullAsUnlimited false, only AddSoftSiteExportLimit runs. If both are null and
            // the flag is false, no limit is added, but a patch is still built and sent.
            if ((exportLimit != null && generationLimit != null) || treatNullAsUnlimited)
            {
                builder.AddSoftSiteLimits(exportLimit, generationLimit);
            }
            else if (exportLimit != null)
            {
                builder.AddSoftSiteExportLimit(exportLimit);
            }
            else if (generationLimit != null)
            {
                builder.AddSoftSiteGenerationLimit(generationLimit);
            }

            var patch = builder.ToPatchString();
            // The patch goes to the primary device only, and through the path with no product
            // access check, whichever public variant was called.
            await UpdateDeviceControlInternalTrustedAsync(primaryDevice, patch.patch, patch.intent).ConfigureAwait(false);
        }

        internal async Task<TimeSpan?> GetPowerRateLimitForSiteInternalAsync(List<ProductInfoLightVM> siteDevices)
        {
            // Only devices that report a ramp rate limit contribute, so devices without one don't
            // pull the average toward zero.
            List<TimeSpan> rampRates = new List<TimeSpan>();
            foreach (var siteDevice in siteDevices)
            {
                var deviceInfoAndSettings = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(siteDevice.Number).ConfigureAwait(false);
                ICommonSettingsReader reader = SettingsReaderProvider.Get(deviceInfoAndSettings);
                var deviceRampRate = reader.GetPowerRampRateLimit();
                if (deviceRampRate.HasValue)
                {
                    rampRates.Add(deviceRampRate.Value);
                }
            }

            // An empty device list, or a list where no device has a ramp rate, gives null rather
            // than a zero TimeSpan.
            if (rampRates.Any() == false)
            {
                  return null;
            }

            // This is a plain arithmetic mean in milliseconds. For example, devices reporting 2 s
            // and 4 s average to 3000 ms, which is returned as 3 s.
            var averageMilliSeconds = rampRates.Average(r => r.TotalMilliseconds);
            var averageRate = TimeSpan.FromMilliseconds(averageMilliSeconds);

            return averageRate;
        }

        internal async Task UpdatePowerChangeRampForSiteInternalAsync(string loggedInUserId, string publicSiteId, TimeSpan rampLimit, string changeId)
        {
            // Only the product list depends on the user; each device's settings are then read and
            // written with no per-device user check.
            List<ProductInfoLightVM> siteDevices = loggedInUserId == null
                                                       ? await this.siteRepository.GetSiteProductsTrustedAsync(publicSiteId).ConfigureAwait(false)
                                                       : await this.siteRepository.GetSiteProducts(publicSiteId, loggedInUserId).ConfigureAwait(false);

            // Devices are updated one after another, so an exception on one device stops the loop,
            // and devices earlier in the list keep the new ramp limit.
            foreach (var siteDevice in siteDevices)
            {
                var deviceInfoAndSettings = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(siteDevice.Number).ConfigureAwait(false);

                ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(deviceInfoAndSettings, this.clock);
                // The same ramp limit and change id are applied to every device in the site.
                builder.OverrideDesiredPowerRampRateLimit(rampLimit, changeId);

                var patch = builder.ToPatchString();
                await UpdateDeviceControlInternalTrustedAsync(siteDevice.Number, patch.patch, patch.intent).ConfigureAwait(false);
            }
        }

        private async Task UpdateDeviceControlInternalAsync(string loggedInUserId, string serialNumber, string desiredSettingsJsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true)
        {
            // This is the only gate on the user paths that end here; on false the patch is neither
            // stored nor sent.
            if (await this.productDbRepository.HasProductAccessAsync(loggedInUserId, serialNumber) == false)
            {
                throw new UnauthorizedAccessException("Logged-in user doesn't has access to alter device");
            }

            await UpdateDeviceControlInternalTrustedAsync(serialNumber, desiredSettingsJsonPatch, intent, updateDeviceSettings).ConfigureAwait(false);
        }

        private async Task UpdateDeviceControlInternalTrustedAsync(string serialNumber, string desiredSettingsJsonPatch, DeviceSettingsIntent intent = null, bool updateDeviceSettings = true)
        {
            try
            {
                var device = await this.deviceManagementRepository.GetRossDeviceBySerialNumberAsync(serialNumber).ConfigureAwait(false);

                if (device == null)
                {
                    throw new Exception($"No device found for product {serialNumber}.");
                }

                // When updateDeviceSettings is false, the stored patch and intent are left as they
                // were, and the patch is only sent to the cloud platform.
                if (updateDeviceSettings)
                {
                    // A null intent is stored as a null string rather than as serialized JSON.
                    string intentAsJson = intent == null ? null : JsonConvert.SerializeObject(intent, QuanotiaFormattedJsonSettings);
                    this.deviceManagementRepository.UpdateDeviceDesiredPatchAndIntentAsync(device.Id, desiredSettingsJsonPatch, intentAsJson).Wait();
                }

                // Routing is an exact string comparison against the Tuya enum name; any other
                // CloudPlatformName, including null, goes to Azure.
                if (device.CloudPlatformName == CloudPlatformType.Tuya.ToString())
                {
                    await UpdateDesiredSettingsOnDeviceTwinInternalToTuyaAsync(device.DeviceId, desiredSettingsJsonPatch).ConfigureAwait(false);
                }
                else
                {
                    await UpdateDesiredSettingsOnDeviceTwinInternalAsync(device.DeviceId, desiredSettingsJsonPatch).ConfigureAwait(false);
                }
            }
            catch
            {
                // The log message carries only the serial number, not the exception, and the
                // original exception is rethrown unchanged.
                this.loggerService.Error($"UpdateDeviceControlInternalAsync was unable to update the device for product {serialNumber}.");
                throw;
            }
        }

        /// <summary>
        /// Returns normally when access is granted and throws UnauthorizedAccessException
        /// otherwise. The product is fetched before the user type is checked.
        /// </summary>
        private async Task ValidateUserHasControlAccessInternalAsync(string loggedInUserId, string serialNumber)
        {
            var product = await this.productDbRepository.GetQuanotiaProductAsync(serialNumber, loggedInUserId).ConfigureAwait(false);
            var userType = await this.productDbRepository.GetUserTypeTrustedAsync(loggedInUserId).ConfigureAwait(false);

            var user = new QuanotiaUserFromDb()
                       {
                           UserId = loggedInUserId,
                           UserType = userType
                       };

            // A super user is granted control without any per-product access data being read.
            if (userType == UserType.SuperUser)
            {
                return;
            }

            var accessData = await this.productDbRepository.GetProductAccessForUserAsync(product, user).ConfigureAwait(false);
            // The DeviceControl entry must exist and be AccessType.RW; a missing entry or any
            // other access type leads to the throw below.
            bool hasReadAccess = accessData.ContainsKey(ConfigurationType.DeviceControl);
            bool hasReadWriteAccess = hasReadAccess && (accessData[ConfigurationType.DeviceControl] == AccessType.RW);

            if (hasReadWriteAccess == false)
            {
                throw new UnauthorizedAccessException("Logged-in user doesn't has access to control settings");
            }
        }

        private async Task UpdateDesiredSettingsOnDeviceTwinInternalAsync(string deviceId, string desiredSettingPatch)
        {
            // The patch is inserted verbatim into the Azure envelope, so it must itself be a valid
            // JSON value. For example, a patch {"a":1} becomes {"properties": {"desired":
            // {"settings": {"a":1} }}}. The doubled braces are escapes in the interpolated string.
            string fullJson = $@"{{""properties"": {{""desired"": {{""settings"": {desiredSettingPatch} }}}}}}";

            await this.hubServiceNoModelsFactory.GetHubService(CloudPlatformType.Azure).UpdateDesiredPropertiesAsync(deviceId, fullJson).ConfigureAwait(false);
        }

        private async Task UpdateDesiredSettingsOnDeviceTwinInternalToTuyaAsync(string deviceId, string desiredSettingPatch)
        {
            // Tuya gets a flatter envelope than Azure, with no properties or desired level. For
            // example, a patch {"a":1} becomes {"settings": {"a":1} }.
            string fullJson = $@"{{""settings"": {desiredSettingPatch} }}";
            await this.hubServiceNoModelsFactory.GetHubService(CloudPlatformType.Tuya).UpdateDesiredPropertiesAsync(deviceId, fullJson).ConfigureAwait(false);
        }
    }
}
