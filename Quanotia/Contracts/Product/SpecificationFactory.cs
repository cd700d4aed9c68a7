using Cloud.Entities.EntityHelpers;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Utils;
using System;
using System.Linq;

namespace Quanotia.Contracts.Product
{
    /// <summary>
    /// Factory implementation for creating <see cref="UnifiedElectricalSettings"/> instances.
    /// </summary>
    public static class SpecificationFactory
    {
        /// <summary>
        /// Retrives a <see cref="HardwareFirmwareSpecification"/> for the <paramref name="identityCard"/>.
        /// </summary>
        /// <param name="identityCard">A sn+model+version combination.</param>
        /// <returns><see cref="HardwareFirmwareSpecification"/> likely match with this product version.</returns>
        public static HardwareFirmwareSpecification Get(InverterIdentityCard identityCard)
        {
            // A null card is not an error: it falls back to the capabilities of an unknown model
            // rather than throwing, so callers always get a specification.
            if (identityCard == null)
                return Get(new ModelInfo(HardwareModel.Unknown, 0));

            var deviceModelDetails = identityCard.GetModelInfo();
            // The card may carry a model string that cannot be resolved; that case gets the same
            // unknown-model fallback as a null card.
            if (deviceModelDetails == null)
                return Get(new ModelInfo(HardwareModel.Unknown, 0));

            return Get(deviceModelDetails);
        }

        /// <summary>
        /// Retrives a <see cref="HardwareFirmwareSpecification"/> for the <paramref name="details"/>.
        /// Does not add default values to any unknown properties and returns best effort match based on the data available.
        /// </summary>
        /// <param name="details">Required data to best determine hardware and firmware capabilities.</param>
        /// <returns><see cref="HardwareFirmwareSpecification"/> likely match with this product version and data.</returns>
        public static HardwareFirmwareSpecification Get(ModelInfo details)
        {
            // details is dereferenced without a check, so a null ModelInfo throws
            // NullReferenceException here, unlike the card overload.
            return DoGet(details.HardwareModel, details.ArmVersion, details.RossMajorVersion);
        }

        /// <summary>
        /// Retrives a <see cref="HardwareSettings"/> for the <paramref name="details"/>.
        /// Does not add default values to any unknown properties and returns best effort match based on the data available.
        /// </summary>
        /// <param name="details">Required data to best determine hardware capabilities.</param>
        public static HardwareSettings GetHardware(ModelInfo details)
        {
            // The Ross major version is passed as zero, so only model and ARM version decide the
            // match; the first candidate wins and null is returned when none match.
            var hardwareSettings = new HardwareConfigurationProvider().TryIdentifyDevice(
                                                                    hardwareType: HardwareType.Inverter,
                                                                    hardwareModel: details.HardwareModel,
                                                                    firmwareVersion: details.ArmVersion,
                                                                    rossBigVersion: 0);

            // Order of the provider's candidates matters: only the first is kept.
            return hardwareSettings.FirstOrDefault();
        }

        /// <summary>
        /// Retrives a <see cref="InstallationSpecification"/> for the <paramref name="details"/>.
        /// Does not add default values to any unknown properties and returns best effort match based on the data available.
        /// NOTE: Should only be used in testing code!
        /// </summary>
        /// <param name="details">Required data to best determine hardware capabilities.</param>
        public static InstallationSpecification ForTestsOnly(ModelInfo details)
            => new InstallationSpecification(Get(details), false, false, false);

        /// <summary>
        /// Retrives a <see cref="HardwareSpecification"/> for the <paramref name="inverterModel"/>.
        /// </summary>
        /// <param name="inverterModel">A model string ie C10_V2.</param>
        /// <returns><see cref="HardwareSpecification"/> likely match with this product version and data.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If model name provide does not have a valid hardware model.</exception>
        public static HardwareSpecification Get(string inverterModel)
        {
            var inverterHardwareModel = HardwareModelHelpers.ParseModelName(inverterModel);
            // Unlike the ModelInfo overloads, an unrecognised model string is rejected instead of
            // mapped to default capabilities.
            if (inverterHardwareModel == HardwareModel.Unknown)
            {
                // we can't provide specifications for something unknown
                throw new ArgumentOutOfRangeException(nameof(inverterModel), $"Unable to provide specification for '{inverterModel}'");
            }

            var family = new HardwareConfigurationProvider().IdentifyFamily(HardwareType.Inverter, inverterHardwareModel);
            return new HardwareSpecification(family, inverterHardwareModel);
        }

