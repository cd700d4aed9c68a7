/*
 * Reads one inverter family's settings from a DeviceInfoAndSettings snapshot and turns each
 * universal setting into a DTO from one of three sources. Intent uses typed fields stored
 * directly, while Desired and Reported use the raw SettingsV2 data, mostly the string-keyed
 * InverterSettings dictionary. Most getters switch on the source, and the default branch serves
 * Desired. The static Read helper normalizes a dictionary entry to int?, and the limit getters
 * decode its results with IsSet bitmasks. GetSiteLimits and GetCtFlipSettings build on other
 * getters in this class, and getters for features this type lacks throw, return null or return
 * fixed values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Quanotia.Contracts.Api.Settings.Builders;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// Holds no state beyond the snapshot handed to the base constructor, so every getter re-reads
    /// that snapshot on each call and sees any change made to it.
    /// </summary>
    public class SGSettingsReader : SettingsReader
    {
        public SGSettingsReader(DeviceInfoAndSettings deviceSettings) : base(deviceSettings)
        {
        }

        /// <summary>
        /// False whenever any link from DeviceSettings down to SoftwareVersion is null, so a device
        /// with no known software version is offered only the base setting list.
        /// </summary>
        private bool SupportsSmartLoadControl => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsSmartLoadControl ?? false;

        /// <summary>
        /// Same null handling as above; this flag gates both SmartRelaySettings and
        /// TimeZoneAliasSettings in the supported list.
        /// </summary>
        private bool SupportsRelays => DeviceSettings?.IdentityCard?.SoftwareVersion?.SupportsEmsRelaySettings ?? false;

        /// <summary>
        /// Tests whether every bit of lookingFor is set in v and keeps null as unknown instead of
        /// false. With v = 3, both 1 and 2 give true; with v = 2, 1 gives false and 2 gives true;
        /// with v = null, either gives null.
        /// </summary>
        public static bool? IsSet(int? v, int lookingFor)
        {
            return v is null ? (bool?)null : (v & lookingFor) == lookingFor;
        }

        /// <summary>
        /// Builds the list in a fixed order: six entries every version gets, then relay and
        /// smart-load entries only when the software version reports support, then DredSettings
        /// last. Only a version of exactly 0 stops early. Null and every other number go through
        /// the capability checks.
        /// </summary>
        public override IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null)
        {
            // All versions of this inverter type
            var result = new List<UniversalSettingId>
            {
                UniversalSettingId.ShadowScan,
                UniversalSettingId.CtFlip,

                // Return both the existing setting id and the two new AS/NZS specific SettingIds.
                UniversalSettingId.AS4777_2_GenerationAndExportLimits,
                UniversalSettingId.AS4777_2_GenerationLimits,
                UniversalSettingId.AS4777_2_ExportLimits,
                UniversalSettingId.DataTest
            };

            // This early return also leaves out DredSettings, which every other path appends at
            // the end.
            if (version == 0)
            {
                return result;
            }

            // Relay support adds both entries together, so time zone aliases are offered only
            // alongside relays.
            if (SupportsRelays)
            {
                result.AddRange(new[] { UniversalSettingId.SmartRelaySettings, UniversalSettingId.TimeZoneAliasSettings });
            }

            if (SupportsSmartLoadControl)
            {
                result.AddRange(new[] { UniversalSettingId.SmartLoadControl });
            }

            result.Add(UniversalSettingId.DredSettings);
            return result;
        }

        /// <summary>
        /// Desired and Reported read the MPPTShadowScanningEnable text and parse it with ParseBool,
        /// so only "true"/"false" text gives a value and a numeric "1" gives null. Intent passes
        /// the stored flag unchanged.
        /// </summary>
        public override ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Reported:
                    return new ShadowScanSettingsDto(ParseBool(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("MPPTShadowScanningEnable")));
                case UniveralSettingSource.Intent:
                    return new ShadowScanSettingsDto(DeviceSettings?.Intent?.EnableShadowScan);
                // The default branch covers Desired and any other source value.
                default:
                    return new ShadowScanSettingsDto(ParseBool(DeviceSettings?.Desired?.SettingsV2?.InverterSettings?.TryGetStringValue("MPPTShadowScanningEnable")));
            }
        }

        #region Util

        /// <summary>
        /// No format provider is passed, so the decimal separator follows the current culture. Null
        /// or unparsable text gives null instead of throwing, which lets the power factor getter
        /// pass a bad value through as unknown.
        /// </summary>
        internal static decimal? ToDecimal(string s)
        {
            if (s != null && decimal.TryParse(s, out var result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Parses whole numbers only: "30" gives 30, while "12.5" or null gives null.
        /// GetPowerRampRateLimit uses this.
        /// </summary>
        private static int? ToInt(string s)
        {
            if (s != null && int.TryParse(s, out var result))
            {
                return result;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Intent already stores a decimal between -1 and 1 per its field name. Desired and
        /// Reported read the PowerFactorSetting text through ToDecimal, so an unreadable value
        /// becomes null rather than an error.
        /// </summary>
        public override PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return new PowerFactorSettingsDto(DeviceSettings?.Intent?.PowerFactorMinus1To1);
                case UniveralSettingSource.Reported:
                    return new PowerFactorSettingsDto(ToDecimal(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerFactorSetting")));
                default:
                    return new PowerFactorSettingsDto(ToDecimal(DeviceSettings?.Desired?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerFactorSetting")));
            }
        }

        /// <summary>
        /// Derives site limits from the Desired combined generation-and-export reading only. Each
        /// limit keeps its value only when its enable flag is exactly true. A false or null flag
        /// gives null whatever number is stored.
        /// </summary>
        public override SiteLimits GetSiteLimits()
        {
            var limits = GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource.Desired);

            // With soft enable true at 5000 W and hard enable false, exportLimit is 5000 and
            // exportLimitHard is null.
            var exportLimit = limits.ExportSoftLimitEnable == true ? limits.ExportSoftLimitW.Value : (int?)null;
            var exportLimitHard = limits.ExportHardLimitEnable == true ? limits.ExportHardLimitW.Value : (int?)null;

            // Picks one export figure. The soft limit is used when present, and the hard limit
            // only when the soft one is absent. With soft null and hard 7000 the result is 7000.
            // With soft 5000 and hard 7000 the result is 5000.
            Watt? exportLimitWatts;
            if (!(exportLimitHard is int))
            {
                exportLimitWatts = exportLimit is int ? (Watt?)exportLimit : null;
            }
            else if (!(exportLimit is int))
            {
                exportLimitWatts = exportLimitHard is int ? (Watt?)exportLimitHard : null;
            }
            else
            {
                exportLimitWatts = exportLimit is int ? (Watt?)exportLimit : null;
            }

            // The soft and hard export values are also passed on separately, so callers see both
            // and not just the one chosen above.
            var realExportLimitWatts = exportLimit is int ? (Watt?)exportLimit : null;
            var realExportLimitWattsHard = exportLimitHard is int ? (Watt?)exportLimitHard : null;

            // The first VA argument is always null; only the soft and hard generation limits carry
            // values.
            VoltAmps? voltAmpereRmsLimitNone = null;

            var generationLimit = limits.GenerationSoftLimitEnable == true ? limits.GenerationSoftLimitVA.Value : (int?)null;
            var voltAmpereRmsLimit = generationLimit is int ? (VoltAmps?)generationLimit : null;

            var generationLimitHard = limits.GenerationHardLimitEnable == true ? limits.GenerationHardLimitVA.Value : (int?)null;
            var voltAmpereHardRmsLimit = generationLimitHard is int ? (VoltAmps?)generationLimitHard : null;

            return new SiteLimits(exportLimitWatts,
                realExportLimitWatts,
                realExportLimitWattsHard,
                voltAmpereRmsLimitNone,
                voltAmpereRmsLimit,
                voltAmpereHardRmsLimit);
        }

        /// <summary>
        /// Throws for every source. Export limits for this type are read through the AS4777 getters
        /// below.
        /// </summary>
        public override SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source)
        {
            throw new NotSupportedException("Smart Inverter does not support site export limit of this type");
        }

        /// <summary>
        /// Desired and Reported differ only in the isDesired flag given to Read. One enable
        /// register holds both flags: the value-1 bit is the soft limit and the value-2 bit the
        /// hard limit, so a register of 3 enables both and 2 enables only hard. Each limit value is
        /// wrapped with its bounds from ProductModelDefaults. The soft maximum uses
        /// MaximumSiteExportWatts directly instead of an AsInt() conversion.
        /// </summary>
        public override GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            // A new paths object supplies the dictionary key names on each call; nothing is cached
            // between calls.
            var paths = new SGSettingPaths();

            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return GetExportLimitsSettingsIntent();
                case UniveralSettingSource.Reported:
                {
                    // A missing enable key makes Read return null, and IsSet keeps that null, so
                    // an absent register reads as unknown rather than disabled. A non-numeric
                    // stored value makes Read throw, and the exception leaves this getter.
                    return new GetAS4777_2_2020_ExportLimitsSettingsDto(
                        exportHardLimitEnable: IsSet(Read(false, paths.ExportLimitControlEnName), 2),
                        exportHardLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt(),
                            Read(false, paths.ExportLimitControlHardLimName)),
                        exportSoftLimitEnable: IsSet(Read(false, paths.ExportLimitControlEnName), 1),
                        exportSoftLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(),
                            ProductModelDefaults.MaximumSiteExportWatts,
                            Read(false, paths.ExportLimitControlSoftLimName))
                    );
                }
                default:
                {
                    return new GetAS4777_2_2020_ExportLimitsSettingsDto(
                        exportHardLimitEnable: IsSet(Read(true, paths.ExportLimitControlEnName), 2),
                        exportHardLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt(),
                            Read(true, paths.ExportLimitControlHardLimName)),
                        exportSoftLimitEnable: IsSet(Read(true, paths.ExportLimitControlEnName), 1),
                        exportSoftLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(),
                            ProductModelDefaults.MaximumSiteExportWatts,
                            Read(true, paths.ExportLimitControlSoftLimName))
                    );
                }
            }
        }

        /// <summary>
        /// Same layout as the export getter but for generation limits in VA. It reads only the
        /// GenLimitControl keys and uses the same bits, 1 for soft and 2 for hard.
        /// </summary>
        public override GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var paths = new SGSettingPaths();

            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return GetGenerationLimitsSettingsIntent();
                case UniveralSettingSource.Reported:
                {
                    return new GetAS4777_2_2020_GenerationLimitsSettingsDto(
                        generationHardLimitEnable: IsSet(Read(false, paths.GenLimitControlEnName), 2),
                        generationHardLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt(),
                            Read(false, paths.GenLimitControlHardLimName)),
                        generationSoftLimitEnable: IsSet(Read(false, paths.GenLimitControlEnName), 1),
                        generationSoftLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt(), 
                            Read(false, paths.GenLimitControlSoftLimName))
                    );
                }
                default:
                {
                    return new GetAS4777_2_2020_GenerationLimitsSettingsDto(
                        generationHardLimitEnable: IsSet(Read(true, paths.GenLimitControlEnName), 2),
                        generationHardLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt(),
                            Read(true, paths.GenLimitControlHardLimName)),
                        generationSoftLimitEnable: IsSet(Read(true, paths.GenLimitControlEnName), 1),
                        generationSoftLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt(),
                            Read(true, paths.GenLimitControlSoftLimName))
                    );
                }
            }
        }

        /// <summary>
        /// Combines the generation and export readings in one DTO, using the same keys, bits and
        /// bounds as the two separate getters. Each non-Intent branch makes eight Read calls, two
        /// on each enable register. GetSiteLimits relies on the Desired form of this method.
        /// </summary>
        public override GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(
            UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            var paths = new SGSettingPaths();
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return GetGenerationAndExportLimitsSettingsIntent();
                case UniveralSettingSource.Reported:
                {
                    return new GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto(
                        generationHardLimitEnable: IsSet(Read(false, paths.GenLimitControlEnName), 2),
                        generationHardLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt(),
                            Read(false, paths.GenLimitControlHardLimName)),
                        generationSoftLimitEnable: IsSet(Read(false, paths.GenLimitControlEnName), 1),
                        generationSoftLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt(), Read(false, paths.GenLimitControlSoftLimName)),
                        exportHardLimitEnable: IsSet(Read(false, paths.ExportLimitControlEnName), 2),
                        exportHardLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt(),
                            Read(false, paths.ExportLimitControlHardLimName)),
                        exportSoftLimitEnable: IsSet(Read(false, paths.ExportLimitControlEnName), 1),
                        exportSoftLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(),
                            ProductModelDefaults.MaximumSiteExportWatts,
                            Read(false, paths.ExportLimitControlSoftLimName))
                    );
                }
                default:
                {
                    return new GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto(
                        generationHardLimitEnable: IsSet(Read(true, paths.GenLimitControlEnName), 2),
                        generationHardLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt(),
                            Read(true, paths.GenLimitControlHardLimName)),
                        generationSoftLimitEnable: IsSet(Read(true, paths.GenLimitControlEnName), 1),
                        generationSoftLimitVA: new MinMaxValueDto(ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt(),
                            ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt(), Read(true, paths.GenLimitControlSoftLimName)),
                        exportHardLimitEnable: IsSet(Read(true, paths.ExportLimitControlEnName), 2),
                        exportHardLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerHardW.AsInt(), ProductModelDefaults.MaxSiteExportPowerHardW.AsInt(),
                            Read(true, paths.ExportLimitControlHardLimName)),
                        exportSoftLimitEnable: IsSet(Read(true, paths.ExportLimitControlEnName), 1),
                        exportSoftLimitW: new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(),
                            ProductModelDefaults.MaximumSiteExportWatts,
                            Read(true, paths.ExportLimitControlSoftLimName))
                    );
                }
            }
        }

        /// <summary>
        /// Throws NotSupportedException for every source, including Intent.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source)
        {
            throw new NotSupportedException("Smart Inverter does not support site export limit of this type");
        }

        /// <summary>
        /// Throws NotSupportedException for every source, including Intent.
        /// </summary>
        public override GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source)
        {
            throw new NotSupportedException("Smart Inverter does not support site generation limit of this type");
        }

        /// <summary>
        /// Intent already stores a Guid and a correlation id. Desired and Reported parse the EMS
        /// GridProfileId text through ToGuid and pass the correlation id unchanged.
        /// </summary>
        public override GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return new GridProfileSettingsDto(DeviceSettings?.Intent?.GridSafetyProfileId, DeviceSettings?.Intent?.GridSafetyProfileCorrelationId);
                case UniveralSettingSource.Reported:
                    // Reported is read with the same null checks as the Desired
                    // branch.
                    return new GridProfileSettingsDto(ToGuid(DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.GridProfileId),
                        DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.GridProfileCorrelationId);
                default:
                    return new GridProfileSettingsDto(ToGuid(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileId),
                        DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.GridProfileCorrelationId);
            }
        }

        /// <summary>
        /// Null stays null, but any non-null string goes to Guid.Parse, which throws
        /// FormatException for text that is not a GUID. Such text therefore surfaces as an
        /// exception from GetGridProfileSettings.
        /// </summary>
        internal static Guid? ToGuid(string gridProfileId)
        {
            return gridProfileId != null ? Guid.Parse(gridProfileId) : (Guid?)null;
        }

        /// <summary>
        /// Returns null for every source, so callers get no DTO at all for batteries.
        /// </summary>
        public override BatterySettingsDto GetBatterySettings(UniveralSettingSource source)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every source, like GetBatterySettings.
        /// </summary>
        public override DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source)
        {
            return null;
        }

        /// <summary>
        /// Always reports AC coupling as off, whatever the source. GetMeterSettingsInternal depends
        /// on this to pass its AC-coupled check.
        /// </summary>
        public override ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return new ACCoupledSettingsDto(false);
        }

        /// <summary>
        /// Intent returns the stored list itself, which may be null. Desired and Reported always
        /// build a one-element list for relay 1. They default the name to "Relay 1" and convert
        /// Relay1Active with ToBool, so "1" gives true, "0" gives false and a missing value gives
        /// null.
        /// </summary>
        public override List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return DeviceSettings?.Intent?.RelaySettings;
                case UniveralSettingSource.Reported:
                    return new List<RelaySettingsDto>()
                    {
                        new RelaySettingsDto(DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                            DeviceSettings?.Reported?.SettingsV2?.EmsSettings?.Relay1Installed,
                            ToBool(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("Relay1Active")))
                    };
                default:
                    return new List<RelaySettingsDto>()
                    {
                        new RelaySettingsDto(DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Name ?? "Relay 1",
                            DeviceSettings?.Desired?.SettingsV2?.EmsSettings?.Relay1Installed,
                            ToBool(DeviceSettings?.Desired?.SettingsV2?.InverterSettings?.TryGetStringValue("Relay1Active")))
                    };
            }
        }

        /// <summary>
        /// Intent returns the stored DTO itself. Reported uses a shorter argument list that starts
        /// at Mode, casts the on and off triggers to int?, and leaves out name, installed, load
        /// type and trigger power bounds. Desired passes name, installed and load type first. It
        /// also appends the minimum and maximum trigger power from ProductModelDefaults.
        /// </summary>
        public override SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return DeviceSettings?.Intent?.SmartRelaySettings;
                case UniveralSettingSource.Reported:
                    return new SmartRelaySettingsDto(DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Mode,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Enabled, ToSmartRelaySource(DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.Source),
                        (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnTrigger, DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OnDelay,
                        (int?)DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffTrigger, DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.OffDelay,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinRunTime, DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                        DeviceSettings?.Reported?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias, null);
                default:
                    return new SmartRelaySettingsDto(DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Name,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Installed,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.LoadType, DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Mode,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Enabled,
                        ToSmartRelaySource(DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.Source),
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnTrigger, DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OnDelay,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffTrigger,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.OffDelay, DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinRunTime,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.MinOffTime,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeTarget,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeCompletionTime,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.DailyRunTimeUseExcessPower,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.RelayActiveHigh,
                        DeviceSettings?.Desired?.SettingsV2?.SmartRelaySettings?.TimeZoneAlias,
                        ProductModelDefaults.MinSmartLoadControlTriggerPowerW.AsInt(), ProductModelDefaults.MaxSmartLoadControlTriggerPowerW.AsInt(), null);
            }
        }

        /// <summary>
        /// Accepts only boolean text, in any letter case and with surrounding whitespace. Numbers
        /// such as "1" and null give null, which is why shadow scan stored as a digit reads as
        /// unknown.
        /// </summary>
        internal static bool? ParseBool(string value)
        {
            return value is null || !bool.TryParse(value, out var result) ? null : (bool?)result;
        }

        /// <summary>
        /// Reads the numeric form: any integer above zero is true, zero or negative is false, and
        /// non-integers or null give null. For example, "2" gives true, "-1" gives false and "on"
        /// gives null.
        /// </summary>
        internal static bool? ToBool(string value)
        {
            return value is null || !int.TryParse(value, out var result) ? null : result > 0;
        }

        /// <summary>
        /// The number goes through its invariant-culture text because Enum.TryParse accepts numeric
        /// strings. An integer with no named SmartRelaySource member still parses to that raw
        /// value, so in practice only null input returns null.
        /// </summary>
        internal static SmartRelaySource? ToSmartRelaySource(int? input)
        {
            return !input.HasValue || !Enum.TryParse(input.Value.ToString(CultureInfo.InvariantCulture), out SmartRelaySource result) ? null : result;
        }

        /// <summary>
        /// Intent returns the stored DTO itself. Desired and Reported wrap the SettingsV2 alias
        /// settings in a new DTO even when those settings are null.
        /// </summary>
        public override TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return DeviceSettings?.Intent?.TimeZoneAliasSettings;
                case UniveralSettingSource.Reported:
                    return new TimeZoneAliasSettingsDto(DeviceSettings?.Reported?.SettingsV2?.TimeZoneAliasSettings);
                default:
                    return new TimeZoneAliasSettingsDto(DeviceSettings?.Desired?.SettingsV2?.TimeZoneAliasSettings);
            }
        }

        /// <summary>
        /// Intent builds the decoded pair from stored flags, while Desired and Reported decode the
        /// CurrentDirection register through CtFlipStatusEncoder. The same decoded flags feed the
        /// DTO's per-CT values and the meter layout, so the grid CT carries the matching flip
        /// state.
        /// </summary>
        public override CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source)
        {
            var flips = source switch
            {
                UniveralSettingSource.Intent => new CtFlipStatusEncoder.CtFlipDecoded
                {
                    IsCt1Flipped = DeviceSettings?.Intent?.IsCt1Flipped ?? null,
                    IsCt2Flipped = DeviceSettings?.Intent?.IsCt2Flipped ?? null
                },
                UniveralSettingSource.Reported => CtFlipStatusEncoder.Decode(Read(false, "CurrentDirection")),
                _ => CtFlipStatusEncoder.Decode(Read(true, "CurrentDirection"))
            };
            // GetMeterSettingsInternal calls GetGridReferenceCt, which throws
            // NotSupportedException for Intent. An Intent request therefore ends in that exception
            // after the flags are built.
            return new CtFlipStatusDto(flips.IsCt1Flipped, flips.IsCt2Flipped, GetMeterSettingsInternal(source, flips));
        }

        /// <summary>
        /// Builds one Main meter holding a single Grid CT, numbered from the GridReferenceCT
        /// setting. CT 1 uses the CT1 flip flag and CT 2 the CT2 flag, an unset value defaults to
        /// CT 1, and any other number throws.
        /// </summary>
        private MetersDto GetMeterSettingsInternal(UniveralSettingSource source, CtFlipStatusEncoder.CtFlipDecoded flips = null)
        {
            // GetACCoupledSettings in this class returns disabled, so the throw below is reached
            // only through an override that reports AC coupling on.
            var acCoupled = GetACCoupledSettings();
            if (acCoupled.IsACCoupledEnabled == true)
            {
                throw new Exception("Smart Inverter does not support AC Coupled");
            }
            // Read returns null when the dictionary or key is absent, so an unset value falls back
            // to CT 1. GridReferenceCT = 2 gives one CT numbered 2 with the Grid role and the CT2
            // flip flag.
            var gridCtInstalled = GetGridReferenceCt(source) ?? 1;
            var metersList = new List<CtDto>();

            if (gridCtInstalled == 1)
            {
                metersList.Add(new CtDto(1,CtRole.Grid,flips?.IsCt1Flipped));
            }
            else if (gridCtInstalled == 2)
            {
                metersList.Add(new CtDto(2, CtRole.Grid, flips?.IsCt2Flipped));
            }
            else
            {
                throw new Exception("Unrecognised Grid Reference Ct number");
            }

            // Wraps the CT list, sorted by CtNumber, in a single Main meter.
            MetersDto meters = new MetersDto(new[]
            {
                new MeterDto(MeterRole.Main, metersList.OrderBy(ct => ct.CtNumber).ToArray())
            });

            return meters;
        }


        /// <summary>
        /// Compares each expected setting with the Desired InverterSettings dictionary. It returns
        /// one readable line per missing key, mismatch or failure, so an empty list means every
        /// expected setting matched. Values are compared as text: the stored value's ToString
        /// against the expected string.
        /// </summary>
        public override IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings)
        {
            var result = new List<string>();

            foreach (var expectedSetting in expectedSettings)
            {
                try
                {
                    // Desired, SettingsV2 and InverterSettings are accessed without null checks.
                    // If one is null, each expected setting throws here and the catch below adds
                    // one message per setting instead of ending the whole call.
                    if (!DeviceSettings.Desired.SettingsV2.InverterSettings.TryGetValue(expectedSetting.Name, out var value))
                    {
                        result.Add($"Setting'{expectedSetting.Name}' does not existing in Desired.Settings.V2.");
                        continue;
                    }

                    // TimeSpan settings are compared as total seconds. An expected "00:01:30"
                    // becomes "90" and matches a stored value whose text is "90". Expected text
                    // that TimeSpan.Parse rejects is reported through the catch.
                    if (expectedSetting.ValueType == InverterSettingValueType.TimeSpan)
                    {
                        var actual = value.ToString();
                        var expected = TimeSpan.Parse(expectedSetting.Value, CultureInfo.InvariantCulture).TotalSeconds
                            .ToString(CultureInfo.InvariantCulture);
                        if (actual != expected)
                        {
                            result.Add($"Setting '{expectedSetting.Name}' ({expectedSetting.ValueType}) exists but with a different value (Expected:{expected} (TimeSpan = {expectedSetting.Value}), Actual: {actual})");
                        }
                        continue;
                    }

                    // Other types must match the text exactly, case included. A stored bool prints
                    // as "True", so it matches only an expected "True". A null stored value throws
                    // on ToString and is reported through the catch.
                    if (value.ToString() != expectedSetting.Value)
                    {
                        result.Add($"Setting '{expectedSetting.Name}' ({expectedSetting.ValueType}) exists but with a different value (Expected:{expectedSetting.Value}, Actual:{value})");
                    }
                }
                catch (Exception e)
                {
                    result.Add($"Setting'{expectedSetting.Name}' ({expectedSetting.ValueType}) has invalid value and could be be cast to string.  {e.Message}");
                }
            }

            return result;
        }

        /// <summary>
        /// Reads CorrespondingDesired from the Reported SettingsV2 block, returning null if any
        /// link in that chain is missing.
        /// </summary>
        public override long? GetVersionOfCorrespondingDesiredFromReported()
        {
            return DeviceSettings?.Reported?.SettingsV2?.CorrespondingDesired;
        }

        /// <summary>
        /// Intent returns the stored subscription flag. Desired and Reported read the
        /// DREDSubscribed register through ReadDRED.
        /// </summary>
        public override bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                    return DeviceSettings?.Intent?.DredSubscribed;
                case UniveralSettingSource.Reported:
                    return ReadDRED(false);
                default:
                    return ReadDRED(true);
            }
        }

        /// <summary>
        /// Any nonzero number counts as subscribed. Read maps a bool true to 1, so true, 1 or "5"
        /// give true, while false, 0 or "0" give false. A missing key gives null, and a non-numeric
        /// string makes Read throw.
        /// </summary>
        private bool? ReadDRED(bool desired)
        {
            var value = Read(desired, "DREDSubscribed");
            if (!value.HasValue)
            {
                return null;
            }

            return value != 0;
        }

        /// <summary>
        /// Meter test is fixed to off with a zero value for every source.
        /// </summary>
        public override MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired)
        {
            return new MeterTestSettingsDto(false, 0);
        }

        /// <summary>
        /// Intent throws NotSupportedException instead of returning null. Desired and Reported read
        /// GridReferenceCT through the static Read, where null means the dictionary, the key or the
        /// value is absent.
        /// </summary>
        public int? GetGridReferenceCt(UniveralSettingSource source)
        {
            switch (source)
            {
                case UniveralSettingSource.Intent:
                {
                    throw new NotSupportedException("Grid reference ct not available from intent at this time.");
                }
                case UniveralSettingSource.Reported:
                    return Read(DeviceSettings, false, "GridReferenceCT");
                default:
                    return Read(DeviceSettings, true, "GridReferenceCT");
            }
        }

        /// <summary>
        /// Normalizes one InverterSettings entry to int?. It returns null when the chosen
        /// dictionary, the key or the value is missing. A bool maps to 1 or 0, and a double is cast
        /// to int, truncating toward zero so 2.9 becomes 2. A long is cast to int, an int passes
        /// through, and a string is parsed as an integer. Any other type, or a string that is not
        /// an integer, throws an Exception that names the key, value and type.
        /// </summary>
        public static int? Read(DeviceInfoAndSettings deviceSettings, bool isDesired, string key)
        {
            // Desired is null-checked first because it is wrapped in a ReadOnlyDictionary below,
            // and that constructor throws ArgumentNullException when given null.
            if (isDesired && deviceSettings?.Desired?.SettingsV2?.InverterSettings == null)
            {
                return null;
            }

            // Reported is used as stored, while Desired is wrapped read-only; the null check below
            // covers a missing Reported dictionary.
            var settings = !isDesired
                ? deviceSettings?.Reported?.SettingsV2?.InverterSettings
                : new ReadOnlyDictionary<string, object>(deviceSettings?.Desired?.SettingsV2?.InverterSettings);

            if (settings == null)
            {
                return null;
            }

            if (!settings.TryGetValue(key, out var settingValue))
            {
                return null;
            }

            switch (settingValue)
            {
                case null:
                    return null;
                case bool boolValue:
                    return boolValue ? 1 : 0;
                case double doubleValue:
                {
                    return (int)doubleValue;
                }
                case long longValue:
                    return (int)longValue;
                case int intValue:
                    return intValue;
                // Parsed with the current culture: "12" gives 12, while "12.5" or "abc" falls
                // through to the exception below.
                case string stringValue:
                {
                    if (int.TryParse(stringValue, out var value))
                    {
                        return value;
                    }

                    break;
                }
            }

            // Reached only for a non-integer string or an unlisted type such as a decimal or a
            // nested object. The null case returned earlier, so GetType here cannot be called on
            // null.
            throw new Exception(string.Format("Unable to read setting '{0}', expected number but is '{1}'({2})",
                key,
                settingValue,
                settingValue.GetType()));
        }

        /// <summary>
        /// Instance form that reads from this reader's own snapshot; the getters above use it for
        /// every register read.
        /// </summary>
        public int? Read(bool isDesired, string key)
        {
            return Read(DeviceSettings, isDesired, key);
        }

        /// <summary>
        /// Always false for this type.
        /// </summary>
        public override bool IsBatteryMismatchProtectionEnabled()
        {
            return false;
        }

        /// <summary>
        /// Reads PowerRampGenerate_WgraPos from Reported only and treats it as whole seconds, so
        /// "30" gives a 30-second TimeSpan. Missing or non-integer text gives null.
        /// </summary>
        public override TimeSpan? GetPowerRampRateLimit()
        {
            var value = ToInt(DeviceSettings?.Reported?.SettingsV2?.InverterSettings?.TryGetStringValue("PowerRampGenerate_WgraPos"));
            if (!value.HasValue)
                return null;
            return TimeSpan.FromSeconds(value.Value);
        }

        /// <summary>
        /// Throws NotImplementedException on every call.
        /// </summary>
        public override GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal()
        {
            throw new NotImplementedException("Handling Smart Inverter inverter modes were mode implemented the in Nexus");
        }

        /// <summary>
        /// Splits Desired schedules into one-off and weekly lists. Only schedules whose
        /// DesiredScheduledSettings hold at least one inverter setting are considered. Both
        /// projections run over the same filtered map, so a schedule carrying both field sets
        /// appears in both lists. Entries missing their fields or an InverterControl value are
        /// dropped, as is any entry whose conversion throws.
        /// </summary>
        public override (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules()
        {
            // DeviceSettings and Desired are dereferenced without null checks, so a missing
            // Desired throws here, outside the per-schedule try blocks, and ends the whole call.
            var activeSchedules = DeviceSettings.Desired.SettingsV2?.ScheduleSettings?.Schedules?
                .Where(x => x.Value?.DesiredScheduledSettings?.InverterSettings?.Any() ?? false)
                .ToDictionary(x => x.Key, x => x.Value);

            // A null schedule map becomes an empty one, so both lists come back empty rather than
            // null.
            var powerModeSchedules = (activeSchedules ?? new Dictionary<string, ScheduleV2Dto>()).Select(pair =>
            {
                try
                {
                    var scheduleDescriptor = pair.Value;
                    // A one-off schedule needs both UTC bounds, and its duration is End minus
                    // Start. A start of 10:00 and an end of 12:30 UTC give a duration of 2.5
                    // hours.
                    if (!scheduleDescriptor.StartAtUtc.HasValue || !scheduleDescriptor.EndAtUtc.HasValue)
                    {
                        return null;
                    }

                    var schedulableSettings = scheduleDescriptor.DesiredScheduledSettings.InverterSettings;
                    // A schedule without a readable InverterControl value is skipped rather than
                    // given a default mode.
                    var inverterControl = ReadBool(schedulableSettings, "InverterControl");
                    if (!inverterControl.HasValue)
                    {
                        return null;
                    }

                    // ScheduleBuilderHelper maps the InverterControl flag to an inverter mode, and
                    // the second element of the mode pair is always 0 here.
                    return new PowerModeSchedule(pair.Key.ToString(),
                        scheduleDescriptor.StartAtUtc.Value,
                        scheduleDescriptor.EndAtUtc.Value - scheduleDescriptor.StartAtUtc.Value,
                        new InverterModePair(ScheduleBuilderHelper.GetInverterModeFromInverterControl_SI(inverterControl.Value), 0));
                }
                catch (Exception)
                {
                    // ignored
                }

                return null;
            }).Where(s => s != null).Select(s => s).ToList();

            var dailyPowerModeSchedules = (activeSchedules ?? new Dictionary<string, ScheduleV2Dto>()).Select(pair =>
            {
                try
                {
                    var scheduleDescriptor = pair.Value;
                    // A weekly schedule needs the day mask, the start time of day and the
                    // duration, and ignores the UTC bounds used above.
                    if (!scheduleDescriptor.DaysOfWeekActive.HasValue || !scheduleDescriptor.StartTimeOfDay.HasValue ||
                        !scheduleDescriptor.Duration.HasValue)
                    {
                        return null;
                    }

                    var schedulableSettings = scheduleDescriptor.DesiredScheduledSettings.InverterSettings;
                    var inverterControl = ReadBool(schedulableSettings, "InverterControl");
                    if (!inverterControl.HasValue)
                    {
                        return null;
                    }

                    // DaysOfWeekActive is cast straight to the ScheduleDays flags, and TzAlias is
                    // passed through even when it is null.
                    return new DailyPowerModeSchedule(pair.Key.ToString(),
                        scheduleDescriptor.StartTimeOfDay.Value,
                        scheduleDescriptor.Duration.Value,
                        (ScheduleDays)scheduleDescriptor.DaysOfWeekActive.Value,
                        scheduleDescriptor.TzAlias,
                        new InverterModePair(ScheduleBuilderHelper.GetInverterModeFromInverterControl_SI(inverterControl.Value), 0));
                }
                catch (Exception)
                {
                    // ignored
                }

                return null;
            }).Where(s => s != null).Select(s => s).ToList();

            return (powerModeSchedules, dailyPowerModeSchedules);
        }

        /// <summary>
        /// Reads the three meter fields from Reported InverterSettings, converting each present
        /// value with ToString. A missing key or null value gives null for that field. A missing
        /// dictionary gives a DTO of three nulls rather than a null DTO.
        /// </summary>
        public override MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo()
        {
            var reported = DeviceSettings?.Reported?.SettingsV2;
            return reported?.InverterSettings != null 
                ? new MeterCommunicationInfoDto(reported.InverterSettings.TryGetValue("MeterSerialNumber", out var serialNumber) ? serialNumber?.ToString() :  null, 
                    reported.InverterSettings.TryGetValue("MeterSoftwareVersion", out var firmwareVersion) ? firmwareVersion?.ToString() :  null, 
                    reported.InverterSettings.TryGetValue("MeterTypeCode", out var typeCode) ? typeCode?.ToString() : null) 
                : new MeterCommunicationInfoDto(null,null,null);
        }

        /// <summary>
        /// Always null for this type.
        /// </summary>
        public override string GetSerialNumberActual()
        {
            return null;
        }

        /// <summary>
        /// Intent holds no firmware versions and returns null. Software firmware is read by path
        /// from two candidate keys, tried in opposite orders for Desired and Reported, with the
        /// second used only when the first gives null. Meter firmware ignores the source, and
        /// battery or any unlisted firmware type gives null.
        /// </summary>
        public override string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported)
        {
            if (source == UniveralSettingSource.Intent)
            {
                return null;
            }

            // Any source other than Intent and Desired is treated as Reported.
            var isDesired = source == UniveralSettingSource.Desired;

            switch (firmwareType)
            {
                case FirmwareType.Software:
                    if (isDesired)
                    {
                        return ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion") ?? ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version");
                    }

                    // Reported - The only way to get the Software version is get the reported settings first which has a different name.
                    return ReadStringByPath(DeviceSettings, isDesired, "settings/v2/emsFirmware/version") ?? ReadStringByPath(DeviceSettings, isDesired, "settings/v2/ems/EMSFirmwareVersion");
                case FirmwareType.Meter:
                    // Meter firmware always comes from the Reported meter information, even when
                    // Desired was requested.
                    return GetReportedGridMeterCommunicationInfo().Firmware;
                case FirmwareType.Inverter:
                    // Inverter firmware has a single path, read from whichever side isDesired
                    // selects.
                    return ReadStringByPath(DeviceSettings, isDesired, "settings/v2/inverter/InverterFirmwareVersion");
                case FirmwareType.Battery:
                    return null;
            }

            return null;
        }
    }
}
