/*
 * Builds settings DTOs for one inverter family from a shared DeviceInfoAndSettings object. Most
 * getters take a source (Intent, Reported, or Desired as the fallback) and read the matching
 * branch of the device state into DTOs, attaching min/max ranges from ProductModelDefaults. Flags
 * derived from the identity card and software version decide which universal settings are
 * advertised and which site-limit model applies. GetSiteLimits and GetFirmwareVersion build on the
 * other getters in this class. Schedule getters turn desired schedule entries into fixed and daily
 * power-mode schedules, dropping any entry that cannot be mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quanotia.Contracts;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Public.Api.Schedule;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// Read-only view over the DeviceSettings held by the base reader. Settings this family does
    /// not have return null, a fixed DTO, or throw NotSupportedException, depending on the member.
    /// </summary>
    public class RossSettingsReader : SettingsReader
    {
        /// <summary>
        /// Stores the settings in the base class. Every getter below reads from that object, so
        /// callers must build a new reader to see updated settings.
        /// </summary>
        public RossSettingsReader(DeviceInfoAndSettings deviceSettings) : base(deviceSettings)
        {
        }

        /// <summary>
        /// Reads the capability from the reported software version. It is false whenever the
        /// identity card, the software version or the flag is null, so unknown firmware hides relay
        /// settings.
        /// </summary>
        private bool SupportsConfigurableRelays => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsRossConfigurableRelays ?? false;

        /// <summary>
        /// Both model checks must fail before the firmware flag counts, so smart battery and
        /// three-phase models never offer AC-coupled mode. A null identity card or version also
        /// gives false.
        /// </summary>
        private bool SupportsACCoupledWithAnotherInverter => (!ProductModelDefaults.IsSmartBatteryInverter && !ProductModelDefaults.IsThreePhaseInverter) && (DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsAcCoupledMode ?? false);

        /// <summary>
        /// Decides which site-limit model this reader uses: the hardware-specific export and
        /// generation limit types when true, the plain on/off export limit when false.
        /// </summary>
        private bool SupportsAS477722020SiteLimits => GetSupportsAS477722020SiteLimits(DeviceSettings?.IdentityCard);

        /// <summary>
        /// Controls whether SmartRelaySettings is advertised. A null identity card, software
        /// version or flag counts as false.
        /// </summary>
        private bool SupportsSmartLoadControl => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl ?? false;

        /// <summary>
        /// True for three-phase and smart battery models; passed into the smart relay DTO so the
        /// nominated relay numbering can shift. The specification is looked up from the model name
        /// once for each check.
        /// </summary>
        private bool IsNominatedRelayStartsFromTwo =>
            SpecificationFactory.Get(DeviceSettings?.IdentityCard?.ModelName).IsThreePhaseInverter ||
            SpecificationFactory.Get(DeviceSettings?.IdentityCard?.ModelName).IsSmartBatteryInverter;

        /// <summary>
        /// Static so other code can test an identity card without building a reader. There are two
        /// gates: the card's hardware configuration must be present and listed in
        /// SupportedHardwareConfigurations.Current. Only then is the capability for the card's
        /// model name consulted.
        /// </summary>
        public static bool GetSupportsAS477722020SiteLimits(InverterIdentityCard idCard)
        {
            // A null card or a null hardware configuration both fail this pattern and give false.
            if (idCard?.HardwareConfig is not { } hardwareConfig)
                return false;

            // An unknown hardware configuration means the capability table has no entry for it,
            // which counts as unsupported rather than as an error.
            if (!SupportedHardwareConfigurations.Current.TryGetValue(hardwareConfig, out var settings))
                return false;

            // The capability can depend on the model name as well as the hardware configuration.
            return settings.GetCapabilities(idCard?.ModelName).SupportsAS477722020SiteLimits;
        }

        /// <summary>
        /// Builds the list of setting ids that this device can show or edit. Callers should use
        /// this list to avoid the getters that throw NotSupportedException.
        /// </summary>
        public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
        {
            // These three ids are always present, whatever the model or firmware.
            var supported = new List<UniversalSettingId>
            {
                UniversalSettingId.BatterySettings,
                UniversalSettingId.RelaySettings,
                UniversalSettingId.DataTest,
            };

            // Shadow scan depends only on the model defaults, not on firmware.
            if (ProductModelDefaults.HasShadowScanFeature)
            {
                supported.Add(UniversalSettingId.ShadowScan);
            }

            // Adds ACCoupled exactly when the SupportsACCoupledWithAnotherInverter property holds.
            if (SupportsACCoupledWithAnotherInverter)
            {
                supported.Add(UniversalSettingId.ACCoupled);
            }

            // GoodWe 2020 limits
            if (SupportsAS477722020SiteLimits)
            {
                supported.Add(UniversalSettingId.AS4777_2_GoodWeExportLimit);                
            }
            // AS4777 & AS/NZS 4777.2:2020 standard site limits
            else
            {
                supported.Add(UniversalSettingId.SiteExportLimit);
            }

            // A lifted comparison: a null version gives false, so DRED is added only for an
            // explicit positive version. For example, version 1 adds DredSettings, while version 0
            // or null does not.
            if (version > 0)
            {
                supported.Add(UniversalSettingId.DredSettings);
            }

            // AddRange with a one-item list is the same as adding SmartRelaySettings once. It
            // depends only on the firmware smart load control flag.
            if (SupportsSmartLoadControl)
            {
                supported.AddRange(new List<UniversalSettingId>
                {
                    UniversalSettingId.SmartRelaySettings
                });
            }

            return supported;
        }

        #region Icarus V1 Setting Getters

        /// <summary>
        /// Each source maps to its own field: the inverter settings for Reported and Desired,
        /// EnableShadowScan for Intent. Missing links give a DTO holding null, not a null DTO.
        /// </summary>
        public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // Desired is the default arm, so any source value other than Reported or Intent also
            // reads the desired state.
            return source switch
            {
                UniveralSettingSource.Reported => new ShadowScanSettingsDto(DeviceSettings?.Reported?.InverterSettings?
                    .IsShadowScanEnabled),
                UniveralSettingSource.Intent => new ShadowScanSettingsDto(DeviceSettings?.Intent?.EnableShadowScan),
                _ => new ShadowScanSettingsDto(DeviceSettings?.Desired?.InverterSettings?
                    .IsShadowScanEnabled),
            };
        }

        /// <summary>
        /// Reported and Desired use MeasuringThirdPartyInverter, and Intent uses
        /// EnableACCoupledMode. This method does not check SupportsACCoupledWithAnotherInverter, so
        /// it returns a DTO even for models that do not advertise AC coupling.
        /// </summary>
        public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return source switch
            {
                UniveralSettingSource.Reported => new ACCoupledSettingsDto(DeviceSettings?.Reported?.MeasuringThirdPartyInverter),
                UniveralSettingSource.Intent => new ACCoupledSettingsDto(DeviceSettings?.Intent?.EnableACCoupledMode),
                _ => new ACCoupledSettingsDto(DeviceSettings?.Desired?.MeasuringThirdPartyInverter),
            };
        }

        /// <summary>
        /// Intent stores a value named for the range -1 to 1. Reported and Desired take PowerFactor
        /// from the inverter settings. The chosen value goes unchanged into the DTO, and any null
        /// link gives null.
        /// </summary>
        public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var value = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.PowerFactorMinus1To1,
                UniveralSettingSource.Reported => DeviceSettings?.Reported?.InverterSettings?.PowerFactor,
                _ => DeviceSettings?.Desired?.InverterSettings?.PowerFactor,
            };

            return new PowerFactorSettingsDto(value);
        }

        #endregion

        #region SiteLimits

        /// <summary>
        /// Always reads Desired and flattens it into functional, soft and hard limits for export
        /// (Watt) and generation (VoltAmps). Any limit that does not apply stays null.
        /// </summary>
        public override SiteLimits GetSiteLimits()
        {
            // GoodWe export limits
            if (SupportsAS477722020SiteLimits)
            {
                // Both DTOs are read before either switch, so the export and generation limit
                // types are mapped independently of each other.
                var goodWeSiteExportLimitSettingsDto = GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource.Desired);
                var goodWeSiteGenerationLimitSettingsDto = GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired);
                (int? functionalSiteExportLimitW, int? softSiteExportLimitW, int? hardSiteExportLimitW) exportValues =
                    goodWeSiteExportLimitSettingsDto.LimitType switch
                    {
                        null => (null, null, null),
                        GoodWeSiteExportLimitType.NoLimit => (null, null, null),
                        GoodWeSiteExportLimitType.SoftLimit => (goodWeSiteExportLimitSettingsDto.LimitInWatts!.Value, goodWeSiteExportLimitSettingsDto.LimitInWatts.Value, null),
                        GoodWeSiteExportLimitType.FlexibleSoftLimit => (goodWeSiteExportLimitSettingsDto.LimitInWatts!.Value, goodWeSiteExportLimitSettingsDto.LimitInWatts.Value, null),
                        GoodWeSiteExportLimitType.HardLimit => (goodWeSiteExportLimitSettingsDto.LimitInWatts!.Value, null, goodWeSiteExportLimitSettingsDto.LimitInWatts.Value),
                        GoodWeSiteExportLimitType.GoodWeSpecial => (goodWeSiteExportLimitSettingsDto.LimitInWatts!.Value, goodWeSiteExportLimitSettingsDto.LimitInWatts.Value, null),
                        _ => throw new NotImplementedException($"Unknown GoodWe site export limits value = '{goodWeSiteExportLimitSettingsDto.LimitType}'")
                    };

                (int? functionalSiteGenerationLimitVA, int? softSiteGenerationLimitVA, int? hardSiteGenerationLimitVA) generationValues =
                    goodWeSiteGenerationLimitSettingsDto.LimitType switch
                    {
                        null => (null, null, null),
                        GoodWeSiteGenerationLimitType.NoLimit => (null, null, null),
                        GoodWeSiteGenerationLimitType.SoftLimit => (goodWeSiteGenerationLimitSettingsDto.LimitInVA!.Value, goodWeSiteGenerationLimitSettingsDto.LimitInVA.Value, null),
                        GoodWeSiteGenerationLimitType.HardLimit => (goodWeSiteGenerationLimitSettingsDto.LimitInVA.Value, null, goodWeSiteGenerationLimitSettingsDto.LimitInVA.Value),
                        _ => throw new NotImplementedException($"Unknown GoodWe site limits value = '{goodWeSiteGenerationLimitSettingsDto.LimitType}'"),
                    };

                // Each int becomes the matching unit type and each null stays null. For example, a
                // HardLimit export of 5000 W with no generation limit gives functional 5000 W,
                // soft null, hard 5000 W and three null generation limits. Any export limit type
                // other than NoLimit needs a watt value, because .Value on a null limit throws.
                return new SiteLimits(exportValues.functionalSiteExportLimitW == null ? null : (Watt)exportValues.functionalSiteExportLimitW, exportValues.softSiteExportLimitW == null ? null : (Watt)exportValues.softSiteExportLimitW, exportValues.hardSiteExportLimitW == null ? null : (Watt)exportValues.hardSiteExportLimitW,
                    generationValues.functionalSiteGenerationLimitVA == null ? null : (VoltAmps)generationValues.functionalSiteGenerationLimitVA, generationValues.softSiteGenerationLimitVA == null ? null : (VoltAmps)generationValues.softSiteGenerationLimitVA, generationValues.hardSiteGenerationLimitVA == null ? null : (VoltAmps)generationValues.hardSiteGenerationLimitVA);
            }

            // AS4777 and AS/NZS 4777.2:2020 standard limits
            var siteExportLimitSettingsDto = GetSiteExportLimitSettings(UniveralSettingSource.Desired);
            // The limit counts only when DoesSiteRequireExportLimit is exactly true; false or null
            // gives no limit at all. When it is true, the watt value must be present or .Value
            // throws.
            var intSiteExportLimitW = siteExportLimitSettingsDto.DoesSiteRequireExportLimit == true ? siteExportLimitSettingsDto.SiteExportLimitInWatts!.Value : null as int?;
            // The standard model has no hard limit and no generation limits. For example, a
            // required 3000 W limit gives functional and soft 3000 W, with the other four values
            // null.
            return new SiteLimits(intSiteExportLimitW == null ? null : (Watt)intSiteExportLimitW.Value, intSiteExportLimitW == null ? null : (Watt)intSiteExportLimitW.Value, null, null, null, null);
        }

        /// <summary>
        /// Pairs the enable flag with the watt limit and the model's min/max export range. Reported
        /// and Desired store the limit as a unit value, which is converted with AsInt only when
        /// present.
        /// </summary>
        public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source)
        {
            // Intent keeps SiteExportLimitInWatts as a plain value, so it is passed straight
            // through. Reported and Desired reach the flag without null checks after
            // DeviceSettings.
            var siteExportLimitSettingsDto = source switch
            {
                UniveralSettingSource.Intent => new SiteExportSettingsDto(
                    DeviceSettings?.Intent?.EnableSiteExportLimit,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Intent?.SiteExportLimitInWatts)),
                UniveralSettingSource.Reported => new SiteExportSettingsDto(
                    DeviceSettings?.Reported.InverterSettings.DoesSiteRequireExportLimit,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Reported?.InverterSettings?.SiteExportLimitW is not null ? DeviceSettings.Reported.InverterSettings.SiteExportLimitW.Value.AsInt() : null)),
                _ => new SiteExportSettingsDto(
                    DeviceSettings?.Desired.InverterSettings.DoesSiteRequireExportLimit,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Desired?.InverterSettings?.SiteExportLimitW is not null ? DeviceSettings.Desired.InverterSettings.SiteExportLimitW.Value.AsInt() : null))
            };

            return siteExportLimitSettingsDto;
        }

        /// <summary>
        /// This family has no separate AS4777 export limits DTO. Callers reach these values through
        /// the hardware-specific getters below, or through the standard export getter when
        /// GetSupportedUniveralSettings lists SiteExportLimit.
        /// </summary>
        public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            throw new System.NotSupportedException("GoodWe inverter does not support this setting.");
        }

        #region GoodWe special site limits

        /// <summary>
        /// Generation-only limits in the AS4777 form are not offered here, so this always throws.
        /// </summary>
        public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            throw new System.NotSupportedException("GoodWe inverter does not support this setting.");
        }

        public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            throw new System.NotSupportedException("GoodWe inverter does not support this setting.");
        }

        /// <summary>
        /// Same shape as GetSiteExportLimitSettings, but it carries SiteExportLimitType instead of
        /// an on/off flag. GetSiteLimits relies on that type when SupportsAS477722020SiteLimits is
        /// true. The watt value shares the same model export range for every limit type.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
        {
            var goodWeSiteExportLimitSettingsDto = source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    DeviceSettings?.Intent?.SiteExportLimitType,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Intent?.SiteExportLimitInWatts)),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    DeviceSettings?.Reported.InverterSettings.SiteExportLimitType,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Reported?.InverterSettings?.SiteExportLimitW is not null ? DeviceSettings.Reported.InverterSettings.SiteExportLimitW.Value.AsInt() : null)),
                _ => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    DeviceSettings?.Desired.InverterSettings.SiteExportLimitType,
                    new MinMaxValueDto(ProductModelDefaults.MinimumSiteExportWatts,
                        ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Desired?.InverterSettings?.SiteExportLimitW is not null ? DeviceSettings.Desired.InverterSettings.SiteExportLimitW.Value.AsInt() : null))
            };

            return goodWeSiteExportLimitSettingsDto;
        }

        /// <summary>
        /// Picks the allowed VA range from the limit type. HardLimit uses the hard range, while
        /// null, NoLimit, SoftLimit and any other value fall back to the soft range. Both ends are
        /// converted with AsInt.
        /// </summary>
        private (int minValue, int maxValue) GetSoftHardTypeAndLimits(GoodWeSiteGenerationLimitType? limitType)
        {
            return limitType switch
            {
                GoodWeSiteGenerationLimitType.HardLimit => (ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt()),
                _ => (ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt())
            };
        }

        /// <summary>
        /// Reads the generation limit type, picks the range and the limit field from that type, and
        /// wraps both in a DTO. GetSiteLimits relies on this DTO for the generation half of its
        /// result.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
        {
            // Intent uses SiteGenerationLimitType, while Reported and Desired use
            // GenLimitControlType from the inverter settings.
            var limitType = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteGenerationLimitType,
                UniveralSettingSource.Reported => DeviceSettings?.Reported?.InverterSettings.GenLimitControlType,
                _ => DeviceSettings?.Desired?.InverterSettings.GenLimitControlType
            };
            
            // The intent holds only the soft generation limit. Reported and Desired give the hard
            // limit field for a hard limit type and the soft field for any other type.
            var (softLimitMin, softLimitMax) = GetSoftHardTypeAndLimits(limitType);
            // Only an exact HardLimit counts; a null type is handled as soft.
            var isHardLimit = limitType == GoodWeSiteGenerationLimitType.HardLimit;

            // For a HardLimit type, the pair named softLimitMin and softLimitMax holds the hard
            // range, so both the bounds and the value match the type. For example, a desired
            // HardLimit reads GenLimitControlHardLimVA, checked against
            // MinSiteGenerationPowerHardVA..MaxSiteGenerationPowerHardVA.
            var goodWeSiteGenerationLimitSettingsDto = source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(softLimitMin,
                        softLimitMax, DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt())),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(softLimitMin,
                        softLimitMax, (isHardLimit ? DeviceSettings?.Reported?.InverterSettings?.GenLimitControlHardLimVA : DeviceSettings?.Reported?.InverterSettings?.GenLimitControlSoftLimVA)?.AsInt())),
                _ => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(softLimitMin,
                        softLimitMax, (isHardLimit ? DeviceSettings?.Desired?.InverterSettings?.GenLimitControlHardLimVA : DeviceSettings?.Desired?.InverterSettings?.GenLimitControlSoftLimVA)?.AsInt()))
            };

            return goodWeSiteGenerationLimitSettingsDto;
        }

        #endregion

        #endregion

        /// <summary>
        /// Intent has no safety country, so that slot is null. Reported and Desired give the
        /// profile id, its correlation id and the SafetyCountry.
        /// </summary>
        public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var dto = source switch
            {
                UniveralSettingSource.Intent => new GridProfileSettingsDto(DeviceSettings?.Intent?.GridSafetyProfileId, DeviceSettings?.Intent?.GridSafetyProfileCorrelationId, null),
                UniveralSettingSource.Reported => new GridProfileSettingsDto(DeviceSettings?.Reported.InverterSettings.GridProfileId, DeviceSettings?.Reported.InverterSettings.GridProfileCorrelationId, DeviceSettings?.Reported.InverterSettings.SafetyCountry),
                _ => new GridProfileSettingsDto(DeviceSettings?.Desired.InverterSettings.GridProfileId, DeviceSettings?.Desired.InverterSettings.GridProfileCorrelationId, DeviceSettings?.Desired.InverterSettings.SafetyCountry)
            };

            return dto;
        }

        /// <summary>
        /// Builds one battery DTO from the chosen source. Every numeric field is paired with its
        /// allowed range.
        /// </summary>
        public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // Per-device explicit SoC bounds override the model defaults one bound at a time. For
            // example, an explicit MinOnGridSoC0to100 of 20 with no explicit maximum gives the
            // range 20..MaxOnGridSoCLimit. The same bounds apply to all three sources.
            var (minOnGrid, maxOnGrid, minOffGrid, maxOffGrid) = (
                DeviceSettings?.ExplicitSettings?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit,
                DeviceSettings?.ExplicitSettings?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit,
                DeviceSettings?.ExplicitSettings?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit,
                DeviceSettings?.ExplicitSettings?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit
                );

            // Intent has no max charge voltage and no capacity. Reported has a voltage but no
            // capacity, and only Desired supplies TotalCapacityAh. Reported and Desired turn the
            // manufacturer into a string with ToString, while Intent stores it as given.
            var batterySettingsDto = source switch
            {
                UniveralSettingSource.Intent => new BatterySettingsDto(DeviceSettings?.Intent?.BatteryManufacturer,
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount,
                        ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Intent?.BatteryCount), 
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxChargeCurrent), 
                    null, //inv max charge voltage
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxDischargeCurrent),
                    new MinMaxValueDto(minOnGrid, maxOnGrid, DeviceSettings?.Intent?.BatteryMinSoc),
                    new MinMaxValueDto(minOffGrid, maxOffGrid, DeviceSettings?.Intent?.BatteryMinOffgridSoc),
                    null,
                    null, false),

                UniveralSettingSource.Reported => new BatterySettingsDto(DeviceSettings?.Reported.BatteryManagerSettings.Manufacturer.ToString(), 
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, 
                        ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Reported.BatteryManagerSettings.BatteryCount),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Reported.InverterSettings.BatterySettings.MaxChargeCurrent),
                    DeviceSettings?.Reported?.InverterSettings?.BatterySettings?.MaxChargeVoltage,
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Reported.InverterSettings.BatterySettings.MaxDischargeCurrent),
                    new MinMaxValueDto(minOnGrid, maxOnGrid, DeviceSettings?.Reported.InverterSettings.BatterySettings.MinSoCPercent),
                    new MinMaxValueDto(minOffGrid, maxOffGrid, DeviceSettings?.Reported.InverterSettings.BatterySettings.MinOffgridSoCPercent),
                    null, null, false),

                _ => new BatterySettingsDto(DeviceSettings?.Desired.BatteryManagerSettings.Manufacturer.ToString(),
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount,
                        ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Desired.BatteryManagerSettings.BatteryCount),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Desired.InverterSettings.BatterySettings.MaxChargeCurrent),
                    DeviceSettings?.Desired?.InverterSettings?.BatterySettings?.MaxChargeVoltage,
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere,
                        ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Desired.InverterSettings.BatterySettings.MaxDischargeCurrent),
                    new MinMaxValueDto(minOnGrid, maxOnGrid, DeviceSettings?.Desired.InverterSettings.BatterySettings.MinSoCPercent),
                    new MinMaxValueDto(minOffGrid, maxOffGrid, DeviceSettings?.Desired.InverterSettings.BatterySettings.MinOffgridSoCPercent),
                    DeviceSettings?.Desired?.BatteryManagerSettings?.TotalCapacityAh, null, false)
            };

            return batterySettingsDto;
        }

        /// <summary>
        /// This family has no dual-path battery settings, so the result is always null for every
        /// source.
        /// </summary>
        public override DualPathBatterySettingsDto? GetDualPathBatterySettings(UniveralSettingSource source)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when the firmware lacks configurable relays. Callers
        /// must tell "not supported" apart from "no relays".
        /// </summary>
        public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // The capability check comes first, so even Intent relay settings are hidden on
            // firmware without configurable relays.
            if (!SupportsConfigurableRelays)
                return null;

            var relaySettings = new List<RelaySettingsDto>();
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    // Intent relay settings are stored as a ready-made list and returned as they
                    // are, not rebuilt.
                    return DeviceSettings?.Intent?.RelaySettings;

                case UniveralSettingSource.Reported:
                    // Relay 1 is included only when the model marks it configurable, so the list
                    // has three or four entries. Each missing name falls back to "Relay N", so
                    // entries stay labelled even when the reported relay object is null.
                    if (ProductModelDefaults.FirstRelayConfigurable)
                        relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Reported.RelaySettings?.Relay1?.Name ?? "Relay 1",
                            DeviceSettings?.Reported.RelaySettings?.Relay1?.Installed, DeviceSettings?.Reported.RelaySettings?.Relay1?.BaseState));
                    // Relays 2 to 4 are always added, in fixed order. A null relay object gives
                    // null Installed and BaseState values with the default name.
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Reported.RelaySettings?.Relay2?.Name ?? "Relay 2",
                        DeviceSettings?.Reported.RelaySettings?.Relay2?.Installed, DeviceSettings?.Reported.RelaySettings?.Relay2?.BaseState));
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Reported.RelaySettings?.Relay3?.Name ?? "Relay 3",
                        DeviceSettings?.Reported.RelaySettings?.Relay3?.Installed, DeviceSettings?.Reported.RelaySettings?.Relay3?.BaseState));
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Reported.RelaySettings?.Relay4?.Name ?? "Relay 4",
                        DeviceSettings?.Reported.RelaySettings?.Relay4?.Installed, DeviceSettings?.Reported.RelaySettings?.Relay4?.BaseState));
                    break;

                default:
                    if (ProductModelDefaults.FirstRelayConfigurable)
                        relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Desired.RelaySettings?.Relay1?.Name ?? "Relay 1",
                            DeviceSettings?.Desired.RelaySettings?.Relay1?.Installed, DeviceSettings?.Desired.RelaySettings?.Relay1?.BaseState));
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Desired.RelaySettings?.Relay2?.Name ?? "Relay 2",
                        DeviceSettings?.Desired.RelaySettings?.Relay2?.Installed, DeviceSettings?.Desired.RelaySettings?.Relay2?.BaseState));
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Desired.RelaySettings?.Relay3?.Name ?? "Relay 3",
                        DeviceSettings?.Desired.RelaySettings?.Relay3?.Installed, DeviceSettings?.Desired.RelaySettings?.Relay3?.BaseState));
                    relaySettings.Add(new RelaySettingsDto(DeviceSettings?.Desired.RelaySettings?.Relay4?.Name ?? "Relay 4",
                        DeviceSettings?.Desired.RelaySettings?.Relay4?.Installed, DeviceSettings?.Desired.RelaySettings?.Relay4?.BaseState));
                    break;
            }

            return relaySettings;
        }

        /// <summary>
        /// Converts a raw integer into SmartRelaySource by parsing its invariant-culture text. A
        /// null input gives null. Enum.TryParse accepts any numeric string, so an integer with no
        /// named member still produces a value, not null.
        /// </summary>
        internal static SmartRelaySource? ConvertToSmartRelaySource(int? input)
        {
            // Formatting with the invariant culture keeps the numeric text, for example "-1" or
            // "3", independent of the current culture, so it parses the same way on every host.
            if(input == null || !Enum.TryParse(input.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), out SmartRelaySource tempOut))
            {
                return null;
            }
            else
            {
                return tempOut;
            }
        }

        /// <summary>
        /// Intent returns the stored DTO unchanged. Reported and Desired rebuild one from the
        /// stored smart relay fields, marked as having multiple relays, with the relay numbering
        /// flag taken from the model.
        /// </summary>
        public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // Reported has no name, installed flag, load type or trigger power range, so it uses a
            // shorter constructor with named trailing arguments. Desired adds those fields and the
            // min/max trigger power from the model defaults.
            SmartRelaySettingsDto smartRelaySettingsDto = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SmartRelaySettings,
                UniveralSettingSource.Reported => new SmartRelaySettingsDto(DeviceSettings?.Reported?.SmartRelaySettings?.Mode,
                    DeviceSettings?.Reported?.SmartRelaySettings?.Enabled,
                    ConvertToSmartRelaySource((int?)DeviceSettings?.Reported?.SmartRelaySettings?.Source),
                    DeviceSettings?.Reported?.SmartRelaySettings?.OnTrigger,
                    DeviceSettings?.Reported?.SmartRelaySettings?.OnDelay,
                    DeviceSettings?.Reported?.SmartRelaySettings?.OffTrigger,
                    DeviceSettings?.Reported?.SmartRelaySettings?.OffDelay,
                    DeviceSettings?.Reported?.SmartRelaySettings?.MinRunTime,
                    DeviceSettings?.Reported?.SmartRelaySettings?.MinOffTime,
                    DeviceSettings?.Reported?.SmartRelaySettings?.DailyRunTimeTarget,
                    DeviceSettings?.Reported?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                    DeviceSettings?.Reported?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                    DeviceSettings?.Reported?.SmartRelaySettings?.RelayActiveHigh,
                    DeviceSettings?.Reported?.SmartRelaySettings?.TimeZoneAlias,
                    nominatedRelay: DeviceSettings?.Reported?.SmartRelaySettings?.NominatedRelay, 
                    hasMultipleRelays: true, 
                    nominatedRelayStartsFromTwo: IsNominatedRelayStartsFromTwo),

                _ => new SmartRelaySettingsDto(DeviceSettings?.Desired?.SmartRelaySettings?.Name,
                    DeviceSettings?.Desired?.SmartRelaySettings?.Installed, 
                    DeviceSettings?.Desired?.SmartRelaySettings?.LoadType,
                    DeviceSettings?.Desired?.SmartRelaySettings?.Mode,
                    DeviceSettings?.Desired?.SmartRelaySettings?.Enabled,
                    ConvertToSmartRelaySource((int?)DeviceSettings?.Desired?.SmartRelaySettings?.Source),
                    DeviceSettings?.Desired?.SmartRelaySettings?.OnTrigger,
                    DeviceSettings?.Desired?.SmartRelaySettings?.OnDelay,
                    DeviceSettings?.Desired?.SmartRelaySettings?.OffTrigger,
                    DeviceSettings?.Desired?.SmartRelaySettings?.OffDelay,
                    DeviceSettings?.Desired?.SmartRelaySettings?.MinRunTime,
                    DeviceSettings?.Desired?.SmartRelaySettings?.MinOffTime,
                    DeviceSettings?.Desired?.SmartRelaySettings?.DailyRunTimeTarget,
                    DeviceSettings?.Desired?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                    DeviceSettings?.Desired?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                    DeviceSettings?.Desired?.SmartRelaySettings?.RelayActiveHigh,
                    DeviceSettings?.Desired?.SmartRelaySettings?.TimeZoneAlias, 
                    ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(),
                    ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt(),
                    DeviceSettings?.Desired?.SmartRelaySettings?.NominatedRelay,
                    hasMultipleRelays: true,
                    nominatedRelayStartsFromTwo: IsNominatedRelayStartsFromTwo)
            };

            return smartRelaySettingsDto;
        }

        /// <summary>
        /// This family has no time zone alias setting, so the result is always null.
        /// </summary>
        public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return null;
        }

        /// <summary>
        /// CT flip status is not available here, so the result is always null.
        /// </summary>
        public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return null;
        }

        /// <summary>
        /// Compares the expected managed settings with the desired ones whose source is
        /// GridSafetySetting, using the default compatible comparer. This getter dereferences
        /// Desired and its inverter settings without null checks.
        /// </summary>
        public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings)
        {
            // Only values are passed on; the dictionary keys do not take part in the comparison.
            var selectExisting = DeviceSettings.Desired.InverterSettings.ManagedSettings
                .Where(x => x.Value.Source == InverterSettingSource.GridSafetySetting)
                .Select(x => x.Value);

            return ManagedSettingCompatibleComparer.Default.GetDifferences(expectedSettings, selectExisting);
        }

        /// <summary>
        /// Reports which desired version the device last acknowledged. The result is null when
        /// there is no reported state.
        /// </summary>
        public override long? GetVersionOfCorrespondingDesiredFromReported() => DeviceSettings?.Reported?.VersionOfCorrespondingDesired;

        /// <summary>
        /// Returns the DRED subscription flag for the source. It does not check the version gate
        /// used in GetSupportedUniveralSettings.
        /// </summary>
        public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var enabled = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.DredSubscribed,
                UniveralSettingSource.Reported => DeviceSettings?.Reported?.DredSubscribed,
                _ => DeviceSettings?.Desired?.DredSubscribed
            };

            return enabled;
        }

        /// <summary>
        /// Meter tests are not read from device state; the same fixed DTO is returned for every
        /// source.
        /// </summary>
        public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return new MeterTestSettingsDto(false, 0);
        }

        /// <summary>
        /// Looks up the raw string of a desired managed setting by key. It returns null when the
        /// settings dictionary is absent, the key is missing, or the entry itself is null.
        /// </summary>
        public string GetMangedSettingString(string key)
        {
            // Only Desired is consulted; there is no source parameter.
            var managedInverterSettingDesireds = DeviceSettings?.Desired?.InverterSettings?.ManagedSettings;
            if (managedInverterSettingDesireds == null)
                return null;

            // Uses the dictionary's own key comparer.
            if(!managedInverterSettingDesireds.TryGetValue(key, out var setting))
                return null;

            return setting?.Value;
        }

        /// <summary>
        /// Parses the managed setting as an int. For example, "42" gives 42, while "abc", an empty
        /// string or a missing key give null, since int.TryParse fails on null as well.
        /// </summary>
        public int? GetManagedSettingValue(string key)
        {
            var stringValue = GetMangedSettingString(key);
            // Uses the current culture, so a value such as "1,000" may or may not parse depending
            // on the host.
            return int.TryParse(stringValue, out var intValue)
                ? intValue
                : (int?)null;
        }

        /// <summary>
        /// Parses with bool.TryParse, which ignores case: "True" and "false" work, but "1", "yes"
        /// and a missing key give null.
        /// </summary>
        public bool? GetManagedSettingBoolValue(string key)
        {
            var stringValue = GetMangedSettingString(key);
            return bool.TryParse(stringValue, out var boolValue)
                ? boolValue
                : (bool?)null;
        }

        /// <summary>
        /// Protection counts as enabled only when interlocks are switched on as a whole and the
        /// per-interlock entry for the battery count mismatch is true.
        /// </summary>
        public override bool IsBatteryMismatchProtectionEnabled()
        {
            var batteryManager = DeviceSettings?.Desired?.BatteryManagerSettings;
            // A null battery manager or a null or false InterlocksEnabled all give false.
            if (batteryManager?.InterlocksEnabled != true)
                return false;

            var perInterlockEnabled = batteryManager?.PerInterlockEnabled;
            if (perInterlockEnabled == null)
                return false;

            var reason = InternalBatteryInterlockReason.InternalBatteryCountMismatch.ToString();
            // The key is the enum member's name. A missing key gives false instead of throwing,
            // because of the ContainsKey check before the indexer.
            return perInterlockEnabled.ContainsKey(reason) && perInterlockEnabled[reason];
        }

        /// <summary>
        /// Finds the power ramp rate limit among the desired grid-safety managed settings and
        /// returns it as a TimeSpan.
        /// </summary>
        public override TimeSpan? GetPowerRampRateLimit()
        {
            // Entries with a null value are skipped by the filter. A missing settings dictionary
            // makes the whole chain null.
            var settings = DeviceSettings?.Desired?.InverterSettings?.ManagedSettings
                ?.Where(x => x.Value?.Source == InverterSettingSource.GridSafetySetting)
                .ToList();

            if (settings == null)
                return null;

            // The first setting that RossSettingPaths recognises settles the result; later matches
            // are never examined.
            foreach (var setting in settings)
            {
                if (RossSettingPaths.IsPowerRateLimitGenerateSetting(setting.Value))
                {
                    // The declared type must be TimeSpan and the text must parse. For example,
                    // "00:05:00" gives five minutes.
                    if (setting.Value.ValueType == InverterSettingValueType.TimeSpan && TimeSpan.TryParse(setting.Value.Value, out var value))
                    {
                        return value;
                    }

                    // A recognised setting with the wrong type or unparseable text gives null at
                    // once instead of going on to the next setting.
                    return null;
                }
            }

            return null;
        }

        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
        {
            throw new NotImplementedException("GetInverterModeSettings has not been ported from Ross2ProductControlAdaptor's MapInverterOperationToView yet");
        }

        // Gets the desired power mode schedules.
        public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
        {
            // A missing schedules dictionary is treated as empty. Null entries and entries with
            // action "Relay" are left out. The query is lazy, so it runs once for each of the two
            // lists below.
            var desiredScheduleInfo = (DeviceSettings?.Desired?.ScheduleSettings?.Schedules ?? new Dictionary<Guid, ScheduleInfoDto>())
                .Where(kvp => kvp.Value != null && kvp.Value.ActionName != "Relay");

            // Each schedule has its own try block, so one bad entry is skipped without losing the
            // others.
            var powerModeSchedule = desiredScheduleInfo
                .Select(pair => {
                    try
                    {
                        var scheduleInfo = pair.Value;

                        // Fixed single times only
                        if (!scheduleInfo.StartAtUtc.HasValue || !scheduleInfo.EndAtUtc.HasValue)
                            return null;

                        // Map the power mode action to the power schedule; an unsupported action throws
                        // and the schedule is skipped
                        var actionAndParameter = MapScheduleAction2(scheduleInfo.ActionName, scheduleInfo.ActionParameter);

                        // The schedule id is the dictionary key's Guid text, and the duration is
                        // end minus start. For example, a start at 10:00 and an end at 12:30 UTC
                        // give a duration of 2 h 30 m.
                        return new PowerModeSchedule(pair.Key.ToString(),
                                                     scheduleInfo.StartAtUtc.Value,
                                                     scheduleInfo.EndAtUtc.Value - scheduleInfo.StartAtUtc.Value,
                                                     actionAndParameter);
                    }
                    catch(Exception)
                    {
                        // Any failure, such as an unknown action name from MapScheduleAction2,
                        // turns this entry into null, which the following Where removes.
                        return null;
                    }
                })
                .Where(s => s != null)
                .Select(s => s)
                .ToList();

            //Get schedules containing 'DailyStartTime' and 'ScheduleDuration'
            var timeZoneIANA = DeviceSettings?.Desired?.ScheduleSettings?.IanaTimeZoneId;
            // Daily schedules are chosen by their own fields, independently of the fixed ones. An
            // entry with both sets of fields appears in both lists.
            var dailyPowerModeSchedule = desiredScheduleInfo
                .Select(kvp => {
                    try
                    {
                        var scheduleInfo = kvp.Value;

                        // Get schedules which have the extra properties we need for daily schedules. Other properties, such as
                        // DaysOfWeekActive, may be null for non daily schedules.
                        if (scheduleInfo == null || scheduleInfo.DaysOfWeekActive == null || scheduleInfo.DailyStartTime == null || scheduleInfo.ScheduleDuration == null)
                            return null;

                        // Map the power mode action to the power schedule; an unsupported action throws
                        // and the schedule is skipped
                        var actionAndParameter = MapScheduleAction2(scheduleInfo.ActionName, scheduleInfo.ActionParameter);

                        // Every daily schedule gets the same IANA time zone from the schedule
                        // settings, which may be null.
                        return new DailyPowerModeSchedule(kvp.Key.ToString(),
                                                          scheduleInfo.DailyStartTime.Value,
                                                          scheduleInfo.ScheduleDuration.Value,
                                                          scheduleInfo.DaysOfWeekActive.Value,
                                                          timeZoneIANA,
                                                          actionAndParameter);
                    }
                    catch(Exception)
                    {
                        return null;
                    }
                })
                .Where(s => s != null)
                .Select(s => s)
                .ToList();

            // The casts expose the built lists through the IList types in the method's return
            // tuple.
            return (powerModeSchedule: (IList<PowerModeSchedule>)powerModeSchedule, dailyPowerModeSchedule: (IList<DailyPowerModeSchedule>)dailyPowerModeSchedule);
        }

        /// <summary>
        /// No grid meter communication details are read for this family; all three values are null.
        /// </summary>
        public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo()
        {
            return new MeterCommunicationInfoDto(null, 
                                                 null,
                                                 null);
        }

        /// <summary>
        /// No actual serial number is read here, so the result is always null.
        /// </summary>
        public override string GetSerialNumberActual() => null;

        /// <summary>
        /// Chooses the firmware string by type. Reported is the default source. Intent never holds
        /// firmware, so it gives null.
        /// </summary>
        public override string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
        {
            if(source == UniveralSettingSource.Intent)
                   return null;

            // Only an explicit Desired reads the desired state; Reported and any other value read
            // the reported state.
            var UseDesired = (source == UniveralSettingSource.Desired);

            switch(firmwareType)
            {
                case FirmwareType.Software:
                    return null;
                case FirmwareType.Meter:
                    // Reuses the meter info getter above, so this case follows whatever that DTO
                    // holds.
                    return GetReportedGridMeterCommunicationInfo().Firmware;
                case FirmwareType.Inverter:
                    // Both parts are read by path through the base class helper, from the state
                    // chosen by UseDesired.
                    var arm = SettingsReader.ReadStringByPath(DeviceSettings, UseDesired, "settings/inverter/firmware/ARM");
                    var dsp = SettingsReader.ReadStringByPath(DeviceSettings, UseDesired, "settings/inverter/firmware/DSP");

                    // Both parts must be present and not blank; if either is missing, the result
                    // is null rather than a partial string.
                    if(string.IsNullOrWhiteSpace(arm) || string.IsNullOrWhiteSpace(dsp))
                        return null;
                    return dsp + dsp + arm;
                case FirmwareType.Battery:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a stored schedule action name to the public power mode, carrying the watt value
        /// through unchanged. Names are matched exactly, including case. Any other name throws
        /// ArgumentException.
        /// </summary>
        public static QuanotiaPowerModeDto MapScheduleAction(string actionName, int asWatts)
        {
            return actionName switch
            {
                "ChargeB" => new QuanotiaPowerModeDto(InverterModeValuePublic.ChargeBattery, asWatts),
                "DischargeB" => new QuanotiaPowerModeDto(InverterModeValuePublic.DischargeBattery, asWatts),
                "Auto" => new QuanotiaPowerModeDto(InverterModeValuePublic.Auto, asWatts),
                "Import" => new QuanotiaPowerModeDto(InverterModeValuePublic.ImportPower, asWatts),
                "Export" => new QuanotiaPowerModeDto(InverterModeValuePublic.ExportPower, asWatts),
                "BuyPower" => new QuanotiaPowerModeDto(InverterModeValuePublic.BuyPower, asWatts),
                "Conserve" => new QuanotiaPowerModeDto(InverterModeValuePublic.Conserve, asWatts),
                "ForceChargeBattery" => new QuanotiaPowerModeDto(InverterModeValuePublic.ForceChargeBattery, asWatts),
                "ForceDischargeBattery" => new QuanotiaPowerModeDto(InverterModeValuePublic.ForceDischargeBattery, asWatts),
                "Hibernate" => new QuanotiaPowerModeDto(InverterModeValuePublic.Hibernate, asWatts),
                "Offgrid" => new QuanotiaPowerModeDto(InverterModeValuePublic.Offgrid, asWatts),
                "SellPower" => new QuanotiaPowerModeDto(InverterModeValuePublic.SellPower, asWatts),
                _ => throw new ArgumentException("Invalid internal control schedule could not be decoded"),
            };
        }


        /// <summary>
        /// Same name table as MapScheduleAction, but it yields the internal InverterModeValue pair.
        /// The schedule getters call this method and catch the ArgumentException for unknown names,
        /// dropping those entries.
        /// </summary>
        public static InverterModePair MapScheduleAction2(string actionName, int asWatts)
        {
            return actionName switch
            {
                "ChargeB" => new InverterModePair(InverterModeValue.ChargeBattery, asWatts),
                "DischargeB" => new InverterModePair(InverterModeValue.DischargeBattery, asWatts),
                "Auto" => new InverterModePair(InverterModeValue.Auto, asWatts),
                "Import" => new InverterModePair(InverterModeValue.ImportPower, asWatts),
                "Export" => new InverterModePair(InverterModeValue.ExportPower, asWatts),
                "BuyPower" => new InverterModePair(InverterModeValue.BuyPower, asWatts),
                "Conserve" => new InverterModePair(InverterModeValue.Conserve, asWatts),
                "ForceChargeBattery" => new InverterModePair(InverterModeValue.ForceChargeBattery, asWatts),
                "ForceDischargeBattery" => new InverterModePair(InverterModeValue.ForceDischargeBattery, asWatts),
                "Hibernate" => new InverterModePair(InverterModeValue.Hibernate, asWatts),
                "Offgrid" => new InverterModePair(InverterModeValue.Offgrid, asWatts),
                "SellPower" => new InverterModePair(InverterModeValue.SellPower, asWatts),
                _ => throw new ArgumentException("Invalid internal control schedule could not be decoded"),
            };
        }
    }
}