        /// <summary>
        /// Retrives a <see cref="HardwareSpecification"/> for the <paramref name="inverterModel"/>.
        /// </summary>
        /// <param name="inverterModel">A model string ie C10_V2.</param>
        /// <param name="specification">The device hardware capabilities .</param>
        /// <returns><see cref="bool"/> indicating whether a valid <see cref="HardwareSpecification"/> was identified.</returns>
        public static bool TryGet(string inverterModel, out HardwareSpecification specification)
        {
            // The catch also swallows any exception from the provider lookup, so every failure
            // reads as false with a null specification.
            try
            {
                // If the model isn't one of the known models, early out
                if (HardwareModelHelpers.ParseModelName(inverterModel) == HardwareModel.Unknown)
                {
                    specification = null;
                    return false;
                }

                specification = Get(inverterModel);
                return true;
            }
            catch
            {
                specification = null;
                return false;
            }
        }

        /// <summary>
        /// Retrives a <see cref="UnifiedElectricalSettings"/> for the inverter settings.
        /// </summary>
        /// <param name="softwareVersion">Identifies the Ross version.</param>
        /// <param name="electricalConfiguration">For Ross1 settings, contains the <see cref="ElectricalConfiguration" />.</param>
        /// <param name="desiredDeviceSettings">For Ross2 settings, contains the <see cref="RossDesiredSettings" />.</param>
        /// <param name="deviceSettingsIntent">For Ross2 settings, contains the <see cref="DeviceSettingsIntent" />.</param>
        /// <param name="reportedDeviceSettings">For Ross2 settings, contains the <see cref="RossReportedSettings" />.</param>
        /// <param name="hardwareConfigurationName">For Ross2 settings, hardware configuration name.</param>
        /// <param name="inverterSerialNumber">For Ross2 settings, inverter serial number.</param>
        /// <param name="inverterModelName">For Ross2 settings, inverter model name.</param>
        /// <param name="inverterFirmwareVersion">Applicable to both Ross version settings. For Ross1 settings, this field is Inverter Version.</param>
        /// <param name="reportedLastUpdated">Time when the device last updated the config settings.</param>
        /// <param name="desiredVersion">The Desired version of this device settings</param>
        /// <param name="explicitSettings">For Ross2 settings, identifies modified/known Ross2 settings.</param>
        /// <returns>Combined <see cref="UnifiedElectricalSettings" />.</returns>
        public static UnifiedElectricalSettings GetUnifiedElectricalSettings(
            string softwareVersion,
            string electricalConfiguration,
            string desiredDeviceSettings,
            string deviceSettingsIntent,
            string reportedDeviceSettings,
            string hardwareConfigurationName,
            string inverterSerialNumber,
            string inverterModelName,
            string inverterFirmwareVersion,
            DateTime? reportedLastUpdated,
            long? desiredVersion,
            ExplicitSettings explicitSettings)
        {
            // The version string alone picks the path: Ross1 reads only electricalConfiguration,
            // and every Ross2-only argument is ignored on that path.
            var softwareSettings = new RossVersion(softwareVersion);

            if (softwareSettings.IsRoss1)
            {
                // A null or empty electricalConfiguration makes DeserializeObject return null, so
                // the next call throws; the Ross1 path has no empty-object fallback.
                var econfig = Newtonsoft.Json.JsonConvert.DeserializeObject<ElectricalConfiguration>(electricalConfiguration);
                // Legacy battery fields are patched before conversion so the unified view is built
                // from the corrected values.
                econfig.PatchLegacyBatteryInfo();

                return UnifiedElectricalSettingsHelper.FromElectricalConfiguration(econfig);
            }

            // Ross2
            var desiredSettings = RossDesiredSettings.FromJson(desiredDeviceSettings ?? "{}");
            // Missing Ross2 payloads are read as empty JSON objects so a device that has reported
            // nothing still yields settings instead of failing.
            var reportedSettings = RossReportedSettings.FromJson(reportedDeviceSettings ?? "{}");
            // The intent is read with the shared formatted settings, not Newtonsoft defaults, so
            // its naming and formats must match what was stored.
            var intent = Newtonsoft.Json.JsonConvert.DeserializeObject<DeviceSettingsIntent>(deviceSettingsIntent ?? "{}", Serialization.QuanotiaFormattedJsonSettings);

            var viewModelInverter = new InverterIdentityCard(
                inverterSerialNumber,
                inverterModelName,
                inverterFirmwareVersion,
                softwareSettings.RossVersionNumber,
                hardwareConfigurationName);

            var dto = new DeviceSettingsDto(reportedSettings, desiredSettings, intent, viewModelInverter, explicitSettings, reportedLastUpdated, desiredVersion);
            // The reader is chosen from the whole DTO, so all parts, including identity and
            // explicit settings, must be set before this call.
            ICommonSettingsReader reader = SettingsReaderProvider.Get(dto);
            return UnifiedElectricalSettingsHelper.FromSettings(reader);
        }

