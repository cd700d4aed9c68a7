/*
 * Maps one device family's named settings to keys in a versioned (v2) settings tree, and supplies
 * fallback values for battery ratings. The constructor passes the base SettingPaths a fixed set of
 * paths, some of them null. The static members come in three forms: full dotted path strings such
 * as v2.meters.grid.CurrentDirection, V2Setting pairs of a V2Section and a key name, and bare key
 * names that the caller joins with a section. Every static property is expression-bodied, so each
 * read either builds a new object or returns the same literal, and no state is kept between reads.
 */
using System.Collections.Generic;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Derives from SettingPaths, so an instance can be used wherever the base's path set is
    /// expected. An instance carries only the values given to the base, and the static members need
    /// no instance at all.
    /// </summary>
    public class ESGSettingPaths : SettingPaths
    {
        /// <summary>
        /// The two schedule names have no v2 prefix or section, unlike TelemetryPeriodEndUtc below,
        /// so whoever reads them must combine them with a location.
        /// </summary>
        internal const string ScheduleSettingsName = "schedules";
        internal const string ScheduleVersionSettingsName = "version";
        internal const string TelemetryPeriodEndUtc = "v2.ems.TelemetryPeriodEndEpochS";
        /// <summary>
        /// PowerRampGenerateKey is the last segment of PowerRampGeneratePath
        /// (v2.inverter.PowerRampGenerate_WgraPos), and PowerChangeRateKey is the last segment of
        /// PowerChangeRatePath. When renaming a key, keep each pair in step.
        /// </summary>
        internal const string PowerRampGenerateKey = "PowerRampGenerate_WgraPos";
        internal const string PowerChangeRateKey = "PowerChangeRate";
        /// <summary>
        /// RelayKey is the common prefix of every SmartRelay path below: v2.relaySettings plus
        /// .loadControlName gives SmartRelayName.
        /// </summary>
        internal const string RelayKey = "v2.relaySettings";

        /// <summary>
        /// Passes fifteen positional values to SettingPaths, and their meaning is fixed by the
        /// order of the base constructor's parameters. Inserting or moving one value shifts every
        /// later value into the wrong slot. The three Relay{0} templates hold a composite-format
        /// slot: formatting them with relay number 2 yields v2.ems.Relay2Name,
        /// v2.ems.Relay2Installed and v2.inverter.Relay2Active.
        /// </summary>
        public ESGSettingPaths()
            : base(
                null,
                null,
                "v2.ems.GridProfileId",
                "v2.ems.GridProfileCorrelationId",
                null,
                null,
                null,
                null,
                null,
                null,
                "v2.ems.Relay{0}Name",
                "v2.ems.Relay{0}Installed",
                "v2.inverter.Relay{0}Active",
                null,
                "v2.site")
        {
        }

        /// <summary>
        /// Returns a new one-element list on every read. A caller that adds to or clears the list
        /// changes only its own copy, and the next read again holds just v2.ems.TelemetryRate.
        /// </summary>
        internal static List<string> BandUpdateRates => new List<string>()
        {
            "v2.ems.TelemetryRate",
        };

        /// <summary>
        /// Given as a full dotted path string rather than a V2Setting, so it serves code that
        /// addresses settings by path instead of by section and key.
        /// </summary>
        internal static string DisableAgeingModePath => "v2.ems.DisableAgeingMode";

        /// <summary>
        /// Each V2Setting property builds a new object on every read, pairing a section with a key
        /// name inside that section; here that is the Inverter section with FixedPowerFactor.
        /// </summary>
        internal static V2Setting PowerFactorMinus1To1 => new V2Setting(V2Section.Inverter, "FixedPowerFactor");

        internal static V2Setting DredSubscribed => new V2Setting(V2Section.Inverter, "DREDSubscribed");

        internal static string CtFlipSettingPath => "v2.meters.grid.CurrentDirection";

        /// <summary>
        /// The export-limit and generation-limit groups use the same four suffixes (ControlEn,
        /// ControlSoftLim, ControlSoftLimMax, ControlHardLimMax) under the Constraints section.
        /// They differ only in the Export or Gen prefix, so a change to one group's key scheme
        /// likely applies to both.
        /// </summary>
        internal static V2Setting ExportLimitType => new V2Setting(V2Section.Constraints, "ExportLimitControlEn");

        internal static V2Setting ExportLimitSoft => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLim");

        internal static V2Setting ExportLimitSoftMax => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLimMax");

        internal static V2Setting ExportLimitHardMax => new V2Setting(V2Section.Constraints, "ExportLimitControlHardLimMax");

        internal static V2Setting GenLimitType => new V2Setting(V2Section.Constraints, "GenLimitControlEn");

        internal static V2Setting GenLimitSoft => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLim");

        internal static V2Setting GenLimitSoftMax => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLimMax");

        internal static V2Setting GenLimitHardMax => new V2Setting(V2Section.Constraints, "GenLimitControlHardLimMax");

        /// <summary>
        /// Battery manager keys. The Override-suffixed keys hold charge and discharge limits, while
        /// each ModuleRated and InverterRated key has a matching fallback value further down.
        /// </summary>
        internal static V2Setting BatteryProtocol => new V2Setting(V2Section.BatteryManager, "Protocol");

        internal static V2Setting BatteryArchitecture => new V2Setting(V2Section.BatteryManager, "BatteryArchitecture");

        internal static V2Setting BatteryCount => new V2Setting(V2Section.BatteryManager, "BatteryCount");

        internal static V2Setting BatteryMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "MaxChargeCurrentLimitOverride");

        internal static V2Setting BatteryMaxChargeVoltage => new V2Setting(V2Section.BatteryManager, "MaxChargeVoltageLimitOverride");

        internal static V2Setting BatteryMaxChargePower => new V2Setting(V2Section.BatteryManager, "MaxChargePower");

        internal static V2Setting BatteryMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "MaxDischargeCurrentLimitOverride");

        internal static V2Setting BatteryMaxDischargePower => new V2Setting(V2Section.BatteryManager, "MaxDischargePower");

        internal static V2Setting BatteryMinSoc0to1 => new V2Setting(V2Section.BatteryManager, "MinSOC");

        internal static V2Setting BatteryMinOffgridSoc0to1 => new V2Setting(V2Section.BatteryManager, "MinSOCOffgrid");

        internal static V2Setting BatteryModuleRatedMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxChargeCurrent");

        internal static V2Setting BatteryModuleRatedMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxDischargeCurrent");

        internal static V2Setting BatteryModuleRatedMaxChargeVoltage => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxChargeVoltage");

        internal static V2Setting BatteryModuleRatedMinDischargeVoltage => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinDischargeVoltage");

        internal static V2Setting BatteryModuleRatedMinDischargeVoltageOffgrid => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinDischargeVoltageOffgrid");

        internal static V2Setting BatteryModuleRatedMinSOC => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinSOC");

        internal static V2Setting BatteryModuleRatedMinSOCOffgrid => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinSOCOffgrid");

        internal static V2Setting BatteryInverterRatedMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "InverterRatedMaxChargeCurrent");

        internal static V2Setting BatteryInverterRatedMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "InverterRatedMaxDischargeCurrent");

        internal static V2Setting BatteryWakeTriggerVoltage => new V2Setting(V2Section.BatteryManager, "BatteryWakeTriggerVoltage");

        /// <summary>
        /// Fallback ratings for the ModuleRated and InverterRated keys above, built afresh on each
        /// read as Ampere or Volt values. Module current defaults to 80 A and inverter current to
        /// 120 A, for both charge and discharge.
        /// </summary>
        internal static Ampere BatteryModuleRatedMaxChargeCurrentDefault => new Ampere(80);

        internal static Ampere BatteryModuleRatedMaxDischargeCurrentDefault => new Ampere(80);

        /// <summary>
        /// Charge voltage defaults to 53.2 V, and both minimum discharge voltages, on-grid and
        /// off-grid, default to 46 V.
        /// </summary>
        internal static Volt BatteryModuleRatedMaxChargeVoltageDefault => new Volt((decimal)53.2);

        internal static Volt BatteryModuleRatedMinDischargeVoltageDefault => new Volt((decimal)46);

        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridDefault => new Volt((decimal)46);

        /// <summary>
        /// The state-of-charge defaults are plain decimals with no unit type, 0.05 for both on-grid
        /// and off-grid. HVH3PSettingPaths gives 15 and 5 for the same members, so check which
        /// class supplied a default before comparing values across the two.
        /// </summary>
        internal static decimal BatteryModuleRatedMinSOCDefault => (decimal)0.05;

        internal static decimal BatteryModuleRatedMinSOCOffgridDefault => (decimal)0.05;

        internal static Ampere BatteryInverterRatedMaxChargeCurrentDefault => new Ampere(120);

        internal static Ampere BatteryInverterRatedMaxDischargeCurrentDefault => new Ampere(120);

        /// <summary>
        /// A bare int with no unit type, unlike the Ampere and Volt defaults above.
        /// </summary>
        internal static int TelemetryRateMinSupported => 5;

        /// <summary>
        /// AC-coupled settings live in the Site section, while ShadowScan and SerialNumberActual
        /// below are Inverter keys.
        /// </summary>
        internal static V2Setting ACCoupledOnOff => new V2Setting(V2Section.Site, "measuringThirdPartyInverter");

        internal static V2Setting ACCoupledCtNumber => new V2Setting(V2Section.Site, "measuringThirdPartySource");

        internal static V2Setting ShadowScan => new V2Setting(V2Section.Inverter, "EnableMPPT4Shadow");

        internal static V2Setting SerialNumberActual => new V2Setting(V2Section.Inverter, "SerialNumberActual");

        internal static string GridReferenceCTSettingPath => "v2.meters.grid.GridReferenceCT";

        internal static string PowerRampGeneratePath => "v2.inverter.PowerRampGenerate_WgraPos";

        internal static string PowerChangeRatePath => "v2.inverter.PowerChangeRate";

        /// <summary>
        /// Smart relay settings are full paths under RelayKey. Keys starting with loadControl cover
        /// the relay's name, installation, mode and time zone. Keys starting with autoLoadControl
        /// cover its triggers, delays and minimum times, and the autoLoadControlDailyRunTime keys
        /// cover the daily run-time target.
        /// </summary>
        internal static string SmartRelayName => "v2.relaySettings.loadControlName";

        internal static string SmartRelayInstalled => "v2.relaySettings.loadControlInstalled";

        internal static string SmartRelayLoadType => "v2.relaySettings.autoLoadControlType";

        internal static string SmartRelayEnabled => "v2.relaySettings.autoLoadControlEnabled";

        internal static string SmartRelaySource => "v2.relaySettings.autoLoadControlSource";

        internal static string SmartRelayOnTrigger => "v2.relaySettings.autoLoadControlOnTrigger";

        internal static string SmartRelayOnDelay => "v2.relaySettings.autoLoadControlOnDelay";

        internal static string SmartRelayOffTrigger => "v2.relaySettings.autoLoadControlOffTrigger";

        internal static string SmartRelayOffDelay => "v2.relaySettings.autoLoadControlOffDelay";

        internal static string SmartRelayMinRunTime => "v2.relaySettings.autoLoadControlMinRunTime";

        internal static string SmartRelayMinOffTime => "v2.relaySettings.autoLoadControlMinOffTime";

        internal static string SmartRelayRunTimeTarget => "v2.relaySettings.autoLoadControlDailyRunTimeTarget";

        internal static string SmartRelayRunTimeCompletionTime => "v2.relaySettings.autoLoadControlDailyRunTimeCompletionTime";

        internal static string SmartRelayRunTimeUseExcessPower => "v2.relaySettings.autoLoadControlDailyRunTimeUseExcessPower";

        internal static string SmartRelayActiveHigh => "v2.relaySettings.loadRelayActiveHigh";

        internal static string SmartRelayControlMode => "v2.relaySettings.loadControlMode";

        internal static string SmartRelayTimeZone => "v2.relaySettings.loadControlTimeZone";

        /// <summary>
        /// v2.TzAlias sits directly under v2 with no section, unlike SmartRelayTimeZone, which is
        /// inside the relay settings.
        /// </summary>
        internal static string TimeZoneAlias => "v2.TzAlias";

        /// <summary>
        /// Bare key names with no v2 prefix or section. A caller must pair them with a section, as
        /// V2Setting does for the properties above.
        /// </summary>
        internal static string InverterModeSettingName => "WorkMode";

        internal static string InverterModePowerSettingName => "WorkModePowerW";

        internal static string InverterAllPowerCurveDisableName => "AllPowerCurveDisable";

        /// <summary>
        /// Every property from here to the end carries the same Obsolete message, so any reference
        /// to them raises a build warning pointing to section-based AddValue and Read calls. They
        /// are get-only with no initializer, and the constructor above does not assign them.
        /// </summary>
        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string EnableSiteExportLimitSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string SiteExportLimitSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string GridProfileIdSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string GridProfileCorrelationIdSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryManufacturerSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryCountSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryMaxChargeCurrentSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryMaxDischargeCurrentSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryMinSocSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string BatteryMinOffgridSocSetting { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string ThirdPartyExportCt { get; }

        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string SiteSetting { get; }
    }
}
