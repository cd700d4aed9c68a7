/*
 * Turns one device's settings snapshot into the shared setting DTOs, reading from up to three
 * sources: the operator's intent, the desired copy sent to the device, and the copy the device
 * reports back. Most getters take a UniveralSettingSource. For Intent they read
 * DeviceSettings.Intent directly, and for Reported and Desired they read V2 setting paths through
 * the inherited Read helpers, whose boolean argument picks the desired (true) or reported (false)
 * copy. Allowed ranges come from ProductModelDefaults or explicit per-device values. Static
 * helpers convert stored text and numbers to enums, and schedule entries to schedule DTOs. The
 * reader keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.Caching.Memory;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.ViewModels;
using Quanotia.Utils;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// Holds no fields of its own. Every getter reads the DeviceSettings snapshot held by the base
    /// class at call time, so results follow whatever that object contains when asked.
    /// </summary>
    public class ESGen2SettingsReader : SettingsReader
    {
        public ESGen2SettingsReader(DeviceInfoAndSettings deviceSettings) : base(deviceSettings)
        {
        }

        /// <summary>
        /// True only when the model is neither a smart battery inverter nor a three-phase inverter
        /// and the software version reports AC-coupled support. A missing identity card or software
        /// version makes it false through the ?? false, so ACCoupled is then left out of the
        /// supported list.
        /// </summary>
        private bool SupportsACCoupledWithAnotherInverter => !ProductModelDefaults.IsSmartBatteryInverter &&
                                                             !ProductModelDefaults.IsThreePhaseInverter &&
                                                             (DeviceSettings?.IdentityCard?.SoftwareVersion?
                                                                  .SupportsAcCoupledMode ?? false);

        /// <summary>
        /// False whenever the identity card or software version is absent; otherwise it mirrors the
        /// software version's EMS relay-settings flag.
        /// </summary>
        private bool SupportsRelays => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsEmsRelaySettings ?? false;

        /// <summary>
        /// Same null-to-false rule as the relay flag. When true, GetSupportedUniveralSettings adds
        /// SmartRelaySettings.
        /// </summary>
        private bool SupportsSmartLoadControl => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl ?? false;

        /// <summary>
        /// Tests whether all bits of lookingFor are set in v. With v = 6, lookingFor 4 gives 6
        /// &amp; 4 = 4, which is true, while lookingFor 5 gives 6 &amp; 5 = 4 ≠ 5, which is false.
        /// A null v gives null rather than false.
        /// </summary>
        public static bool? IsSet(int? v, int lookingFor) => v == null ? (bool?)null : (v & lookingFor) == lookingFor;

        /// <summary>
        /// Four ids are always returned. Shadow scan, AC coupling, the export-limit style, DRED and
        /// smart relays are each added only when their own condition holds.
        /// </summary>
        public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
        {
            var settingIds = new List<UniversalSettingId>
            {
                UniversalSettingId.BatterySettings,
                UniversalSettingId.RelaySettings,
                UniversalSettingId.DataTest,
                UniversalSettingId.MeterTestSettings
            };
            if (ProductModelDefaults.HasShadowScanFeature)
            {
                settingIds.Add(UniversalSettingId.ShadowScan);
            }
            if (SupportsACCoupledWithAnotherInverter)
            {
                settingIds.Add(UniversalSettingId.ACCoupled);
            }
            // If any link in the identity or software-version chain is null, ?? true picks the
            // newer GoodWe export-limit id, so a device with no identity card is treated as new
            // software. Exactly one of the two export-limit ids is ever added.
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.SoftwareSupportsGoodweSiteLimits ?? true)
            {
                // This is a new software version where they split the actual type of lumits you want to report....
                settingIds.Add(UniversalSettingId.AS4777_2_GoodWeExportLimit);
            }
            else
            {
                // Old software version where they used a lowerlimit and an upper limit (even when geneating and importing)
                settingIds.Add(UniversalSettingId.SiteExportLimit);
            }
            // This is a lifted comparison, so a null version compares false. DredSettings is added
            // only for an explicit version of 1 or more; null and 0 both leave it out.
            if (version > 0)
            {
                settingIds.Add(UniversalSettingId.DredSettings);
            }

            if (SupportsSmartLoadControl)
            {
                // Adds a one-element list, which has the same effect as a single Add of
                // SmartRelaySettings.
                settingIds.AddRange(new List<UniversalSettingId> {UniversalSettingId.SmartRelaySettings});
            }

            return settingIds;
        }

        /// <summary>
        /// Reported and Desired read the same ShadowScan path from their own copy, and Intent reads
        /// EnableShadowScan. Any source that is not Reported or Intent is treated as Desired.
        /// </summary>
        public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var enablement = source == UniveralSettingSource.Reported ?
                 new ShadowScanSettingsDto(ReadBool(isDesired: false, setting: ESGen2SettingPaths.ShadowScan))
                : source == UniveralSettingSource.Intent ?
                     new ShadowScanSettingsDto(DeviceSettings?.Intent?.EnableShadowScan)
                     : new ShadowScanSettingsDto(ReadBool(isDesired: true, setting: ESGen2SettingPaths.ShadowScan));
            return enablement;
        }

        public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // Follows the same three-way choice. Intent uses PowerFactorMinus1To1 from the intent;
            // Reported and Desired read the decimal at the matching path, and every other source
            // falls to Desired.
            var powerFactor = source == UniveralSettingSource.Intent ? DeviceSettings?.Intent?.PowerFactorMinus1To1 : 
                              source == UniveralSettingSource.Reported ? ReadDecimal(isDesired: false, setting: ESGen2SettingPaths.PowerFactorMinus1To1) : ReadDecimal(isDesired: true, setting: ESGen2SettingPaths.PowerFactorMinus1To1);

            return new PowerFactorSettingsDto(powerFactor);
        }

        /// <summary>
        /// Always reads the desired copy and combines the GoodWe export and generation readers into
        /// one SiteLimits. Each limit type expands into a functional value plus either a soft or a
        /// hard value. An export SoftLimit of 5000 W gives functional 5000, soft 5000 and hard
        /// null, while a HardLimit of 5000 gives functional 5000, soft null and hard 5000. NoLimit
        /// or a missing type gives three nulls.
        /// </summary>
        public override SiteLimits GetSiteLimits()
        {
            var allLimitTypes = GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource.Desired);
            // In the export switch below, FlexibleSoftLimit and GoodWeSpecial map the same way as
            // SoftLimit. An enum value outside the listed cases throws NotImplementedException
            // instead of being ignored.
            var genLimitType = GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource.Desired);

            (int? functionalSiteExportLimitW, int? softSiteExportLimitW, int? hardSiteExportLimitW) = allLimitTypes.LimitType switch
            {
                null => ((int?)null, (int?)null, (int?)null),
                GoodWeSiteExportLimitType.NoLimit => (null, null, null),
                GoodWeSiteExportLimitType.SoftLimit => (allLimitTypes.LimitInWatts.Value, allLimitTypes.LimitInWatts.Value, null),
                GoodWeSiteExportLimitType.FlexibleSoftLimit => (allLimitTypes.LimitInWatts.Value, allLimitTypes.LimitInWatts.Value, null),
                GoodWeSiteExportLimitType.HardLimit => (allLimitTypes.LimitInWatts.Value, null, allLimitTypes.LimitInWatts.Value),
                GoodWeSiteExportLimitType.GoodWeSpecial => (allLimitTypes.LimitInWatts.Value, allLimitTypes.LimitInWatts.Value, null),
                _ => throw new NotImplementedException($"Unknown GoodWe site export limits value = '{allLimitTypes.LimitType}'")
            };

            (int? functionalSiteGenerationLimitVA, int? softSiteGenerationLimitVA, int? hardSiteGenerationLimitVA) =
                genLimitType.LimitType switch
                {
                    null => ((int?)null, (int?)null, (int?)null),
                    GoodWeSiteGenerationLimitType.NoLimit => (null, null, null),
                    GoodWeSiteGenerationLimitType.SoftLimit => (genLimitType.LimitInVA.Value, genLimitType.LimitInVA.Value, null),
                    GoodWeSiteGenerationLimitType.HardLimit => (genLimitType.LimitInVA.Value, null, genLimitType.LimitInVA.Value),
                    _ => throw new NotImplementedException($"Unknown GoodWe site limits value = '{genLimitType.LimitType}'")
                };

            // Each nullable int is wrapped in the Watt or VoltAmps unit only when present, so a
            // null limit stays null.
            return new SiteLimits(
                functionalSiteExportLimitW: functionalSiteExportLimitW == null ? null : (Watt?)((Watt)functionalSiteExportLimitW),
                softSiteExportLimitW: softSiteExportLimitW == null ? null : (Watt?)((Watt)softSiteExportLimitW),
                hardSiteExportLimitW: hardSiteExportLimitW == null ? null : (Watt?)((Watt)hardSiteExportLimitW),
                functionalSiteGenerationLimitVA: functionalSiteGenerationLimitVA == null ? null : (VoltAmps?)((VoltAmps)functionalSiteGenerationLimitVA),
                softSiteGenerationLimitVA: softSiteGenerationLimitVA == null ? null : (VoltAmps?)((VoltAmps)softSiteGenerationLimitVA),
                hardSiteGenerationLimitVA: hardSiteGenerationLimitVA == null ? null : (VoltAmps?)((VoltAmps)hardSiteGenerationLimitVA));
        }

        /// <summary>
        /// Throws NotSupportedException for every source. This reader serves export limits through
        /// GetAS4777GoodWeSiteExportLimitSettings, which GetSiteLimits uses.
        /// </summary>
        public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source) 
        {
            throw new NotSupportedException("GEN3 inverter does not support site export limit of this type");
        }

        /// <summary>
        /// This getter and the two that follow also throw NotSupportedException unconditionally,
        /// whatever source is passed.
        /// </summary>
        public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
            => throw new NotSupportedException("GEN3 inverter does not support this setting.");

        /// <summary>
        /// The limit type is resolved first because both the allowed range and the path of the
        /// stored limit value depend on it.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
        {
            // Intent already holds the enum. Reported and Desired hold text at ExportLimitType,
            // which ParseExportLimitType turns into the enum, with null text staying null.
            var limitType = source switch
            {
                UniveralSettingSource.Intent => DeviceSettings?.Intent?.SiteExportLimitType,
                UniveralSettingSource.Reported => ParseExportLimitType(ReadString(false, ESGen2SettingPaths.ExportLimitType)),
                _ => ParseExportLimitType(ReadString(true, ESGen2SettingPaths.ExportLimitType))
            };

            // HardLimit gets one pair of product-default bounds; every other type, null included,
            // gets the other pair.
            var (min, max) = GetExportLimitRange(limitType);

            // SoftLimit, FlexibleSoftLimit and GoodWeSpecial all store their value at
            // ExportLimitSoftMax. NoLimit and null have no path, which makes the value below null.
            var limitPath = limitType switch
            {
                GoodWeSiteExportLimitType.HardLimit => (V2Setting?)ESGen2SettingPaths.ExportLimitHardMax,
                GoodWeSiteExportLimitType.SoftLimit => ESGen2SettingPaths.ExportLimitSoftMax,
                GoodWeSiteExportLimitType.FlexibleSoftLimit => ESGen2SettingPaths.ExportLimitSoftMax,
                GoodWeSiteExportLimitType.GoodWeSpecial => ESGen2SettingPaths.ExportLimitSoftMax,
                _ => (V2Setting?)null
            };

            // For Intent the value is SiteExportLimitInWatts from the intent, whatever the type.
            // For the other sources it is read from the resolved path in the matching copy, or is
            // null when no path applies.
            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, DeviceSettings?.Intent?.SiteExportLimitInWatts)),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, limitPath.HasValue ? ReadInt(false, limitPath.Value) : null)),
                _ => new GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, limitPath.HasValue ? ReadInt(true, limitPath.Value) : null))
            };
        }

        /// <summary>
        /// Mirrors the export-limit getter for generation limits in VA, but only SoftLimit and
        /// HardLimit have a stored value path.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
        {
            // Unlike the export getter, Intent never yields null here. A missing intent or type
            // becomes the enum's default value before the cast to nullable.
            var limitType = source switch
            {
                UniveralSettingSource.Intent => (GoodWeSiteGenerationLimitType?)(DeviceSettings?.Intent?.SiteGenerationLimitType ?? default(GoodWeSiteGenerationLimitType)),
                UniveralSettingSource.Reported => ParseGenerationLimitType(ReadString(false, ESGen2SettingPaths.GenLimitType)),
                _ => ParseGenerationLimitType(ReadString(true, ESGen2SettingPaths.GenLimitType))
            };

            // HardLimit uses the hard VA range; all other types, null included, use the soft VA
            // range.
            var (min, max) = GetGenerationLimitRange(limitType);

            // A soft limit is stored at its soft maximum and a hard limit at its hard maximum. Any
            // other type has no stored value path.
            var limitPath = limitType == GoodWeSiteGenerationLimitType.SoftLimit
                ? (V2Setting?)ESGen2SettingPaths.GenLimitSoftMax
                : limitType == GoodWeSiteGenerationLimitType.HardLimit ? ESGen2SettingPaths.GenLimitHardMax : null;

            // Intent always reports GenerationSoftLimitVA, converted with AsInt when present,
            // whichever type the intent holds.
            return source switch
            {
                UniveralSettingSource.Intent => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt())),
                UniveralSettingSource.Reported => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, limitPath.HasValue ? ReadInt(false, limitPath.Value) : null)),
                _ => new GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(
                    limitType,
                    new MinMaxValueDto(min, max, limitPath.HasValue ? ReadInt(true, limitPath.Value) : null))
            };
        }

        /// <summary>
        /// The third DTO argument is null for every source. Reported and Desired parse the stored
        /// profile id text into a Guid through ParseGridProfileId.
        /// </summary>
        public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source)
        {
            return source switch
            {
                UniveralSettingSource.Intent => new GridProfileSettingsDto(
                    DeviceSettings?.Intent?.GridSafetyProfileId,
                    DeviceSettings?.Intent?.GridSafetyProfileCorrelationId,
                    (int?)null),
                UniveralSettingSource.Reported => new GridProfileSettingsDto(
                    ParseGridProfileId(DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileId),
                    DeviceSettings?.Reported.SettingsV2?.EmsSettings?.GridProfileCorrelationId,
                    (int?)null),
                _ => new GridProfileSettingsDto(
                    ParseGridProfileId(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileId),
                    DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileCorrelationId,
                    (int?)null)
            };
        }

        /// <summary>
        /// Count and charge or discharge current ranges come from product defaults. The four SoC
        /// bounds prefer explicit per-device values and fall back to product defaults.
        /// </summary>
        public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source)
        {
            // This tuple is built once and captured by the local function below, so the Intent,
            // Reported and Desired results share the same SoC ranges.
            var minMaxes = (
                MinOnGridSoC0to100: DeviceSettings?.ExplicitSettings?.MinOnGridSoC0to100 ?? ProductModelDefaults.MinOnGridSoCLimit,
                MaxOnGridSoC0to100: DeviceSettings?.ExplicitSettings?.MaxOnGridSoC0to100 ?? ProductModelDefaults.MaxOnGridSoCLimit,
                MinOffGridSoC0to100: DeviceSettings?.ExplicitSettings?.MinOffGridSoC0to100 ?? ProductModelDefaults.MinOffGridSoCLimit,
                MaxOffGridSoC0to100: DeviceSettings?.ExplicitSettings?.MaxOffGridSoC0to100 ?? ProductModelDefaults.MaxOffGridSoCLimit);

            // The switch has no default arm, so a source other than these three makes the switch
            // expression throw. Intent has no charge voltage to report, so that argument is null.
            return source switch
            {
                UniveralSettingSource.Intent => new BatterySettingsDto(
                    DeviceSettings?.Intent?.BatteryManufacturer,
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, ProductModelDefaults.MaximumBatteryCount, DeviceSettings?.Intent?.BatteryCount),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere, ProductModelDefaults.MaximumMaxChargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxChargeCurrent),
                    (decimal?)null,
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere, ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, DeviceSettings?.Intent?.BatteryMaxDischargeCurrent),
                    new MinMaxValueDto(minMaxes.MinOnGridSoC0to100, minMaxes.MaxOnGridSoC0to100, DeviceSettings?.Intent?.BatteryMinSoc),
                    new MinMaxValueDto(minMaxes.MinOffGridSoC0to100, minMaxes.MaxOffGridSoC0to100, DeviceSettings?.Intent?.BatteryMinOffgridSoc),
                    (int?)null,
                    DeviceSettings?.Intent?.BatteryType,
                    false),
                UniveralSettingSource.Reported => ReadBatterySettings(false),
                UniveralSettingSource.Desired => ReadBatterySettings(true)
            };

            // Reads every battery value from the single copy chosen by isDesired. Protocol text is
            // reduced to a manufacturer name. The two SoC values are stored as fractions and
            // scaled to percent: 0.15 becomes 15, and 0.155 becomes 15.5, which the int cast
            // truncates to 15. A null fraction stays null.
            BatterySettingsDto ReadBatterySettings(bool isDesired)
            {
                return new BatterySettingsDto(
                    ToManufacturer(ReadString(isDesired, ESGen2SettingPaths.BatteryProtocol)),
                    new MinMaxValueDto(ProductModelDefaults.MinimumBatteryCount, ProductModelDefaults.MaximumBatteryCount, ReadBatteryCount(isDesired)),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxChargeCurrentAmpere, ProductModelDefaults.MaximumMaxChargeCurrentAmpere, ReadInt(isDesired, ESGen2SettingPaths.BatteryMaxChargeCurrent)),
                    ReadDecimal(isDesired, ESGen2SettingPaths.BatteryMaxChargeVoltage),
                    new MinMaxValueDto(ProductModelDefaults.MinimumMaxDischargeCurrentAmpere, ProductModelDefaults.MaximumMaxDischargeCurrentAmpere, ReadInt(isDesired, ESGen2SettingPaths.BatteryMaxDischargeCurrent)),
                    new MinMaxValueDto(minMaxes.MinOnGridSoC0to100, minMaxes.MaxOnGridSoC0to100, (int?)(ReadDecimal(isDesired, ESGen2SettingPaths.BatteryMinSoc0to1) * 100)),
                    new MinMaxValueDto(minMaxes.MinOffGridSoC0to100, minMaxes.MaxOffGridSoC0to100, (int?)(ReadDecimal(isDesired, ESGen2SettingPaths.BatteryMinOffgridSoc0to1) * 100)),
                    (int?)null,
                    ReadString(isDesired, ESGen2SettingPaths.BatteryType),
                    false);
            }

            // Desired reads only BatteryCount. Reported first tries the battery-stack path and
            // then BatteryCount. Either way a missing count becomes 0, so the DTO never receives
            // null for the count.
            int ReadBatteryCount(bool isDesired)
            {
                if (isDesired)
                {
                    return ReadInt(isDesired, ESGen2SettingPaths.BatteryCount) ?? 0;
                }

                return ReadIntByPath(isDesired, "settings/v2/batteryStack/batteryCount")
                       ?? ReadInt(isDesired, ESGen2SettingPaths.BatteryCount)
                       ?? 0;
            }
        }

        /// <summary>
        /// Returns null for every source, so callers must handle a null DTO.
        /// </summary>
        public override DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source)
        {
            return null;
        }

        /// <summary>
        /// Reduces protocol text to two names. Null, empty text or any casing of "none" gives None;
        /// any other text gives Pylon, whatever protocol it names.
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

            return "Pylon";
        }

        /// <summary>
        /// Maps a manufacturer to a device type and parallel mode. Null gives (None, null),
        /// Manufacturer.None gives (None, Parallel), and every other manufacturer gives (PylonUS,
        /// Parallel). The type name differs from the Pylon that ToManufacturer returns, so the two
        /// methods do not round-trip.
        /// </summary>
        public static (string deviceType, string parallelMode) FromManufacturer(Manufacturer? manufacturer)
        {
            if (manufacturer == null)
            {
                return ("None", null);
            }
            else if (manufacturer == Manufacturer.None)
            {
                return ("None", "Parallel");
            }

            return ("PylonUS", "Parallel");
        }

        /// <summary>
        /// Follows the same three-way choice as the shadow-scan getter. GetMeters reads the Desired
        /// result to decide the role of the non-grid CT.
        /// </summary>
        public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var ACCoupledSettings = source == UniveralSettingSource.Reported ?
                new ACCoupledSettingsDto(ReadBool(isDesired: false, setting: ESGen2SettingPaths.ACCoupledOnOff))
                : source == UniveralSettingSource.Intent ?
                    new ACCoupledSettingsDto(DeviceSettings?.Intent?.EnableACCoupledMode)
                    : new ACCoupledSettingsDto(ReadBool(isDesired: true, setting: ESGen2SettingPaths.ACCoupledOnOff));
            return ACCoupledSettings;
        }

        /// <summary>
        /// Intent returns the stored list as is, which may be null. Reported builds four fixed
        /// entries with installed set to true, taking only the active-high flags from the reported
        /// relay settings. Desired takes both installed and active-high from the desired copy.
        /// </summary>
        public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source)
        {
            return source == UniveralSettingSource.Intent ? DeviceSettings?.Intent?.RelaySettings
                : source == UniveralSettingSource.Reported ? new List<RelaySettingsDto>()
                {
                    new RelaySettingsDto(
                        "Relay 1",
                        true,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Relay1ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 2",
                        true,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Relay2ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 3",
                        true,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Relay3ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 4",
                        true,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Relay4ActiveHigh)
                } : new List<RelaySettingsDto>
                {
                    new RelaySettingsDto(
                        "Relay 1",
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay1Installed,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay1ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 2",
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay2Installed,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay2ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 3",
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay3Installed,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay3ActiveHigh),
                    new RelaySettingsDto(
                        "Relay 4",
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay4Installed,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay4ActiveHigh)
                };
        }

        /// <summary>
        /// The relay name and installed flag are always taken from the desired copy, whichever
        /// source is asked, but only the Desired branch uses them.
        /// </summary>
        public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // These are the values used when no relay is in Auto: the name stays null and
            // installed stays false.
            string relayNumber = null;
            bool? relayInstalled = false;
            
            // Checks relays 1 to 4 in order and stops at the first whose control mode is Auto. If
            // relays 2 and 4 are both Auto, Relay 2 is chosen.
            if (DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay1ControlMode == SmartRelayMode.Auto)
            {
                relayNumber = "Relay 1";
                relayInstalled = DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay1Installed;
            }
            else if (DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay2ControlMode == SmartRelayMode.Auto)
            {
                relayNumber = "Relay 2";
                relayInstalled = DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay2Installed;
            }
            else if (DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay3ControlMode == SmartRelayMode.Auto)
            {
                relayNumber = "Relay 3";
                relayInstalled = DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay3Installed;
            }
            else if (DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay4ControlMode == SmartRelayMode.Auto)
            {
                relayNumber = "Relay 4";
                relayInstalled = DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Relay4Installed;
            }

            // Intent returns the stored DTO unchanged. Reported and Desired both force the mode to
            // Auto. Reported casts the trigger values to int when present and takes the nominated
            // relay from the reported SmartRelaySettings outside SettingsV2. Desired adds the
            // name, installed flag, load type and the product-default trigger power range.
            var relaySettings = source == UniveralSettingSource.Intent ? DeviceSettings?.Intent?.SmartRelaySettings
                    : source == UniveralSettingSource.Reported
                        ? new SmartRelaySettingsDto(
                            mode: SmartRelayMode.Auto,
                            enabled: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Enabled,
                            source: GetSmartRelaySource(DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Source),
                            onTrigger: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger == null
                                ? (int?)null
                                : (int)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                            onDelay: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnDelay,
                            offTrigger: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger == null
                                ? (int?)null
                                : (int)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                            offDelay: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffDelay,
                            minRunTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                            minOffTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                            dailyRunTimeTarget: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                            dailyRunTimeCompletionTime: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                            dailyRunTimeUseExcessPower: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                            relayActiveHigh: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                            timeZoneAlias: DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
                            nominatedRelay: DeviceSettings?.Reported?.SmartRelaySettings?.NominatedRelay)
                        : new SmartRelaySettingsDto(
                            name: relayNumber,
                            installed: relayInstalled,
                            loadType: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.LoadType,
                            mode: SmartRelayMode.Auto, 
                            enabled: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Enabled,
                            source: GetSmartRelaySource(DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Source),
                            onTrigger: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnTrigger,
                            onDelay: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnDelay,
                            offTrigger: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                            offDelay: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffDelay,
                            minRunTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                            minOffTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                            dailyRunTimeTarget: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                            dailyRunTimeCompletionTime: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                            dailyRunTimeUseExcessPower: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                            relayActiveHigh: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                            timeZoneAlias: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
                            minTriggerPowerW: ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(),
                            maxTriggerPowerW: ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt(),
                            nominatedRelay: DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.NominatedRelay);

            return relaySettings;
        }

        /// <summary>
        /// Converts a stored number to the enum by parsing its invariant-culture text.
        /// Enum.TryParse also accepts numeric text that matches no named member, so a non-null
        /// result is not guaranteed to be a defined value. Null input returns null.
        /// </summary>
        internal static SmartRelaySource? GetSmartRelaySource(int? input)
        {
            if (input.HasValue && Enum.TryParse(input.Value.ToString(CultureInfo.InvariantCulture), out SmartRelaySource result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Intent returns the stored DTO. Reported and Desired wrap the SettingsV2 time-zone alias
        /// settings from the matching copy.
        /// </summary>
        public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return source == UniveralSettingSource.Intent ? DeviceSettings?.Intent?.TimeZoneAliasSettings
                : source == UniveralSettingSource.Reported ? new TimeZoneAliasSettingsDto(DeviceSettings?.Reported?.SettingsV2?.TimeZoneAliasSettings)
                : new TimeZoneAliasSettingsDto(DeviceSettings?.Desired?.SettingsV2?.TimeZoneAliasSettings);
        }

        /// <summary>
        /// Intent carries only the two CT flags and no meter layout. The other sources decode one
        /// integer read at CtFlipSettingPath into per-CT flags, then build the meter layout from
        /// those flags.
        /// </summary>
        public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return new CtFlipStatusDto(
                    isCt1Flipped: DeviceSettings?.Intent?.IsCt1Flipped,
                    isCt2Flipped: DeviceSettings?.Intent?.IsCt2Flipped,
                    extended: null);
            }

            var flips = source == UniveralSettingSource.Reported
                ? CtFlipStatusEncoder.DecodeThreeCtNeutral(ReadIntByPath(isDesired: false, path: ESGen2SettingPaths.CtFlipSettingPath))
                : CtFlipStatusEncoder.DecodeThreeCtNeutral(ReadIntByPath(isDesired: true, path: ESGen2SettingPaths.CtFlipSettingPath));

            // This must run after decoding, because GetMeters needs the flags. It throws when the
            // stored grid reference CT is neither 1 nor 2.
            var meters = GetMeters(source, flips);

            return new CtFlipStatusDto(
                isCt1Flipped: flips.IsCt1Flipped,
                isCt2Flipped: flips.IsCt2Flipped,
                extended: meters);
        }

        /// <summary>
        /// Describes both CTs under a single Main meter. The grid CT comes from the grid reference
        /// setting and defaults to CT 1 when that setting is unset. The other CT is ThirdParty when
        /// desired AC coupling is on and None otherwise.
        /// </summary>
        private MetersDto GetMeters(UniveralSettingSource source, CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded flips)
        {
            // Always uses the desired AC-coupled flag, even for a Reported request; a null flag
            // counts as off.
            var isAcCouplingEnabled = this.GetACCoupledSettings(UniveralSettingSource.Desired).IsACCoupledEnabled == true;

            // GetGridReferenceCt throws for Intent, but GetCtFlipSettings returns before reaching
            // this call when the source is Intent.
            var gridCtNumber = GetGridReferenceCt(source) ?? 1;

            var meters = new List<CtDto>();

            // For example, grid CT 2 with AC coupling on adds CT 2 as Grid, then CT 1 as
            // ThirdParty.
            if (gridCtNumber == 1)
            {
                meters.Add(new CtDto(1, CtRole.Grid, flips.IsCt1Flipped));
                var role = isAcCouplingEnabled ? CtRole.ThirdParty : CtRole.None;
                meters.Add(new CtDto(2, role, flips.IsCt2Flipped));
            }
            else if (gridCtNumber == 2)
            {
                meters.Add(new CtDto(2, CtRole.Grid, flips.IsCt2Flipped));
                var role = isAcCouplingEnabled ? CtRole.ThirdParty : CtRole.None;
                meters.Add(new CtDto(1, role, flips.IsCt1Flipped));
            }
            else
            {
                throw new System.Exception("Unrecognised Grid Reference Ct number");
            }

            // Sorting by CT number puts CT 1 first whichever CT is the grid one, so the grid CT
            // must be found by role, not position.
            var formatMeters = new MetersDto(new MeterDto[]
            {new MeterDto(MeterRole.Main, meters.OrderBy(ct => ct.CtNumber).ToArray())});
            return formatMeters;
        }

        /// <summary>
        /// Compares each expected setting with the desired InverterSettings by string form. It
        /// returns one message per mismatch, missing name or failure, and a matching setting adds
        /// nothing, so an empty result means every expected setting matched.
        /// </summary>
        public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings)
        {
            var results = new List<string>();
            foreach (var expectedSetting in expectedSettings)
            {
                // Any exception for one setting, including a TimeSpan parse failure or a null in
                // the Desired.SettingsV2 chain, becomes a message, and the loop moves on to the
                // next setting.
                try
                {
                    if (this.DeviceSettings.Desired.SettingsV2.InverterSettings
                            .TryGetValue(expectedSetting.Name, out var actual))
                    {
                        // TimeSpan values are compared as whole-second text. An expected 00:01:30
                        // is parsed with the invariant culture into 90 seconds and formatted as
                        // "90", then compared with actual.ToString().
                        if (expectedSetting.ValueType == InverterSettingValueType.TimeSpan)
                        {
                            var actualString = actual.ToString();
                            var expectedString = TimeSpan.Parse(expectedSetting.Value, CultureInfo.InvariantCulture)
                                .TotalSeconds.ToString(CultureInfo.InvariantCulture);
                            if (actualString != expectedString)
                            {
                                results.Add(
                                    $"Setting '{expectedSetting.Name}' ({expectedSetting.ValueType}) exists but with a different value (Expected:{expectedString} (TimeSpan = {expectedSetting.Value}), Actual: {actualString})");
                            }
                        }
                        else if (actual.ToString() != expectedSetting.Value)
                        {
                            // Other value types compare the raw text exactly, so the same number
                            // written two ways, such as 1 and 1.0, counts as a difference.
                            results.Add($"Setting '{expectedSetting.Name}' ({expectedSetting.ValueType}) exists but with a different value (Expected:{expectedSetting.Value}, Actual:{actual})");
                        }
                    }
                    else
                    {
                        results.Add($"Setting'{expectedSetting.Name}' does not existing in Desired.Settings.V2.");
                    }
                }
                catch (Exception ex)
                {
                    results.Add($"Setting'{expectedSetting.Name}' ({expectedSetting.ValueType}) has invalid value and could be be cast to string.  {ex.Message}");
                }
            }

            return results;
        }

        /// <summary>
        /// Reads the desired version number that the reported state says it corresponds to; null
        /// when any part of the reported chain is missing.
        /// </summary>
        public override long? GetVersionOfCorrespondingDesiredFromReported()
        {
            return DeviceSettings?.Reported?.SettingsV2?.CorrespondingDesired;
        }

        /// <summary>
        /// Intent uses DredSubscribed from the intent. Reported reads the reported copy, and every
        /// other source reads the desired copy.
        /// </summary>
        public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return source == UniveralSettingSource.Intent ? DeviceSettings?.Intent?.DredSubscribed
                : source == UniveralSettingSource.Reported ? this.ReadDredSettings(desired: false)
                : this.ReadDredSettings(desired: true);
        }

        /// <summary>
        /// Reads the DredSubscribed path as a boolean from the copy chosen by the flag.
        /// </summary>
        private bool? ReadDredSettings(bool desired)
        {
            return ReadBoolByPath(isDesired: desired, path: ESGen2SettingPaths.DredSubscribed);
        }

        /// <summary>
        /// Intent supplies only the check flag and a fixed connect status of 0. Reported reads the
        /// running status and the connect status. Desired reads the check flag by path and the
        /// connect status from the desired copy.
        /// </summary>
        public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return new MeterTestSettingsDto(DeviceSettings?.Intent?.MeterConnectCheckFlag, 0);
                case UniveralSettingSource.Reported:
                    return new MeterTestSettingsDto(
                            ReadBool(isDesired: false, setting: ESGen2SettingPaths.MeterTestRuningStatus),
                            ReadInt(isDesired: false, setting: ESGen2SettingPaths.MeterConnectStatus));
                default:
                    return new MeterTestSettingsDto(ReadBoolByPath(isDesired: true, path: ESGen2SettingPaths.MeterConnectCheckFlagPath),
                                                    ReadInt(isDesired: true, setting: ESGen2SettingPaths.MeterConnectStatus));
            }
        }

        /// <summary>
        /// Intent throws NotSupportedException. Reported reads the reported copy, and every other
        /// source reads the desired copy.
        /// </summary>
        public int? GetGridReferenceCt(UniveralSettingSource source)
        {
            return source == UniveralSettingSource.Intent
                ? throw new NotSupportedException("Grid reference ct not available from intent at this time.")
                : SettingsReader.ReadIntByPath(DeviceSettings, isDesired: source != UniveralSettingSource.Reported, ESGen2SettingPaths.GridReferenceCTSettingPath);
        }

        public override bool IsBatteryMismatchProtectionEnabled()
        {
            //Mismatch protection is always enabled for GEN2
            return true;
        }

        /// <summary>
        /// Reads the reported inverter setting PowerRampGenerate_WgraPos as text and treats it as
        /// whole seconds, so "60" gives one minute. Missing or non-integer text gives null.
        /// </summary>
        public override TimeSpan? GetPowerRampRateLimit()
        {
            var value = ToInt(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerRampGenerate_WgraPos"));
            if (!value.HasValue)
            {
                return null;
            }

            return TimeSpan.FromSeconds(value.Value);
        }
        
        /// <summary>
        /// Combines the live desired inverter mode with every desired schedule that carries
        /// inverter control settings.
        /// </summary>
        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
        {
            // A missing mode falls back to Auto below and missing power becomes 0, so the live
            // pair is always filled.
            var liveValue = SettingsReader.ReadInt(DeviceSettings, isDesired: true, new V2Setting(V2Section.InverterControl, ESGen2SettingPaths.InverterModeSettingName));
            var livePower = SettingsReader.ReadInt(DeviceSettings, isDesired: true, new V2Setting(V2Section.InverterControl, ESGen2SettingPaths.InverterModePowerSettingName)) ?? 0;
            
            // Keeps only schedules whose inverter control settings are non-empty. A missing
            // schedule dictionary yields an empty result dictionary rather than null.
            var schedules = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?
                .Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() ?? false);

            return new GetInverterModeSettingsDto(
                new InverterModePair(
                    liveValue == null ? InverterModeValue.Auto : FromTwinWorkMode(liveValue.Value),
                    livePower),
                schedules == null ? new Dictionary<string, ScheduleInfoDto>() : EncodeSchedules(schedules));
        }
        
        /// <summary>
        /// Maps each listed mode to its schedule action text. A value outside the list makes the
        /// switch expression throw.
        /// </summary>
        public static string EncodeToScheduleAction(InverterModeValue inverterModeValue)
        {
            return inverterModeValue switch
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
                InverterModeValue.Stop => "Stop"
            };
        }

        /// <summary>
        /// The mode is stored as its byte value. Both conversions pass through byte, so a mode
        /// whose value lies in 0 to 255 round-trips.
        /// </summary>
        public static int ToTwinWorkMode(InverterModeValue mode)
            => (byte)mode;

        /// <summary>
        /// In an unchecked context only the low 8 bits of the stored int survive the byte cast, so
        /// 258 maps to the same mode as 2. Nothing checks that the result is a named mode.
        /// </summary>
        public static InverterModeValue FromTwinWorkMode(int inTwin)
            => (InverterModeValue)(byte)inTwin;
        
        /// <summary>
        /// Returns one-off schedules (start and end set) and weekly schedules (days, start time and
        /// duration set) as separate lists. A schedule with all of these fields appears in both
        /// lists, and one matching neither is dropped.
        /// </summary>
        public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
        {
            // livescheds is a lazy query, evaluated separately by each of the two conversions
            // below.
            var livescheds = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?
                // Make sure there is something in the InverterControlSettings, otherwise this isn't relevant
                .Where(x => x.Value?.DesiredScheduledSettings?.InverterControlSettings?.Any() ?? false)
                ?? new Dictionary<string, ScheduleV2Dto>();

            // Conversions that fail come back as null and are filtered out here and in the weekly
            // list.
            var simplescheds = livescheds
                .Select(ConvertToPowerModeSchedule)
                .Where(s => s != null)
                .Select(s => s)
                .ToList();

            var complexscheds = livescheds
                .Select(ConvertToDailyPowerModeSchedule)
                .Where(s => s != null)
                .Select(s => s)
                .ToList();

            return (simplescheds, complexscheds);
        }

        /// <summary>
        /// Software versions whose minor number is 0 get a fixed info triple. Others read the
        /// serial, software version and type code from the reported meters/grid keys.
        /// </summary>
        public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo()
        {
            if (DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.Minor == 0)
            {
                return new MeterCommunicationInfoDto("Unavailable", "6", "PA120");
            }

            return new MeterCommunicationInfoDto(
                SettingsReader.ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSerialNumber"),
                SettingsReader.ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterSoftwareVersion"),
                SettingsReader.ReadStringByPath(DeviceSettings, false, "settings/v2/meters/grid/MeterTypeCode"));
        }

        /// <summary>
        /// Always reads the reported copy; there is no Intent or Desired variant.
        /// </summary>
        public override string GetSerialNumberActual()
        {
            return ReadString(false, ESGen2SettingPaths.SerialNumberActual);
        }

        /// <summary>
        /// Intent has no firmware values and returns null. Desired and Reported differ only in
        /// which key is tried first for Software.
        /// </summary>
        public override string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return null;
            }

            var isDesired = source == UniveralSettingSource.Desired;
            switch (firmwareType)
            {
                case FirmwareType.Software:
                    if (isDesired)
                    {
                        // Desired prefers the ems key and falls back to emsFirmware; Reported,
                        // below, tries the same two keys in the opposite order.
                        return SettingsReader.ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion")
                               ?? SettingsReader.ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version");
                    }

                    return SettingsReader.ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version")
                           ?? SettingsReader.ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion");
                case FirmwareType.Meter:
                    // Meter firmware always comes from the reported meter info, whatever the
                    // source, including the fixed triple for minor version 0.
                    return GetReportedGridMeterCommunicationInfo().Firmware;
                case FirmwareType.Inverter:
                    var armMajor = SettingsReader.ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMajor");
                    var armMinor = SettingsReader.ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionARMMinor");
                    var dspMajor = SettingsReader.ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMajor");
                    var dspMinor = SettingsReader.ReadIntByPath(DeviceSettings, isDesired, "settings/v2/inverter/FWVersionDSPMinor");
                    // Returns null only when all four version parts are missing.
                    if (!armMajor.HasValue && !armMinor.HasValue && !dspMajor.HasValue && !dspMinor.HasValue)
                    {
                        return null;
                    }

                    // The order is DSP major, DSP minor, ARM major, ARM minor, each padded to two
                    // digits, so 1, 2, 3, 4 gives "01020304". A missing part formats as empty
                    // text, so with DSP major missing the same values give "020304".
                    return $"{dspMajor:00}{dspMinor:00}{armMajor:00}{armMinor:00}";
                // Battery firmware is not read by this reader, and other types also return null.
                case FirmwareType.Battery:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses int.TryParse, so null or non-integer text gives null instead of throwing.
        /// </summary>
        private static int? ToInt(string s)
        {
            if (s != null && int.TryParse(s, out var value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// HardLimit uses MinimumSiteExportWatts and MaximumSiteExportWatts. Every other type, null
        /// included, uses the MinSiteExportPowerHardW and MaxSiteExportPowerHardW bounds converted
        /// with AsInt.
        /// </summary>
        private (int min, int max) GetExportLimitRange(GoodWeSiteExportLimitType? limitType)
        {
            if (limitType == GoodWeSiteExportLimitType.HardLimit)
            {
                return (ProductModelDefaults.MinimumSiteExportWatts, ProductModelDefaults.MaximumSiteExportWatts);
            }

            return (ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt());
        }

        /// <summary>
        /// Matches stored text exactly and case-sensitively. Off gives NoLimit and Both gives
        /// GoodWeSpecial, while any other non-null text, not only SoftLimit, becomes SoftLimit.
        /// FlexibleSoftLimit is never produced from stored text.
        /// </summary>
        internal static GoodWeSiteExportLimitType? ParseExportLimitType(string value)
        {
            switch (value)
            {
                case null:
                    return null;
                case "Off":
                    return GoodWeSiteExportLimitType.NoLimit;
                case "SoftLimit":
                    return GoodWeSiteExportLimitType.SoftLimit;
                case "HardLimit":
                    return GoodWeSiteExportLimitType.HardLimit;
                case "Both":
                    return GoodWeSiteExportLimitType.GoodWeSpecial;
                default:
                    return GoodWeSiteExportLimitType.SoftLimit;
            }
        }

        /// <summary>
        /// HardLimit uses the hard VA bounds; every other type, null included, uses the soft VA
        /// bounds.
        /// </summary>
        private (int min, int max) GetGenerationLimitRange(GoodWeSiteGenerationLimitType? limitType)
        {
            if (limitType == GoodWeSiteGenerationLimitType.HardLimit)
            {
                return (ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt());
            }

            return (ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(), ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt());
        }

        /// <summary>
        /// Follows the same rules as the export parser but has no Both case, so unknown non-null
        /// text becomes SoftLimit.
        /// </summary>
        internal static GoodWeSiteGenerationLimitType? ParseGenerationLimitType(string value)
        {
            switch (value)
            {
                case null:
                    return null;
                case "Off":
                    return GoodWeSiteGenerationLimitType.NoLimit;
                case "SoftLimit":
                    return GoodWeSiteGenerationLimitType.SoftLimit;
                case "HardLimit":
                    return GoodWeSiteGenerationLimitType.HardLimit;
                default:
                    return GoodWeSiteGenerationLimitType.SoftLimit;
            }
        }

        /// <summary>
        /// Null gives null. Any other text goes to Guid.Parse, which throws when the text is not a
        /// valid GUID.
        /// </summary>
        internal static Guid? ParseGridProfileId(string gridProfileId)
        {
            return gridProfileId != null ? Guid.Parse(gridProfileId) : (Guid?)null;
        }

        /// <summary>
        /// Builds one ScheduleInfoDto per schedule key. An entry that throws while being read, such
        /// as one with no DesiredScheduledSettings, is left out and the remaining entries continue.
        /// Because the indexer is used, a repeated key keeps the last entry.
        /// </summary>
        internal static Dictionary<string, ScheduleInfoDto> EncodeSchedules(IEnumerable<KeyValuePair<string, ScheduleV2Dto>> schedules)
        {
            var encoded = new Dictionary<string, ScheduleInfoDto>();
            foreach (var kvp in schedules)
            {
                try
                {
                    var sched = kvp.Value;
                    var inverterControlSettings = sched.DesiredScheduledSettings.InverterControlSettings;
                    var liveValue = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModeSettingName);
                    var livePower = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModePowerSettingName) ?? 0;


                    // The days value is cast straight to the ScheduleDays type. As with the live
                    // reading, a missing mode becomes Auto and missing power becomes 0.
                    var info = new ScheduleInfoDto(
                        sched.Priority, 
                        sched.StartAtUtc, 
                        sched.EndAtUtc, 
                        sched.StartTimeOfDay, 
                        sched.Duration,
                        sched.DaysOfWeekActive == null ? (ScheduleDays?)null : (ScheduleDays)sched.DaysOfWeekActive.Value,
                        EncodeToScheduleAction(liveValue == null ? InverterModeValue.Auto : FromTwinWorkMode(liveValue.Value)),
                        livePower);

                    encoded[kvp.Key] = info;
                }
                catch (Exception)
                {
                }
            }

            return encoded;
        }

        /// <summary>
        /// Builds a one-off schedule and requires both the UTC start and the UTC end. The duration
        /// is end minus start, so 10:00 to 12:30 gives 2 h 30 min. A missing value or any exception
        /// returns null, which the caller filters out.
        /// </summary>
        internal static PowerModeSchedule ConvertToPowerModeSchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var sched = pair.Value;
                if (sched.StartAtUtc == null || sched.EndAtUtc == null)
                {
                    return null;
                }

                var inverterControlSettings = sched.DesiredScheduledSettings.InverterControlSettings;
                var liveValue = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModeSettingName);
                var livePower = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModePowerSettingName) ?? 0;

                return new PowerModeSchedule(
                    pair.Key.ToString(),
                    sched.StartAtUtc.Value,
                    sched.EndAtUtc.Value - sched.StartAtUtc.Value,
                    new InverterModePair(
                        liveValue == null ? InverterModeValue.Auto : FromTwinWorkMode(liveValue.Value),
                        livePower)
                    );
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Builds a weekly schedule and requires the days, the start time of day and the duration.
        /// The time-zone alias is passed through even when null. Any exception returns null, which
        /// the caller filters out.
        /// </summary>
        internal static DailyPowerModeSchedule ConvertToDailyPowerModeSchedule(KeyValuePair<string, ScheduleV2Dto> pair)
        {
            try
            {
                var sched = pair.Value;
                if (sched.DaysOfWeekActive == null || sched.StartTimeOfDay == null || sched.Duration == null)
                {
                    return null;
                }

                var inverterControlSettings = sched.DesiredScheduledSettings.InverterControlSettings;
                var liveValue = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModeSettingName);
                var livePower = SettingsReader.ReadInt(inverterControlSettings, ESGen2SettingPaths.InverterModePowerSettingName) ?? 0;

                return new DailyPowerModeSchedule(
                    pair.Key.ToString(),
                    sched.StartTimeOfDay.Value,
                    sched.Duration.Value,
                    (ScheduleDays)sched.DaysOfWeekActive.Value,
                    sched.TzAlias,
                    new InverterModePair(
                        liveValue == null ? InverterModeValue.Auto : FromTwinWorkMode(liveValue.Value),
                        livePower));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
