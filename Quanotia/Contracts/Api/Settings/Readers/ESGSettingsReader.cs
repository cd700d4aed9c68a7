/*
 * Reads one device's battery, site-limit, relay, CT, schedule and firmware settings and turns them
 * into DTOs for three sources. Intent values come straight from DeviceSettings.Intent, while
 * Desired and Reported values come from the v2 settings through base-class readers given a
 * desired/reported flag. In most getters, any source other than Intent or Reported takes the
 * desired branch. The limit-type parsers and range helpers feed the site export and generation
 * limit getters, and GetSiteLimits folds those into functional, soft and hard limits. The schedule
 * converters turn v2 schedule entries into portal or power-mode objects and drop entries they
 * cannot convert.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.ViewModels;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// Each getter reads from the DeviceSettings held by the base class. ProductModelDefaults
    /// supplies model flags and the min/max bounds attached to returned values.
    /// </summary>
    public class ESGSettingsReader : SettingsReader
    {
        public ESGSettingsReader(DeviceInfoAndSettings deviceSettings)
            : base(deviceSettings)
        {
        }

        /// <summary>
        /// True only when the model is neither a smart battery inverter nor a three-phase inverter
        /// and the software version reports AC coupled support. A missing identity card or software
        /// version gives false.
        /// </summary>
        private bool SupportsACCoupledWithAnotherInverter
        {
            get
            {
                if (!ProductModelDefaults.IsSmartBatteryInverter && !ProductModelDefaults.IsThreePhaseInverter)
                {
                    return DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsAcCoupledMode ?? false;
                }

                return false;
            }
        }

        /// <summary>
        /// Relay and time zone alias entries are offered only when the software version says so;
        /// missing version data counts as unsupported.
        /// </summary>
        private bool SupportsRelays => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsEmsRelaySettings ?? false;

        /// <summary>
        /// Missing version data counts as no support, which keeps SmartLoadControl out of the
        /// supported list.
        /// </summary>
        private bool SupportsSmartLoadControl => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl ?? false;

        /// <summary>
        /// Returns whether every bit of lookingFor is set in v, or null when v is null. Example: v
        /// = 6 (binary 110) with lookingFor = 2 gives true; with lookingFor = 3, 6 &amp; 3 = 2,
        /// which is not 3, so it gives false.
        /// </summary>
        public static bool? IsSet(int? v, int lookingFor)
        {
            return v == null ? (bool?)null : ((v & lookingFor) == lookingFor);
        }

        /// <summary>
        /// Builds the list in a fixed order: battery, CT flip and data test always come first, then
        /// optional entries are appended as each check passes. The site export limit and DRED
        /// checks default to true when version data is missing, so a device with no identity card
        /// still lists them, while the relay and smart load checks default to false.
        /// </summary>
        public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
        {
            var output = new List<UniversalSettingId>
            {
                UniversalSettingId.BatterySettings,
                UniversalSettingId.CtFlip,
                UniversalSettingId.DataTest,
            };

            if (ProductModelDefaults.HasShadowScanFeature)
            {
                output.Add(UniversalSettingId.ShadowScan);
            }

            if (SupportsACCoupledWithAnotherInverter)
            {
                output.Add(UniversalSettingId.ACCoupled);
            }

            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.SoftwareSupportsGoodweSiteLimits ?? true)
            {
                output.Add(UniversalSettingId.AS4777_2_GoodWeExportLimit);
            }

            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsDred ?? true)
            {
                output.Add(UniversalSettingId.DredSettings);
            }

            if (SupportsRelays)
            {
                // Relay support adds the time zone alias setting as well as the smart relay
                // setting.
                output.AddRange(new[] { UniversalSettingId.SmartRelaySettings, UniversalSettingId.TimeZoneAliasSettings });
            }

            if (SupportsSmartLoadControl)
            {
                output.AddRange(new[] { UniversalSettingId.SmartLoadControl });
            }

            return output;
        }

        /// <summary>
        /// Reported reads the shadow scan flag from reported settings, Intent takes the intent
        /// flag, and Desired or any other source reads desired settings. The boolean given to
        /// ReadBool selects desired (true) or reported (false), as in the other getters.
        /// </summary>
        public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Reported:
                    return new ShadowScanSettingsDto(ReadBool(false, ESGSettingPaths.ShadowScan));
                case UniveralSettingSource.Intent:
                    return new ShadowScanSettingsDto(DeviceSettings?.Intent?.EnableShadowScan);
                default:
                    return new ShadowScanSettingsDto(ReadBool(true, ESGSettingPaths.ShadowScan));
            }
        }

        /// <summary>
        /// Takes the power factor from intent or from the reported or desired value at the same v2
        /// path; a missing value stays null and is wrapped as is.
        /// </summary>
        public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            decimal? powerFactor;

            switch (source)
            {
                case UniveralSettingSource.Intent:
                    powerFactor = DeviceSettings?.Intent?.PowerFactorMinus1To1;
                    break;
                case UniveralSettingSource.Reported:
                    powerFactor = ReadDecimal(false, ESGSettingPaths.PowerFactorMinus1To1);
                    break;
                default:
                    powerFactor = ReadDecimal(true, ESGSettingPaths.PowerFactorMinus1To1);
                    break;
            }

            return new PowerFactorSettingsDto(powerFactor);
        }

        /// <summary>
        /// Maps each desired limit type to a (functional, soft, hard) triple. Example: an export
        /// SoftLimit of 5000 W gives (5000, 5000, null), an export HardLimit of 5000 W gives (5000,
        /// null, 5000), and a missing type or NoLimit gives all nulls. A typed limit with no value
        /// throws at .Value, and a type outside the listed cases throws NotImplementedException.
        /// </summary>
        public override SiteLimits GetSiteLimits()
        {
            // Both limits are always read from desired settings, whatever the caller wants to
            // compare against.
            var exportSettings = GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource.Desired);

            var genSettings = GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired);

            (int? functionalExport, int? softExport, int? hardExport) exportLimits = exportSettings.LimitType switch
            {
                null or GoodWeSiteExportLimitType.NoLimit => (null, null, null),
                GoodWeSiteExportLimitType.FlexibleSoftLimit or GoodWeSiteExportLimitType.SoftLimit => (exportSettings.LimitInWatts!.Value, exportSettings.LimitInWatts.Value, null),
                GoodWeSiteExportLimitType.HardLimit => (exportSettings.LimitInWatts!.Value, null, exportSettings.LimitInWatts!.Value),
                GoodWeSiteExportLimitType.GoodWeSpecial => (exportSettings.LimitInWatts!.Value, exportSettings.LimitInWatts.Value, null),
                _ => throw new NotImplementedException($"Unknown GoodWe site export limits value = '{exportSettings.LimitType}'")
            };

            (int? functionalGeneration, int? softGeneration, int? hardGeneration) generationLimits = genSettings.LimitType switch
            {
                null or GoodWeSiteGenerationLimitType.NoLimit => (null, null, null),
                GoodWeSiteGenerationLimitType.SoftLimit => (genSettings.LimitInVA!.Value, genSettings.LimitInVA.Value, null),
                GoodWeSiteGenerationLimitType.HardLimit => (genSettings.LimitInVA!.Value, null, genSettings.LimitInVA!.Value),
                _ => throw new NotImplementedException($"Unknown GoodWe site limits value = '{genSettings.LimitType}'")
            };

            // Each int is converted to the unit type only when present, so absent limits stay null
            // in the resulting SiteLimits.
            var exportFunctional = exportLimits.functionalExport == null ? null : (Watt?)exportLimits.functionalExport;
            var exportSoft = exportLimits.softExport == null ? null : (Watt?)exportLimits.softExport;
            var exportHard = exportLimits.hardExport == null ? null : (Watt?)exportLimits.hardExport;

            var generationFunctional = generationLimits.functionalGeneration == null ? null : (VoltAmps?)generationLimits.functionalGeneration;
            var generationSoft = generationLimits.softGeneration == null ? null : (VoltAmps?)generationLimits.softGeneration;
            var generationHard = generationLimits.hardGeneration == null ? null : (VoltAmps?)generationLimits.hardGeneration;
            return new SiteLimits(
                exportFunctional,
                exportSoft,
                exportHard,
                generationFunctional,
                generationSoft,
                generationHard);
        }

        /// <summary>
        /// Plain site export limits are not offered by this reader; GetSiteLimits instead relies on
        /// the AS4777 site export and generation limit getters below.
        /// </summary>
        public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source)
        {
            throw new NotSupportedException("GEN3 inverter does not support site export limit of this type");
        }

        /// <summary>
        /// The AS4777 export, generation and combined limit getters all throw NotSupportedException
        /// for every source.
        /// </summary>
        public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        /// <summary>
        /// Resolves the limit type first, because both the allowed watt range and the v2 path of
        /// the limit value depend on it. Intent takes the type and watts straight from intent
        /// without consulting the path. For Reported and Desired, HardLimit reads the hard maximum,
        /// the three soft-style types read the soft maximum, and NoLimit or a missing type yields a
        /// null value with the range still attached.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
        {
            var limitType = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteExportLimitType,
                UniveralSettingSource.Reported => ParseExportLimitType(ReadString(false, ESGSettingPaths.ExportLimitType)),
                _ => ParseExportLimitType(ReadString(true, ESGSettingPaths.ExportLimitType))
            };

            (int minPowerW, int maxPowerW) = GetExportLimitRange(limitType);

            // A nullable V2Setting lets the no-limit case be null, so the read below is skipped.
            var powerPath = limitType switch
            {
                GoodWeSiteExportLimitType.HardLimit => ESGSettingPaths.ExportLimitHardMax,
                GoodWeSiteExportLimitType.SoftLimit or GoodWeSiteExportLimitType.FlexibleSoftLimit or GoodWeSiteExportLimitType.GoodWeSpecial => ESGSettingPaths.ExportLimitSoftMax,
                _ => (V2Setting?)null
            };

            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerW, maxPowerW,
                        DeviceSettings?.Intent?.SiteExportLimitInWatts)),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerW, maxPowerW,
                        powerPath == null ? (int?)null : ReadInt(false, powerPath.Value))),
                _ => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerW, maxPowerW,
                        powerPath == null ? (int?)null : ReadInt(true, powerPath.Value)))
            };
        }

        /// <summary>
        /// Mirrors the export getter with VA instead of watts, except that a missing intent type
        /// becomes NoLimit rather than null. Intent always reports GenerationSoftLimitVA as its
        /// value, whatever the type, converted with AsInt. Reported and Desired read the soft or
        /// hard maximum path chosen below.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
        {
            var limitType = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteGenerationLimitType ?? GoodWeSiteGenerationLimitType.NoLimit,
                UniveralSettingSource.Reported => ParseGenerationLimitType(ReadString(false, ESGSettingPaths.GenLimitType)),
                _ => ParseGenerationLimitType(ReadString(true, ESGSettingPaths.GenLimitType))
            };

            (int minPowerVA, int maxPowerVA) = GetGenerationLimitRange(limitType);

            // Soft and hard generation limits each have a power path; any other type reads a null
            // power from the device states.
            var powerPath = limitType switch
            {
                GoodWeSiteGenerationLimitType.SoftLimit => ESGSettingPaths.GenLimitSoftMax,
                GoodWeSiteGenerationLimitType.HardLimit => ESGSettingPaths.GenLimitHardMax,
                _ => (V2Setting?)null
            };

            // Example: an intent HardLimit with a soft limit of 4000 VA returns HardLimit, the
            // hard VA range and 4000 as the value.
            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerVA, maxPowerVA,
                        DeviceSettings?.Intent?.GenerationSoftLimitVA.HasValue ?? false
                            ? (int?)DeviceSettings.Intent.GenerationSoftLimitVA.Value.AsInt()
                            : (int?)null)),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerVA, maxPowerVA,
                        powerPath == null ? (int?)null : ReadInt(false, powerPath.Value))),
                _ => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(limitType,
                    new MinMaxValueDto(minPowerVA, maxPowerVA,
                        powerPath == null ? (int?)null : ReadInt(true, powerPath.Value)))
            };
        }

        /// <summary>
        /// Intent gives the profile id and correlation id as stored. Reported and Desired parse the
        /// v2 EMS grid profile id text through ToGuid, which throws for text that is not a GUID,
        /// and pass the correlation id through unchanged.
        /// </summary>
        public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source)
        {
            var settings = source switch
            {
                UniveralSettingSource.Intent => new GridProfileSettingsDto(DeviceSettings?.Intent?.GridSafetyProfileId, DeviceSettings?.Intent?.GridSafetyProfileCorrelationId),
                UniveralSettingSource.Reported => new GridProfileSettingsDto(ToGuid(DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileId),
                    DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileCorrelationId),
                _ => new GridProfileSettingsDto(ToGuid(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileId),
                    DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileCorrelationId)
            };
            return settings;
        }

        /// <summary>
        /// SoC bounds come from the device's explicit settings, falling back per field to the model
        /// defaults, so one explicit field overrides only its own bound. Intent builds the DTO
        /// directly from intent values with no charge voltage. Reported and Desired go through
        /// Gen3GetBatterySettings, and any other source value throws InvalidOperationException.
        /// </summary>
        public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source)
        {
            var minMaxOnOff = DeviceSettings?.ExplicitSettings;

            var minMaxes = (
                MinOnGridSoC0to100: minMaxOnOff?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit,
                MaxOnGridSoc0To100: minMaxOnOff?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit,
                MinOffGridSoC0to100: minMaxOnOff?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit,
                MaxOffGridSoc0To100: minMaxOnOff?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit
            );

            return source switch
            {
                UniveralSettingSource.Intent => new BatterySettingsDto(DeviceSettings?.Intent?.BatteryManufacturer,
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Intent?.BatteryCount),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere, ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxChargeCurrent),
                    maxChargeVoltageV: null,
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere, ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxDischargeCurrent),
                    new MinMaxValueDto(minMaxes.MinOnGridSoC0to100, minMaxes.MaxOnGridSoc0To100, DeviceSettings?.Intent?.BatteryMinSoc),
                    new MinMaxValueDto(minMaxes.MinOffGridSoC0to100, minMaxes.MaxOffGridSoc0To100, DeviceSettings?.Intent?.BatteryMinOffgridSoc),
                    null, null, false),

                UniveralSettingSource.Reported => Gen3GetBatterySettings(false, ref minMaxes),
                UniveralSettingSource.Desired => Gen3GetBatterySettings(true, ref minMaxes),

                _ => throw new InvalidOperationException()
            };
        }

        /// <summary>
        /// Dual-path battery settings are not produced here; callers get null for every source.
        /// </summary>
        public override DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source)
        {
            return null;
        }

        /// <summary>
        /// Null, empty or any casing of "none" gives "None", and every other protocol string maps
        /// to one fixed manufacturer name, so different protocols cannot be told apart after this
        /// call.
        /// </summary>
        public static string ToManufacturer(string protocol)
        {
            if (string.IsNullOrEmpty(protocol))
            {
                return "None";
            }
            else if (protocol?.ToLower() == "none")
            {
                return "None";
            }
            else
            {
                return "Pylon";
            }
        }

        /// <summary>
        /// Used in the writing direction: no manufacturer gives protocol "None" with no topology,
        /// Manufacturer.None gives "None" with "Parallel", and any other manufacturer gives one
        /// fixed protocol with "Parallel".
        /// </summary>
        public static (string Protocol, string? Topology) FromManufacturer(Manufacturer? manufacturer)
        {
            if (!manufacturer.HasValue)
            {
                return ("None", null);
            }
            else if (manufacturer.Value == Manufacturer.None)
            {
                return ("None", "Parallel");
            }
            else
            {
                return ("PylonUS", "Parallel");
            }
        }

        /// <summary>
        /// Same three-way split as shadow scan. Gen3GetCtFlipSettingsUsingGetMeters calls this with
        /// the default Desired source to decide CT roles.
        /// </summary>
        public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Reported:
                    return new ACCoupledSettingsDto(ReadBool(false, ESGSettingPaths.ACCoupledOnOff));
                case UniveralSettingSource.Intent:
                    return new ACCoupledSettingsDto(DeviceSettings?.Intent?.EnableACCoupledMode);
                default:
                    return new ACCoupledSettingsDto(ReadBool(true, ESGSettingPaths.ACCoupledOnOff));
            }
        }

        /// <summary>
        /// Intent returns the stored relay list, which may be null. Reported and Desired each
        /// return a one-item list for relay 1, named "Relay 1" when no name is set, with
        /// Relay1Active read from the inverter settings as text and turned into a flag by
        /// IsRelayActiveHigh.
        /// </summary>
        public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source)
        {
            return source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.RelaySettings,
                UniveralSettingSource.Reported => new List<RelaySettingsDto>()
                {
                    new RelaySettingsDto(DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                        DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Installed,
                        IsRelayActiveHigh(DeviceSettings?.Reported?.SettingsV2?.InverterSettings.TryGetStringValue("Relay1Active"))),
                },
                _ => new List<RelaySettingsDto>()
                {
                    new RelaySettingsDto(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                        DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Installed,
                        IsRelayActiveHigh(DeviceSettings?.Desired?.SettingsV2?.InverterSettings.TryGetStringValue("Relay1Active"))),
                },
            };
        }

        /// <summary>
        /// Intent returns the stored DTO, possibly null. Reported and Desired use different
        /// constructors: the desired one also carries the name, installed flag, load type and the
        /// model's minimum and maximum trigger power, while the reported one starts at mode.
        /// Trigger values are cast to int?, and the source number goes through ToSmartRelaySource.
        /// </summary>
        public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source)
        {
            return source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SmartRelaySettings,
                UniveralSettingSource.Reported => new SmartRelaySettingsDto(DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Mode,
                                         (DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Enabled),
                                         ToSmartRelaySource(DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Source),
                                         (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnDelay,
                                         (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffDelay,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                                         DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias),
                _ => new SmartRelaySettingsDto(DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Name,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Installed,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.LoadType,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Mode,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Enabled,
                                         ToSmartRelaySource(DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Source),
                                         (int?)DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnDelay,
                                         (int?)DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffDelay,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                                         DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
                                         (int?)ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(),
                                         (int?)ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt())
            };
        }

        /// <summary>
        /// Reported and Desired wrap the matching v2 time zone alias settings through
        /// GetTimeZoneAliasSettingsOf2, even when those settings are null.
        /// </summary>
        public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.TimeZoneAliasSettings,
                UniveralSettingSource.Reported => GetTimeZoneAliasSettingsOf2(false),
                _ => GetTimeZoneAliasSettingsOf2(true)
            };
        }

        /// <summary>
        /// Intent carries only the two CT flags and no meter layout. Other sources decode the
        /// integer at the CT flip path with DecodeThreeCtNeutral, then build the meter layout from
        /// the same decoded flags, so the flag values and the CT entries agree.
        /// </summary>
        public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return new CtFlipStatusDto(
                    DeviceSettings?.Intent?.IsCt1Flipped,
                    DeviceSettings?.Intent?.IsCt2Flipped,
                    null);
            }

            var flips = source switch
            {
                UniveralSettingSource.Reported => CtFlipStatusEncoder.DecodeThreeCtNeutral(
                    ReadIntByPath(false, ESGSettingPaths.CtFlipSettingPath)),
                _ => CtFlipStatusEncoder.DecodeThreeCtNeutral(
                    ReadIntByPath(true, ESGSettingPaths.CtFlipSettingPath))
            };

            return new CtFlipStatusDto(
                flips.IsCt1Flipped,
                flips.IsCt2Flipped,
                Gen3GetCtFlipSettingsUsingGetMeters(source, flips)
            );
        }

        /// <summary>
        /// Compares each expected setting by name with the desired v2 inverter settings and returns
        /// one message per mismatch, missing name or failure. Any exception for a setting,
        /// including a parse failure, is recorded as a message and the loop moves on. An empty
        /// input gives an empty list.
        /// </summary>
        public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSettings.ManagedInverterSetting> expectedSettings)
        {
            var differences = new List<string>();

            foreach (var setting in expectedSettings)
            {
                try
                {
                    if (DeviceSettings.Desired.SettingsV2.InverterSettings.TryGetValue(
                            setting.Name,
                            out var actualSetting))
                    {
                        if (setting.ValueType == ManagedInverterSettings.InverterSettingValueType.TimeSpan)
                        {
                            var actual = actualSetting.ToString();
                            // TimeSpan settings are compared in seconds: an expected "00:05:00"
                            // becomes "300", and 1.5 seconds becomes "1.5". The invariant culture
                            // keeps the decimal point stable, and the result must equal the stored
                            // value's text exactly.
                            var desired = TimeSpan.Parse(setting.Value, CultureInfo.InvariantCulture).TotalSeconds.ToString(CultureInfo.InvariantCulture);
                            if (actual != desired)
                            {
                                differences.Add($"Setting '{setting.Name}' ({setting.ValueType}) exists but with a different value (Expected:{desired} (TimeSpan = {setting.Value}), Actual: {actual})");
                            }
                        }
                        else if (actualSetting.ToString() != setting.Value)
                        {
                            differences.Add($"Setting '{setting.Name}' ({setting.ValueType}) exists but with a different value (Expected:{setting.Value}, Actual:{actualSetting})");
                        }
                    }
                    else
                    {
                        // A name absent from the desired inverter settings is reported as missing
                        // and is not compared.
                        differences.Add("Setting'" + setting.Name
                                        + "' does not existing in Desired.Settings.V2.");
                    }
                }
                catch (Exception e)
                {
                    differences.Add($"Setting'{setting.Name}' ({setting.ValueType}) has invalid value and could be be cast to string.  {e.Message}");
                }
            }

            return differences;
        }

        /// <summary>
        /// Reads CorrespondingDesired from the reported v2 settings, or null if any step of the
        /// path is missing.
        /// </summary>
        public override long? GetVersionOfCorrespondingDesiredFromReported()
            => DeviceSettings?.Reported?.SettingsV2?.CorrespondingDesired;

        /// <summary>
        /// Intent returns the subscribed flag directly; other sources read an integer where 0 means
        /// false, any other number true and a missing value null.
        /// </summary>
        public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.DredSubscribed,
                UniveralSettingSource.Reported => GetDredSettingsOf2(false),
                _ => GetDredSettingsOf2(true)
            };
        }

        /// <summary>
        /// Meter test settings are fixed at disabled with zero, regardless of source.
        /// </summary>
        public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return new MeterTestSettingsDto(false, 0);
        }

        /// <summary>
        /// Reads which CT is the grid reference from reported or desired settings, and Intent
        /// throws NotSupportedException. GetCtFlipSettings returns for Intent before the meter
        /// builder calls this, so that throw is not reached from there.
        /// </summary>
        public int? GetGridReferenceCt(UniveralSettingSource source)
        {
            return source switch
            {
                UniveralSettingSource.Intent => throw new NotSupportedException("Grid reference ct not available from intent at this time."),
                UniveralSettingSource.Reported => ReadIntByPath(DeviceSettings, false, ESGSettingPaths.GridReferenceCTSettingPath),
                _ => ReadIntByPath(DeviceSettings, true, ESGSettingPaths.GridReferenceCTSettingPath),
            };
        }

        /// <summary>
        /// Always reports mismatch protection as enabled, independent of any setting.
        /// </summary>
        public override bool IsBatteryMismatchProtectionEnabled()
        {
            return true;
        }

        /// <summary>
        /// Reads the reported PowerChangeRate text as whole seconds: "30" gives a 30-second
        /// TimeSpan, and a missing or non-integer value gives null.
        /// </summary>
        public override TimeSpan? GetPowerRampRateLimit()
        {
            int? rampSeconds = ToInt(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerChangeRate"));

            if (rampSeconds == null)
            {
                return null;
            }

            return TimeSpan.FromSeconds(rampSeconds.Value);
        }

        /// <summary>
        /// Builds the portal view of the desired inverter mode and its schedules. A missing mode
        /// becomes Auto and a missing power becomes 0, and only schedules with at least one
        /// inverter control setting are kept. DeviceSettings and its Desired part are dereferenced
        /// directly, so both must be non-null here.
        /// </summary>
        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
        {
            // Mode and power come from the InverterControl section under the same setting names
            // that the schedule converters read from each schedule.
            var mode = ReadInt(DeviceSettings, true, new V2Setting(V2Section.InverterControl, ESGSettingPaths.InverterModeSettingName));
            int power = ReadInt(DeviceSettings, true, new V2Setting(V2Section.InverterControl, ESGSettingPaths.InverterModePowerSettingName)) ?? 0;
            var schedules = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?.Where(
                x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() == true);
            return new GetInverterModeSettingsDto(
                mode is null
                    ? new InverterModePair(InverterModeValue.Auto, power)
                    : new InverterModePair(FromTwinWorkMode(mode.Value), power),
                schedules is null ? new Dictionary<string, ScheduleInfoDto>() : ToScheduleCollection(schedules));
        }

        /// <summary>
        /// Turns each mode into the action text stored in schedules. A mode outside the listed
        /// values throws InvalidOperationException, which ToScheduleCollection catches, dropping
        /// that schedule.
        /// </summary>
        public static string EncodeToScheduleAction(InverterModeValue inverterModeValue) => inverterModeValue switch
        {
            InverterModeValue.NoMode => "NoMode",
            InverterModeValue.ChargeBattery => "ChargeB",
            InverterModeValue.DischargeBattery => "DischargeB",
            InverterModeValue.Auto => "Auto",
            InverterModeValue.ImportPower => "Import",
            InverterModeValue.ExportPower => "Export",
            InverterModeValue.Conserve => "Conserve",
            InverterModeValue.BuyPower => "BuyPower",
            InverterModeValue.ForceChargeBattery => "ForceChargeBattery",
            InverterModeValue.ForceDischargeBattery => "ForceDischargeBattery",
            InverterModeValue.Hibernate => "Hibernate",
            InverterModeValue.Offgrid => "Offgrid",
            InverterModeValue.SellPower => "SellPower",
            InverterModeValue.Stop => "Stop",
            _ => throw new InvalidOperationException(),
        };

        /// <summary>
        /// The mode passes through a byte, so only the low eight bits of its enum value are kept.
        /// </summary>
        public static int ToTwinWorkMode(InverterModeValue mode)
        {
            return (byte)mode;
        }

        /// <summary>
        /// The twin value is narrowed to a byte before the enum cast: 258 becomes 2, and a number
        /// whose low byte matches no mode still yields an unnamed InverterModeValue.
        /// </summary>
        public static InverterModeValue FromTwinWorkMode(int inTwin)
        {
            return (InverterModeValue)((byte)inTwin);
        }

        /// <summary>
        /// Uses the same inverter-control filter as the portal view, falling back to an empty
        /// dictionary. Every schedule is offered to both converters, and each returns null for
        /// entries it cannot use. After nulls are removed, an entry with both UTC bounds and daily
        /// fields appears in both lists, and one with neither appears in none.
        /// </summary>
        public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
        {
            var schedules = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules
                ?.Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() == true) ?? new Dictionary<string, ScheduleV2Dto>();

            var continuousSchedules = schedules.Select(ToContinuousSchedule!)
                .Where(s => s is not null)
                .Select(s => s!)
                .ToList();

            var dailySchedules = schedules.Select(ToDailySchedule!)
                .Where(s => s is not null)
                .Select(s => s!)
                .ToList();

            return (continuousSchedules, dailySchedules);
        }

        /// <summary>
        /// When the software version's minor number is 0, a fixed record is returned without
        /// reading the meter. Otherwise the serial, software version and type code come from the
        /// reported grid meter paths.
        /// </summary>
        public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo()
        {
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Minor == 0)
            {
                return new MeterCommunicationInfoDto("Unavailable", "6", "PA120");
            }

            return new MeterCommunicationInfoDto(
                ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSerialNumber"),
                ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSoftwareVersion"),
                ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterTypeCode"));
        }

        /// <summary>
        /// The serial number is always read from reported settings.
        /// </summary>
        public override string GetSerialNumberActual()
        {
            return ReadString(false, ESGSettingPaths.SerialNumberActual);
        }

        /// <summary>
        /// Intent has no firmware versions and returns null. Desired reads desired settings, and
        /// any other source reads reported ones. Meter firmware always comes from the reported grid
        /// meter info, whatever the source.
        /// </summary>
        public override string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return null;
            }

            var desired = source == UniveralSettingSource.Desired;

            switch (firmwareType)
            {
                case FirmwareType.Software:
                    // The two EMS version paths are tried in opposite order for desired and
                    // reported, each falling back to the other when the first gives null.
                    if (desired)
                    {
                        return ReadStringByPath(DeviceSettings, desired, "settings/v2/ems/EMSFirmwareVersion")
                                ?? ReadStringByPath(DeviceSettings, desired, "settings/v2/emsFirmware/version");
                    }
                    else
                    {
                        return ReadStringByPath(DeviceSettings, desired, "settings/v2/emsFirmware/version")
                                ?? ReadStringByPath(DeviceSettings, desired, "settings/v2/ems/EMSFirmwareVersion");
                    }
                case FirmwareType.Meter:
                    return GetReportedGridMeterCommunicationInfo().Firmware;
                case FirmwareType.Inverter:
                    var dspFw = ReadStringByPath(DeviceSettings, desired, "settings/v2/inverter/FWVersionDSPFull");
                    var armFw = ReadStringByPath(DeviceSettings, desired, "settings/v2/inverter/FWVersionARMFull");

                    // Both full version strings must be present and at least 8 characters long,
                    // because two characters starting at index 6 are cut out below and Substring
                    // would otherwise throw.
                    if (string.IsNullOrWhiteSpace(armFw)
                        || string.IsNullOrWhiteSpace(dspFw)
                        || armFw.Length < 8
                        || dspFw.Length < 8)
                    {
                        return null;
                    }

                    // Example: with DSP build "07" and ARM build "03", the return below gives
                    // "070703".
                    var armbuild = armFw.Substring(6, 2);
                    var dspbuild = dspFw.Substring(6, 2);
                    return dspbuild + dspbuild + armbuild;
                // Battery, Unknown and any other firmware type return null.
                case FirmwareType.Battery:
                    return null;
                case FirmwareType.Unknown:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null, or text that int.TryParse rejects, gives null: "12" gives 12 and "1.5" gives null.
        /// </summary>
        private static int? ToInt(string? s)
        {
            return s is not null && int.TryParse(s, out var v) ? v : null;
        }

        /// <summary>
        /// HardLimit uses the site export watt bounds; every other type, including null, uses the
        /// bounds converted from MinSiteExportPowerHardW and MaxSiteExportPowerHardW.
        /// </summary>
        private (int minPowerW, int maxPowerW) GetExportLimitRange(GoodWeSiteExportLimitType? limitType)
        {
            return limitType switch
            {
                GoodWeSiteExportLimitType.HardLimit => (ProductModelDefaults.MinimumSiteExportWatts, ProductModelDefaults.MaximumSiteExportWatts),
                _ => (ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt())
            };
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "Off", "SoftLimit", "HardLimit" and "Both" map to
        /// their types, while any other non-null text, such as "off", becomes SoftLimit. Null stays
        /// null, so a missing value stays distinguishable.
        /// </summary>
        internal static GoodWeSiteExportLimitType? ParseExportLimitType(string? v)
        {
            return v switch
            {
                null => null,
                "Off" => GoodWeSiteExportLimitType.NoLimit,
                "SoftLimit" => GoodWeSiteExportLimitType.SoftLimit,
                "HardLimit" => GoodWeSiteExportLimitType.HardLimit,
                "Both" => GoodWeSiteExportLimitType.GoodWeSpecial,
                _ => GoodWeSiteExportLimitType.SoftLimit, // default - best effort
            };
        }
        /// <summary>
        /// HardLimit uses the hard VA bounds; every other type, including null and NoLimit, uses
        /// the soft VA bounds.
        /// </summary>
        private (int minPowerVA, int maxPowerVA) GetGenerationLimitRange(GoodWeSiteGenerationLimitType? limitType)
        {
            return limitType switch
            {
                GoodWeSiteGenerationLimitType.HardLimit => (ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt()),
                _ => (ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt()),
            };
        }

        /// <summary>
        /// Uses the same exact matching as the export parser but has no "Both" case, so "Both" here
        /// falls to SoftLimit; null stays null.
        /// </summary>
        internal static GoodWeSiteGenerationLimitType? ParseGenerationLimitType(string? v)
        {
            return v switch
            {
                null => null,
                "Off" => GoodWeSiteGenerationLimitType.NoLimit,
                "SoftLimit" => GoodWeSiteGenerationLimitType.SoftLimit,
                "HardLimit" => GoodWeSiteGenerationLimitType.HardLimit,
                _ => GoodWeSiteGenerationLimitType.SoftLimit, // default - best effort
            };
        }
        /// <summary>
        /// Null passes through as null; any other text goes to Guid.Parse, which throws
        /// FormatException when the text is not a GUID.
        /// </summary>
        internal static Guid? ToGuid(string? gridProfileId)    
        {
                return (gridProfileId != null) ? Guid.Parse(gridProfileId) : null;        
        }

        /// <summary>
        /// Assembles battery settings from desired or reported v2 values. The protocol string
        /// becomes a manufacturer name through ToManufacturer, and minMaxes only sets the two SoC
        /// ranges.
        /// </summary>
        private BatterySettingsDto Gen3GetBatterySettings(bool isDesired, ref (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) minMaxes)
        {
            var batteryType = ToManufacturer(ReadString(isDesired, ESGSettingPaths.BatteryProtocol));

            //battery count goes initially in reported shadow settings messages
            //sometimes batteryStack value isn't available in desired shadow when comissioned
            var batteryCount = new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, ProductModelDefaults.MaximumBatteryCount, ReadBatteryCount(isDesired, ref minMaxes));

            var maxChargeCurrent = new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere, ProductModelDefaults.MaximumMaxChargeCurrentAmpere, ReadInt(isDesired, ESGSettingPaths.BatteryMaxChargeCurrent));
            var maxChargeVoltage = ReadDecimal(isDesired, ESGSettingPaths.BatteryMaxChargeVoltage);
            var maxDischargeCurrent = new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere, ProductModelDefaults.MaximumMaxDischargeCurrentAmpere,
                ReadInt(isDesired, ESGSettingPaths.BatteryMaxDischargeCurrent));

            const int percentage = 100;
            // Minimum SoC values are stored as fractions from 0 to 1 and are scaled to percent
            // with truncation: 0.155 becomes 15.5, then 15. A missing fraction stays null.
            var onGridMinSoc = new MinMaxValueDto(minMaxes.MinOnGridSoC0to100, minMaxes.MaxOnGridSoC0to100, ReadDecimal(isDesired, ESGSettingPaths.BatteryMinSoc0to1) is decimal soc01 ? (int)(soc01 * percentage) : null);
            var offGridMinSoc = new MinMaxValueDto(minMaxes.MinOffGridSoC0to100, minMaxes.MaxOffGridSoC0to100, ReadDecimal(isDesired, ESGSettingPaths.BatteryMinOffgridSoc0to1) is decimal soc02 ? (int)(soc02 * percentage) : null);

            return new BatterySettingsDto(batteryType, batteryCount, maxChargeCurrent, maxChargeVoltage, maxDischargeCurrent, onGridMinSoc, offGridMinSoc, null, null, false);
        }

        /// <summary>
        /// Desired reads only the battery count path. Reported prefers the battery stack count,
        /// then the same battery count path. Both give 0 when no value exists, so a missing count
        /// shows as 0, not null.
        /// </summary>
        private int ReadBatteryCount(bool isDesired, ref (int MinOnGridSoC0to100, int MaxOnGridSoC0to100, int MinOffGridSoC0to100, int MaxOffGridSoC0to100) _)
        {
            if (isDesired)
            {
                return ReadInt(isDesired, ESGSettingPaths.BatteryCount) ?? 0;
            }
            return ReadIntByPath(isDesired, "settings/v2/batteryStack/batteryCount")
            ?? ReadInt(isDesired, ESGSettingPaths.BatteryCount) ?? 0;
        }

        /// <summary>
        /// Any positive integer means active-high: "1" gives true, "0" or "-1" gives false, and
        /// null or non-integer text gives null.
        /// </summary>
        internal static bool? IsRelayActiveHigh(string? value)
        {
            if (value is null || !int.TryParse(value, out var asInt))
            {
                return null;
            }

            return asInt > 0;
        }

        /// <summary>
        /// A missing number gives null. Otherwise the number is formatted with the invariant
        /// culture and parsed by Enum.TryParse, which accepts numeric text.
        /// </summary>
        internal static SmartRelaySource? ToSmartRelaySource(int? input)
        {
            if (!input.HasValue ||
                !Enum.TryParse(input.Value.ToString(CultureInfo.InvariantCulture), out SmartRelaySource value))
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// Chooses the desired or the reported v2 alias settings and wraps them in a DTO.
        /// </summary>
        private TimeZoneAliasSettingsDto GetTimeZoneAliasSettingsOf2(bool desired) => new TimeZoneAliasSettingsDto(desired ? DeviceSettings?.Desired?.SettingsV2?.TimeZoneAliasSettings : DeviceSettings?.Reported?.SettingsV2?.TimeZoneAliasSettings);

        /// <summary>
        /// Lays out one main meter with two CTs. The AC coupled flag always comes from desired
        /// settings, and the grid reference CT comes from the given source, defaulting to 1 when
        /// missing. The reference CT gets the Grid role, and the other gets ThirdParty when AC
        /// coupled, else None; any reference other than 1 or 2 throws. Example: reference 2 with AC
        /// coupling gives CT2 Grid and CT1 ThirdParty.
        /// </summary>
        private MetersDto? Gen3GetCtFlipSettingsUsingGetMeters(UniveralSettingSource source, CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded flips)
        {
            var isAcCoupled =  GetACCoupledSettings().IsACCoupledEnabled ?? false;
            var gridRefCt = new int?(GetGridReferenceCt(source) ?? 1);

            var list = new List<CtDto>();
            if (gridRefCt == 1)
            {
                list.Add(new CtDto(1, CtRole.Grid, flips.IsCt1Flipped));
                var ctRole = isAcCoupled ? CtRole.ThirdParty : CtRole.None;
                list.Add(new CtDto(2, ctRole, flips.IsCt2Flipped));
            }
            else if (gridRefCt == 2)
            {
                list.Add(new CtDto(2, CtRole.Grid, flips.IsCt2Flipped));
                var ctRole = isAcCoupled ? CtRole.ThirdParty : CtRole.None;
                list.Add(new CtDto(1, ctRole, flips.IsCt1Flipped));
            }
            else
            {
                throw new Exception("Unrecognised Grid Reference Ct number");
            }

            // The CTs are sorted by number, so CT1 is always listed before CT2, whichever is the
            // grid reference.
            var metersDto = new MetersDto(new[]
            {
                new MeterDto(MeterRole.Main, list.OrderBy(ct => ct.CtNumber).ToArray())
            });
            return metersDto;
        }

        /// <summary>
        /// Reads the subscription number from desired or reported settings for GetDredSettings.
        /// </summary>
        private bool? GetDredSettingsOf2(bool desired)
        {
            var value = ReadInt(desired, ESGSettingPaths.DredSubscribed);
            return value == null ? (bool?)null : value != 0;
        }

        /// <summary>
        /// Converts each schedule into portal form, keyed by the schedule's own key. Mode and power
        /// come from the schedule's inverter control settings, with Auto and 0 when missing, and
        /// the mode is stored as action text. A schedule whose conversion throws, for example one
        /// with no scheduled settings, is skipped.
        /// </summary>
        internal static Dictionary<string, ScheduleInfoDto> ToScheduleCollection(IEnumerable<KeyValuePair<string, ScheduleV2Dto>> schedules)
        {
            var collection = new Dictionary<string, ScheduleInfoDto>();
            foreach (var schedule in schedules)
            {
                try
                {
                    var scheduleV2 = schedule.Value;

                    var twinProperties = scheduleV2.DesiredScheduledSettings.InverterControlSettings;
                    var twinWorkMode = ReadInt(twinProperties, ESGSettingPaths.InverterModeSettingName);
                    var twinPowerWatts = ReadInt(twinProperties, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

                    var scheduleInfo = new ScheduleInfoDto(
                        scheduleV2.Priority,
                        scheduleV2.StartAtUtc,
                        scheduleV2.EndAtUtc,
                        scheduleV2.StartTimeOfDay,
                        scheduleV2.Duration,
                        (ScheduleDays?)scheduleV2.DaysOfWeekActive,
                        EncodeToScheduleAction(twinWorkMode is null ? InverterModeValue.Auto : FromTwinWorkMode(twinWorkMode.Value)),
                        twinPowerWatts);
                    // Indexer assignment instead of Add means a repeated key replaces the earlier
                    // entry rather than throwing.
                    collection[schedule.Key] = scheduleInfo;
                }
                catch (Exception)
                {// Eat the exception.
                }
            }

            return collection;
        }

        /// <summary>
        /// Only schedules with both a UTC start and end become continuous schedules, with the
        /// duration End minus Start: 10:00 to 12:30 gives 2 h 30 min. A missing mode means Auto and
        /// a missing power 0. Any exception yields null, so GetDesiredPowerModeSchedules drops the
        /// entry.
        /// </summary>
        internal static PowerModeSchedule? ToContinuousSchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var scheduleV2 = pair.Value;
                if (scheduleV2.StartAtUtc == null || scheduleV2.EndAtUtc == null)
                {
                    return null;
                }

                var twinProperties = scheduleV2.DesiredScheduledSettings.InverterControlSettings;
                var twinWorkMode = ReadInt(twinProperties, ESGSettingPaths.InverterModeSettingName);
                var powerWatts = ReadInt(twinProperties, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

                var scheduleInfo = new PowerModeSchedule(
                    pair.Key.ToString()!,
                    scheduleV2.StartAtUtc.Value,
                    scheduleV2.EndAtUtc.Value - scheduleV2.StartAtUtc.Value,
                    new InverterModePair(twinWorkMode is null ? InverterModeValue.Auto : FromTwinWorkMode(twinWorkMode.Value), powerWatts));
                return scheduleInfo;
            }
            catch (Exception)
            {// Eat
                return null;
            }
        }

        /// <summary>
        /// Daily schedules need the day mask, the start time of day and the duration, and a missing
        /// one gives null. The day value is cast to ScheduleDays, and the time zone alias is passed
        /// through. As with continuous schedules, failures give null.
        /// </summary>
        internal static DailyPowerModeSchedule? ToDailySchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var scheduleV2 = pair.Value;
                if (scheduleV2.DaysOfWeekActive == null || scheduleV2.StartTimeOfDay == null || scheduleV2.Duration == null)
                {
                    return null;
                }

                var twinProperties = scheduleV2.DesiredScheduledSettings.InverterControlSettings;
                var twinWorkMode = ReadInt(twinProperties, ESGSettingPaths.InverterModeSettingName);
                var powerWatts = ReadInt(twinProperties, ESGSettingPaths.InverterModePowerSettingName) ?? 0;

                var scheduleInfo = new DailyPowerModeSchedule(
                    pair.Key.ToString()!,
                    scheduleV2.StartTimeOfDay.Value,
                    scheduleV2.Duration.Value,
                    (ScheduleDays)scheduleV2.DaysOfWeekActive.Value,
                    scheduleV2.TzAlias,
                    new InverterModePair(twinWorkMode is null ? InverterModeValue.Auto : FromTwinWorkMode(twinWorkMode.Value), powerWatts));
                return scheduleInfo;
            }
            catch (Exception)
            {// Eat
                return null;
            }
        }
    }
}