        // Default values for each product are passed into the capabilities stack for
        // A) hardware already released with no capabilities or
        // B) unknown hardware families, where the vague but at least capable hardware capabilities are identified.
        private static HardwareFirmwareSpecification DoGet(HardwareModel hardwareModel, ushort armVersion, ushort rossMajorVersion)
        {
            // An unknown model skips the provider entirely and uses the unsupported-inverter
            // configuration.
            if (hardwareModel == HardwareModel.Unknown)
            {
                return ToProductModelDefaults(hardwareModel, SupportedHardwareConfigurations.UnsupportedInverterConfiguration, armVersion);
            }

            var provider = new HardwareConfigurationProvider();

            // First try: exact match on model, ARM version and Ross major version.
            var hardware = provider.TryIdentifyDevice(HardwareType.Inverter, hardwareModel, armVersion, rossMajorVersion).FirstOrDefault();
            if (hardware == null || hardware.HardwareFamily == HardwareFamily.Unknown)
            {
                // Second try matches on model and ARM version only, passing zero for Ross; a
                // hit here is kept even if its family is still unknown.
                hardware = provider.TryIdentifyDevice(HardwareType.Inverter, hardwareModel, armVersion, 0).FirstOrDefault();
                if (hardware == null)
                {
                    // Final fallback so ToProductModelDefaults never receives null.
                    hardware = SupportedHardwareConfigurations.UnsupportedInverterConfiguration;
                }
            }

            return ToProductModelDefaults(hardwareModel, hardware, armVersion);
        }

        private static HardwareFirmwareSpecification ToProductModelDefaults(HardwareModel hardwareModel, HardwareSettings hardwareConfig, ushort armVersion)
        {
            // Capabilities are taken for the specific model, since one configuration can cover
            // several models of a family.
            var capability = hardwareConfig.GetCapabilities(hardwareModel);

            // Arguments are positional, so their order must match the
            // HardwareFirmwareSpecification constructor exactly.
            return new HardwareFirmwareSpecification(
                hardwareModel,
                armVersion,
                capability.MaxExportPower.AsInt(),
                capability.MinExportPower.AsInt(),
                capability.MaxInverterExportPowerPlateRating.AsInt(),
                capability.MaxInverterImportPowerPlateRating.AsInt(),
                capability.MaxBatteryChargePower.AsInt(),
                capability.MaxBatteryDischargePower.AsInt(),
                capability.MinBatteryCount,
                capability.MaxBatteryCount,
                capability.MinChargeCurrent.AsInt(),
                capability.MaxChargeCurrent.AsInt(),
                capability.MinDischargeCurrent.AsInt(),
                capability.MaxDischargeCurrent.AsInt(),
                capability.MinWorkModePower.AsInt(),
                capability.MaxWorkModePower.AsInt(),
                capability.MinSiteExportPower,
                capability.MinSiteExportPower.AsInt(),
                capability.MaxSiteExportPower.AsInt(),
                capability.MinSiteExportPowerHardW,
                capability.MaxSiteExportPowerHardW,
                capability.MinSiteGenerationPowerSoftVA,
                capability.MaxSiteGenerationPowerSoftVA,
                capability.MinSiteGenerationPowerHardVA,
                capability.MaxSiteGenerationPowerHardVA,
                capability.MaxLaggingPowerFactor,
                capability.MaxLeadingPowerFactor,
                capability.MinOnGridSoCLimit,
                capability.MaxOnGridSoCLimit,
                capability.MinOffGridSoCLimit,
                capability.MaxOffGridSoCLimit,
                capability.MinSmartLoadControlTriggerPowerW,
                capability.MaxSmartLoadControlTriggerPowerW,
                capability.IsFirstRelayConfigurable,
                capability.SupportsConnectedPV,
                capability.SupportsMeasuringThirdPartyInverter && hardwareConfig.HardwareFamily != HardwareFamily.Inverter_Goodwe_BH,
                hardwareConfig.HardwareFamily,
                capability.SupportsConnectedPV,
                capability.SupportsDredSubscribed);
        }
    }
}
