/*
 * Holds the setting keys and battery fallback values for a second device family, laid out like
 * ESGSettingPaths. The constructor gives SettingPaths the same fifteen values, and the static
 * members again expose full path strings, V2Setting section-and-key pairs and bare key names. A
 * few entries differ: it adds BatteryChannel, has no PowerChangeRate key or path, maps
 * DredSubscribed and ShadowScan to other inverter keys, and uses other state-of-charge defaults.
 * Every static property is expression-bodied, so each read makes a new object and nothing is
 * shared between reads.
 */
using System.Collections.Generic;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Subclasses SettingPaths directly rather than ESGSettingPaths, so nothing is inherited
    /// between the two families. Where both should agree, a key change in one must be copied by
    /// hand into the other.
    /// </summary>
    public class HVH3PSettingPaths : SettingPaths
    {
        /// <summary>
        /// The schedule pair has no v2 prefix and must be combined with a location by the reader,
        /// whereas TelemetryPeriodEndUtc is a full path under v2.ems.
        /// </summary>
        internal const string ScheduleSettingsName = "schedules";
        internal const string ScheduleVersionSettingsName = "version";
        internal const string TelemetryPeriodEndUtc = "v2.ems.TelemetryPeriodEndEpochS";
        /// <summary>
        /// PowerRampGenerateKey matches the last segment of PowerRampGeneratePath. This class
        /// defines no PowerChangeRate counterpart, so code using ESGSettingPaths.PowerChangeRateKey
        /// has no equivalent here.
        /// </summary>
        internal const string PowerRampGenerateKey = "PowerRampGenerate_WgraPos";
        /// <summary>
        /// Prefix shared by every SmartRelay path below; appending .loadRelayActiveHigh gives
        /// SmartRelayActiveHigh.
        /// </summary>
        internal const string RelayKey = "v2.relaySettings";

        /// <summary>
        /// Passes the same fifteen positional values as ESGSettingPaths, so both families resolve
        /// base paths alike. The order follows the SettingPaths constructor's parameters. The
        /// Relay{0} templates take a relay number: formatting them with 3 gives v2.ems.Relay3Name
        /// and v2.inverter.Relay3Active.
        /// </summary>
        public HVH3PSettingPaths()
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
        /// Builds a new single-entry list on each read, so changes a caller makes to the returned
        /// list never reach other callers.
        /// </summary>
        internal static List<string> BandUpdateRates => new List<string>()
        {
            "v2.ems.TelemetryRate",
        };

        /// <summary>
        /// Given as a full path string rather than as a V2Setting.
        /// </summary>
        internal static string DisableAgeingModePath => "v2.ems.DisableAgeingMode";

        /// <summary>
        /// Each V2Setting property pairs a section with a key name inside that section and creates
        /// a new object on every read.
        /// </summary>
        internal static V2Setting PowerFactorMinus1To1 => new V2Setting(V2Section.Inverter, "FixedPowerFactor");

        /// <summary>
        /// ESGSettingPaths reads DREDSubscribed for this property, but here it points at a
        /// different Inverter key. Callers use the same property name yet reach a different stored
        /// setting.
        /// </summary>
        internal static V2Setting DredSubscribed => new V2Setting(V2Section.Inverter, "StandardModeReceoverConfig");

        internal static string CtFlipSettingPath => "v2.meters.grid.CurrentDirection";

        /// <summary>
        /// The export and generation limit groups share four suffixes under Constraints and differ
        /// only in the Export or Gen prefix.
        /// </summary>
        internal static V2Setting ExportLimitType => new V2Setting(V2Section.Constraints, "ExportLimitControlEn");

        internal static V2Setting ExportLimitSoft => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLim");

        internal static V2Setting ExportLimitSoftMax => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLimMax");

        internal static V2Setting ExportLimitHardMax => new V2Setting(V2Section.Constraints, "ExportLimitControlHardLimMax");

        internal static V2Setting GenLimitType => new V2Setting(V2Section.Constraints, "GenLimitControlEn");

        internal static V2Setting GenLimitSoft => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLim");

        internal static V2Setting GenLimitSoftMax => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLimMax");

        internal static V2Setting GenLimitHardMax => new V2Setting(V2Section.Constraints, "GenLimitControlHardLimMax");

        internal static V2Setting BatteryProtocol => new V2Setting(V2Section.BatteryManager, "Protocol");

        internal static V2Setting BatteryArchitecture => new V2Setting(V2Section.BatteryManager, "BatteryArchitecture");

        internal static V2Setting BatteryCount => new V2Setting(V2Section.BatteryManager, "BatteryCount");

        /// <summary>
        /// BatteryChannel exists only in this class; ESGSettingPaths has no matching member.
        /// </summary>
        internal static V2Setting BatteryChannel => new V2Setting(V2Section.BatteryManager, "BatteryChannel");

        /// <summary>
        /// The Override-suffixed keys hold charge and discharge limits, and each ModuleRated and
        /// InverterRated key has a fallback value further down.
        /// </summary>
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
        /// Fallback ratings built as Ampere or Volt values: 80 A for module current, 120 A for
        /// inverter current, 53.2 V for charge voltage and 46 V for both discharge minimums. All of
        /// these match ESGSettingPaths.
        /// </summary>
        internal static Ampere BatteryModuleRatedMaxChargeCurrentDefault => new Ampere(80);

        internal static Ampere BatteryModuleRatedMaxDischargeCurrentDefault => new Ampere(80);

        internal static Volt BatteryModuleRatedMaxChargeVoltageDefault => new Volt((decimal)53.2);

        internal static Volt BatteryModuleRatedMinDischargeVoltageDefault => new Volt((decimal)46);

        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridDefault => new Volt((decimal)46);

        /// <summary>
        /// The minimum state-of-charge defaults are plain decimals, 15 on-grid and 5 off-grid.
        /// ESGSettingPaths gives 0.05 for both, so the two classes' defaults cannot be swapped
        /// without checking which class supplied them.
        /// </summary>
        internal static decimal BatteryModuleRatedMinSOCDefault => (decimal)15;

        internal static decimal BatteryModuleRatedMinSOCOffgridDefault => (decimal)5;

        internal static Ampere BatteryInverterRatedMaxChargeCurrentDefault => new Ampere(120);

        internal static Ampere BatteryInverterRatedMaxDischargeCurrentDefault => new Ampere(120);

        /// <summary>
        /// A bare int with no unit type, the same value as in ESGSettingPaths.
        /// </summary>
        internal static int TelemetryRateMinSupported => 5;

        /// <summary>
        /// AC-coupled settings sit in the Site section, and the two keys match ESGSettingPaths.
        /// </summary>
        internal static V2Setting ACCoupledOnOff => new V2Setting(V2Section.Site, "measuringThirdPartyInverter");

        internal static V2Setting ACCoupledCtNumber => new V2Setting(V2Section.Site, "measuringThirdPartySource");

        /// <summary>
        /// ShadowScan maps to SpecialFunctionSwitch here, not the EnableMPPT4Shadow key that
        /// ESGSettingPaths uses. The property name is shared, but the stored setting is not.
        /// </summary>
        internal static V2Setting ShadowScan => new V2Setting(V2Section.Inverter, "SpecialFunctionSwitch");

        internal static V2Setting SerialNumberActual => new V2Setting(V2Section.Inverter, "SerialNumberActual");

        internal static string GridReferenceCTSettingPath => "v2.meters.grid.GridReferenceCT";

        /// <summary>
        /// The only power-ramp entry; unlike ESGSettingPaths, no PowerChangeRatePath follows.
        /// </summary>
        internal static string PowerRampGeneratePath => "v2.inverter.PowerRampGenerate_WgraPos";

        /// <summary>
        /// Smart relay paths under RelayKey, identical to those in ESGSettingPaths. The loadControl
        /// keys cover name, installation, mode and time zone; the autoLoadControl keys cover
        /// triggers, delays and minimum times; the DailyRunTime keys cover the daily target.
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
        /// Lies directly under v2 with no section, unlike the relay time zone path above.
        /// </summary>
        internal static string TimeZoneAlias => "v2.TzAlias";

        /// <summary>
        /// Bare key names with no v2 prefix or section, to be paired with a section by the caller.
        /// </summary>
        internal static string InverterModeSettingName => "WorkMode";

        internal static string InverterModePowerSettingName => "WorkModePowerW";

        internal static string InverterAllPowerCurveDisableName => "AllPowerCurveDisable";

        /// <summary>
        /// All properties from here on carry the same Obsolete message, so any use raises a build
        /// warning. They are get-only with no initializer, and this class's constructor does not
        /// assign them.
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
