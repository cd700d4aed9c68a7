/*
 * Defines two catalogs of setting addresses in a "v2" namespace. Each address is either a dotted
 * string such as "v2.ems.TelemetryRate" or a V2Setting pair of a V2Section and a key name. Both
 * classes derive from SettingPaths and pass the same fifteen arguments to its constructor. Almost
 * everything else is static, read straight off the type and rebuilt on each read because the
 * members are expression-bodied. EH1PSettingPaths and ESGen2SettingPaths repeat most entries with
 * identical values but differ in a few keys and member types, and ESGen2SettingPaths adds
 * per-relay and meter-check addresses. Default limits typed as Ampere, Volt or plain decimal sit
 * beside the settings they go with.
 */
using Quanotia.Units;
using System.Collections.Generic;
using static Quanotia.Contracts.Api.Settings.Paths.V2Setting;

namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Catalog for the EH1P variant. Its instance state comes from the base constructor and a block
    /// of obsolete properties. The static members are the addresses callers read directly from the
    /// type.
    /// </summary>
    public class EH1PSettingPaths : SettingPaths
    {
        /// <summary>
        /// These five names are const rather than properties, so they are compile-time constants
        /// usable in switch labels and attribute arguments. ESGen2SettingPaths declares the same
        /// five separately, so editing a value here leaves the other class unchanged.
        /// </summary>
        internal const string ScheduleSettingsName = "schedules";
        internal const string ScheduleVersionSettingsName = "version";
        /// <summary>
        /// A complete dotted path under v2.ems rather than a V2Setting, so it is consumed as a
        /// plain string.
        /// </summary>
        internal const string TelemetryPeriodEndUtc = "v2.ems.TelemetryPeriodEndEpochS";
        /// <summary>
        /// Key only; PowerRampGeneratePath prefixes it with "v2.inverter." to build the full path.
        /// </summary>
        internal const string PowerRampGenerateKey = "PowerRampGenerate_WgraPos";
        /// <summary>
        /// Prefix shared by every SmartRelay path below; each appends "." and a member of Relay.
        /// </summary>
        internal const string RelayKey = "v2.relaySettings";

        /// <summary>
        /// Fifteen positional arguments go to SettingPaths, and only five are non-null. The three
        /// relay strings carry a {0} composite-format slot, so formatting them with relay number 2
        /// would give "v2.ems.Relay2Name". The slots are positional, so reordering would bind paths
        /// to other base parameters without any error.
        /// </summary>
        public EH1PSettingPaths() : base(null,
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
        { }

        /// <summary>
        /// Builds a new one-element list on every access, so a caller that adds to or clears it
        /// changes only its own copy.
        /// </summary>
        internal static List<string> BandUpdateRates => new List<string>{ "v2.ems.TelemetryRate"};

        internal static string DisableAgeingModePath => "v2.ems.DisableAgeingMode";
        internal static V2Setting PowerFactorMinus1To1 => new V2Setting(V2Section.Inverter, "FixedPowerFactor");
        /// <summary>
        /// Here this is a V2Setting in the Inverter section, while ESGen2SettingPaths exposes
        /// DredSubscribed as the string "v2.ems.DredConfig". Code handling both classes cannot
        /// treat the two members alike.
        /// </summary>
        internal static V2Setting DredSubscribed => new V2Setting(V2Section.Inverter, "StandardModeReceoverConfig");
        /// <summary>
        /// Raw path under v2.meters.grid, the same prefix as GridReferenceCTSettingPath.
        /// </summary>
        internal static string CtFlipSettingPath => "v2.meters.grid.CurrentDirection";


        /* Start Deprecated Settings */
        [System.Obsolete("GEN3 moves away from SettingsPaths paradigm. Please use AddValue(Section.X, ...) and Read(Section.X, ...) with constants defined here. ")]
        internal string EnableSiteExportLimitSetting { get; }
        /// <summary>
        /// Each property in this block carries ObsoleteAttribute without the error flag, so any use
        /// compiles with a warning that points to the Section-based AddValue and Read calls. Being
        /// get-only, they can be set only inside a constructor of this class.
        /// </summary>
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
        /* End Deprecated Settings */

        internal static V2Setting ExportLimitType => new V2Setting(V2Section.Constraints, "ExportLimitControlEn");
        /// <summary>
        /// The export limit uses four keys in the Constraints section: an enable switch, a soft
        /// limit, a soft maximum and a hard maximum.
        /// </summary>
        internal static V2Setting ExportLimitSoft => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLim");

        internal static V2Setting ExportLimitSoftMax => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLimMax");

        internal static V2Setting ExportLimitHardMax => new V2Setting(V2Section.Constraints, "ExportLimitControlHardLimMax");

        /// <summary>
        /// The generation limit mirrors the export group key for key, with "Gen" in place of
        /// "ExportLimit" after the same Constraints section.
        /// </summary>
        internal static V2Setting GenLimitType => new V2Setting(V2Section.Constraints, "GenLimitControlEn");

        internal static V2Setting GenLimitSoft => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLim");

        internal static V2Setting GenLimitSoftMax => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLimMax");

        internal static V2Setting GenLimitHardMax => new V2Setting(V2Section.Constraints, "GenLimitControlHardLimMax");


        /// <summary>
        /// The battery settings from here to BatteryWakeTriggerVoltage all live in the
        /// BatteryManager section.
        /// </summary>
        internal static V2Setting BatteryProtocol => new V2Setting(V2Section.BatteryManager, "Protocol");
        internal static V2Setting BatteryType => new V2Setting(V2Section.BatteryManager, "BatteryType");
        internal static V2Setting BatteryArchitecture => new V2Setting(V2Section.BatteryManager, "BatteryArchitecture");
        internal static V2Setting BatteryCount => new V2Setting(V2Section.BatteryManager, "BatteryCount");

        /// <summary>
        /// Several property names differ from their keys; this one reads the key
        /// "MaxChargeCurrentLimitOverride", so trace by key string rather than by property name.
        /// </summary>
        internal static V2Setting BatteryMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "MaxChargeCurrentLimitOverride");
        internal static V2Setting BatteryMaxChargeVoltage => new V2Setting(V2Section.BatteryManager, "MaxChargeVoltageLimitOverride");
        internal static V2Setting BatteryMaxChargePower => new V2Setting(V2Section.BatteryManager, "MaxChargePower");
        internal static V2Setting BatteryMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "MaxDischargeCurrentLimitOverride");
        internal static V2Setting BatteryMaxDischargePower => new V2Setting(V2Section.BatteryManager, "MaxDischargePower");
        /// <summary>
        /// MinSOC and MinSOCOffgrid are the settable floors. Their module-rated counterparts below
        /// default to 0.1 and 0.05.
        /// </summary>
        internal static V2Setting BatteryMinSoc0to1 => new V2Setting(V2Section.BatteryManager, "MinSOC");
        internal static V2Setting BatteryMinOffgridSoc0to1 => new V2Setting(V2Section.BatteryManager, "MinSOCOffgrid");

        /// <summary>
        /// Each ModuleRated key pairs with a Default property further down. The two SOC keys use
        /// plain decimals there, and the others use Ampere or Volt.
        /// </summary>
        internal static V2Setting BatteryModuleRatedMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxChargeCurrent");
        internal static V2Setting BatteryModuleRatedMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxDischargeCurrent");
        internal static V2Setting BatteryModuleRatedMaxChargeVoltage => new V2Setting(V2Section.BatteryManager, "ModuleRatedMaxChargeVoltage");
        internal static V2Setting BatteryModuleRatedMinDischargeVoltage => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinDischargeVoltage");
        internal static V2Setting BatteryModuleRatedMinDischargeVoltageOffgrid => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinDischargeVoltageOffgrid");
        internal static V2Setting BatteryModuleRatedMinSOC => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinSOC");
        internal static V2Setting BatteryModuleRatedMinSOCOffgrid => new V2Setting(V2Section.BatteryManager, "ModuleRatedMinSOCOffgrid");

        /// <summary>
        /// The inverter-rated currents default to 120 A, which is 40 A above the 80 A module-rated
        /// defaults.
        /// </summary>
        internal static V2Setting BatteryInverterRatedMaxChargeCurrent => new V2Setting(V2Section.BatteryManager, "InverterRatedMaxChargeCurrent");
        internal static V2Setting BatteryInverterRatedMaxDischargeCurrent => new V2Setting(V2Section.BatteryManager, "InverterRatedMaxDischargeCurrent");
        /// <summary>
        /// Unlike the rated limits, this key has no default defined in this class.
        /// </summary>
        internal static V2Setting BatteryWakeTriggerVoltage => new V2Setting(V2Section.BatteryManager, "BatteryWakeTriggerVoltage");


        /// <summary>
        /// Each read constructs a new Ampere. Charge and discharge module ratings both default to
        /// 80 A.
        /// </summary>
        internal static Ampere BatteryModuleRatedMaxChargeCurrentDefault => new Ampere(80M);
        internal static Ampere BatteryModuleRatedMaxDischargeCurrentDefault => new Ampere(80M);
        /// <summary>
        /// The generic window runs from 53.2 V down to 46 V, a span of 7.2 V. The ForQuanotia set
        /// below spans 57.6 − 43.2 = 14.4 V.
        /// </summary>
        internal static Volt BatteryModuleRatedMaxChargeVoltageDefault => new Volt(53.2M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageDefault => new Volt(46M);
        /// <summary>
        /// The off-grid discharge floor equals the on-grid one at 46 V. For SOC, by contrast, the
        /// off-grid default of 0.05 sits below the on-grid 0.1.
        /// </summary>
        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridDefault => new Volt(46M);


        /// <summary>
        /// This "ForQuanotia" set spans a wider voltage window than the generic one: 57.6 V to 43.2
        /// V against 53.2 V to 46 V. Choosing the wrong set moves both the charge and the discharge
        /// limits.
        /// </summary>
        internal static Volt BatteryModuleRatedMaxChargeVoltageForQuanotiaDefault => new Volt(57.6M);
        /// <summary>
        /// The on-grid and off-grid discharge floors are both 43.2 V in this set, so the off-grid
        /// floor again matches the on-grid one.
        /// </summary>
        internal static Volt BatteryModuleRatedMinDischargeVoltageForQuanotiaDefault => new Volt(43.2M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridForQuanotiaDefault => new Volt(43.2M);

        /// <summary>
        /// Plain decimals with no unit type. Both defaults lie between 0 and 1, and the off-grid
        /// value is half the on-grid one.
        /// </summary>
        internal static decimal BatteryModuleRatedMinSOCDefault => 0.1M;
        internal static decimal BatteryModuleRatedMinSOCOffgridDefault => 0.05M;

        internal static Ampere BatteryInverterRatedMaxChargeCurrentDefault => new Ampere(120M);
        internal static Ampere BatteryInverterRatedMaxDischargeCurrentDefault => new Ampere(120M);
        /// <summary>
        /// A bare int with no unit type, unlike the battery defaults above.
        /// </summary>
        internal static int TelemetryRateMinSupported => 5;

        /// <summary>
        /// Both keys sit in the Site section, not the Inverter section used by the next group.
        /// </summary>
        internal static V2Setting ACCoupledOnOff => new V2Setting(V2Section.Site, "measuringThirdPartyInverter");
        internal static V2Setting ACCoupledCtNumber => new V2Setting(V2Section.Site, "measuringThirdPartySource");

        /// <summary>
        /// The same property name maps to "SpecialFunctionSwitch" here but to "EnableMPPT4Shadow"
        /// in ESGen2SettingPaths, so the two classes address different settings.
        /// </summary>
        internal static V2Setting ShadowScan => new V2Setting(V2Section.Inverter, "SpecialFunctionSwitch");
        internal static V2Setting SerialNumberActual => new V2Setting(V2Section.Inverter, "SerialNumberActual");

        /// <summary>
        /// Raw string path, like CtFlipSettingPath, rather than a V2Setting.
        /// </summary>
        internal static string GridReferenceCTSettingPath => "v2.meters.grid.GridReferenceCT";
        /// <summary>
        /// Evaluates to "v2.inverter.PowerRampGenerate_WgraPos".
        /// </summary>
        internal static string PowerRampGeneratePath => $"v2.inverter.{PowerRampGenerateKey}";

        /// <summary>
        /// Interpolated on each read. SmartRelayName becomes "v2.relaySettings." followed by the
        /// value of Relay.LoadControlName, and the lines below follow the same pattern.
        /// </summary>
        internal static string SmartRelayName => $"{RelayKey}.{Relay.LoadControlName}";
        internal static string SmartRelayInstalled => $"{RelayKey}.{Relay.LoadControlInstalled}";
        internal static string SmartRelayLoadType => $"{RelayKey}.{Relay.AutoLoadControlType}";
        internal static string SmartRelayEnabled => $"{RelayKey}.{Relay.AutoLoadControlEnabled}";
        internal static string SmartRelaySource => $"{RelayKey}.{Relay.AutoLoadControlSource}";
        internal static string SmartRelayOnTrigger => $"{RelayKey}.{Relay.AutoLoadControlOnTrigger}";
        internal static string SmartRelayOnDelay => $"{RelayKey}.{Relay.AutoLoadControlOnDelay}";
        internal static string SmartRelayOffTrigger => $"{RelayKey}.{Relay.AutoLoadControlOffTrigger}";
        internal static string SmartRelayOffDelay => $"{RelayKey}.{Relay.AutoLoadControlOffDelay}";
        internal static string SmartRelayMinRunTime => $"{RelayKey}.{Relay.AutoLoadControlMinRunTime}";
        internal static string SmartRelayMinOffTime => $"{RelayKey}.{Relay.AutoLoadControlMinOffTime}";
        internal static string SmartRelayRunTimeTarget => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeTarget}";
        internal static string SmartRelayRunTimeCompletionTime => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeCompletionTime}";
        internal static string SmartRelayRunTimeUseExcessPower => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeUseExcessPower}";
        internal static string SmartRelayActiveHigh => $"{RelayKey}.{Relay.LoadRelayActiveHigh}";
        internal static string SmartRelayControlMode => $"{RelayKey}.{Relay.LoadControlMode}";
        internal static string SmartRelayTimeZone => $"{RelayKey}.{Relay.LoadControlTimeZone}";
        /// <summary>
        /// Sits directly under "v2", not under RelayKey, although SmartRelayTimeZone above is a
        /// relay path.
        /// </summary>
        internal static string TimeZoneAlias => "v2.TzAlias";

        /// <summary>
        /// Bare key names with no section or prefix, so the caller must supply the location these
        /// names are combined with.
        /// </summary>
        internal static string InverterModeSettingName => "WorkMode";
        internal static string InverterModePowerSettingName => "WorkModePowerW";
        internal static string InverterAllPowerCurveDisableName => "AllPowerCurveDisable";
    }

    /// <summary>
    /// Catalog for the ESGen2 variant with the same base arguments. It adds four relays' paths, a
    /// nominated relay and meter-connect checks. Its obsolete block omits the two export-limit
    /// entries, which here are static and not obsolete.
    /// </summary>
    public class ESGen2SettingPaths : SettingPaths
    {
        #region Members
        /// <summary>
        /// These duplicate the EH1PSettingPaths constants by value but are separate declarations,
        /// so a change must be made in both classes.
        /// </summary>
        internal const string ScheduleSettingsName = "schedules";
        internal const string ScheduleVersionSettingsName = "version";

        internal const string TelemetryPeriodEndUtc = "v2.ems.TelemetryPeriodEndEpochS";

        internal const string PowerRampGenerateKey = "PowerRampGenerate_WgraPos";
        internal const string RelayKey = "v2.relaySettings";

        /// <summary>
        /// Static get-only auto-properties, so they can be assigned only from a static constructor
        /// of this class.
        /// </summary>
        internal static string EnableSiteExportLimitSetting { get; }
        internal static string SiteExportLimitSetting { get; }

        #endregion
        /// <summary>
        /// Identical argument list to EH1PSettingPaths, including the three {0} relay templates.
        /// Keep the two in step by hand.
        /// </summary>
        public ESGen2SettingPaths() : base
            (null,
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
        { }
        /// <summary>
        /// A new list is returned on every read, as in EH1PSettingPaths.
        /// </summary>
        internal static List<string> BandUpdateRates => new List<string> { "v2.ems.TelemetryRate" };

        internal static string DisableAgeingModePath => "v2.ems.DisableAgeingMode";
        internal static V2Setting PowerFactorMinus1To1 => new V2Setting(V2Section.Inverter, "FixedPowerFactor");
        /// <summary>
        /// A raw path here, while EH1PSettingPaths exposes DredSubscribed as an Inverter-section
        /// V2Setting.
        /// </summary>
        internal static string DredSubscribed => "v2.ems.DredConfig";
        internal static string CtFlipSettingPath => "v2.meters.grid.CurrentDirection";



        /// <summary>
        /// Same Constraints keys as EH1PSettingPaths for both the export and the generation limit
        /// groups.
        /// </summary>
        internal static V2Setting ExportLimitType => new V2Setting(V2Section.Constraints, "ExportLimitControlEn");
        internal static V2Setting ExportLimitSoft => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLim");

        internal static V2Setting ExportLimitSoftMax => new V2Setting(V2Section.Constraints, "ExportLimitControlSoftLimMax");

        internal static V2Setting ExportLimitHardMax => new V2Setting(V2Section.Constraints, "ExportLimitControlHardLimMax");

        internal static V2Setting GenLimitType => new V2Setting(V2Section.Constraints, "GenLimitControlEn");

        internal static V2Setting GenLimitSoft => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLim");

        internal static V2Setting GenLimitSoftMax => new V2Setting(V2Section.Constraints, "GenLimitControlSoftLimMax");

        internal static V2Setting GenLimitHardMax => new V2Setting(V2Section.Constraints, "GenLimitControlHardLimMax");

        #region Battery settings

        /// <summary>
        /// Battery keys match EH1PSettingPaths one for one.
        /// </summary>
        internal static V2Setting BatteryProtocol => new V2Setting(V2Section.BatteryManager, "Protocol");
        internal static V2Setting BatteryType => new V2Setting(V2Section.BatteryManager, "BatteryType");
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
        /// Default values match the EH1PSettingPaths set: 80 A module currents and a 53.2 V to 46 V
        /// window.
        /// </summary>
        internal static Ampere BatteryModuleRatedMaxChargeCurrentDefault => new Ampere(80M);
        internal static Ampere BatteryModuleRatedMaxDischargeCurrentDefault => new Ampere(80M);
        internal static Volt BatteryModuleRatedMaxChargeVoltageDefault => new Volt(53.2M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageDefault => new Volt(46M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridDefault => new Volt(46M);


        /// <summary>
        /// The same wider 57.6 V to 43.2 V set as in EH1PSettingPaths.
        /// </summary>
        internal static Volt BatteryModuleRatedMaxChargeVoltageForQuanotiaDefault => new Volt(57.6M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageForQuanotiaDefault => new Volt(43.2M);
        internal static Volt BatteryModuleRatedMinDischargeVoltageOffgridForQuanotiaDefault => new Volt(43.2M);

        internal static decimal BatteryModuleRatedMinSOCDefault => 0.1M;
        internal static decimal BatteryModuleRatedMinSOCOffgridDefault => 0.05M;

        internal static Ampere BatteryInverterRatedMaxChargeCurrentDefault => new Ampere(120M);
        internal static Ampere BatteryInverterRatedMaxDischargeCurrentDefault => new Ampere(120M);
        #endregion
        /// <summary>
        /// Same value as in EH1PSettingPaths.
        /// </summary>
        internal static int TelemetryRateMinSupported => 5;


        /// <summary>
        /// Both keys sit in the Site section, as in EH1PSettingPaths.
        /// </summary>
        internal static V2Setting ACCoupledOnOff => new V2Setting(V2Section.Site, "measuringThirdPartyInverter");
        internal static V2Setting ACCoupledCtNumber => new V2Setting(V2Section.Site, "measuringThirdPartySource");
        #region Site Settings
        /// <summary>
        /// Key "EnableMPPT4Shadow", unlike "SpecialFunctionSwitch" in EH1PSettingPaths.
        /// </summary>
        internal static V2Setting ShadowScan => new V2Setting(V2Section.Inverter, "EnableMPPT4Shadow");
        internal static V2Setting SerialNumberActual => new V2Setting(V2Section.Inverter, "SerialNumberActual");
        #endregion Site Settings

        /// <summary>
        /// Same raw path as in EH1PSettingPaths.
        /// </summary>
        internal static string GridReferenceCTSettingPath => "v2.meters.grid.GridReferenceCT";
        internal static string PowerRampGeneratePath => $"v2.inverter.{PowerRampGenerateKey}";

        internal static string SmartRelayName => $"{RelayKey}.{Relay.LoadControlName}";
        internal static string SmartRelayInstalled => $"{RelayKey}.{Relay.LoadControlInstalled}";
        internal static string SmartRelayLoadType => $"{RelayKey}.{Relay.AutoLoadControlType}";
        internal static string SmartRelayEnabled => $"{RelayKey}.{Relay.AutoLoadControlEnabled}";
        internal static string SmartRelaySource => $"{RelayKey}.{Relay.AutoLoadControlSource}";
        internal static string SmartRelayOnTrigger => $"{RelayKey}.{Relay.AutoLoadControlOnTrigger}";
        internal static string SmartRelayOnDelay => $"{RelayKey}.{Relay.AutoLoadControlOnDelay}";
        internal static string SmartRelayOffTrigger => $"{RelayKey}.{Relay.AutoLoadControlOffTrigger}";
        internal static string SmartRelayOffDelay => $"{RelayKey}.{Relay.AutoLoadControlOffDelay}";
        internal static string SmartRelayMinRunTime => $"{RelayKey}.{Relay.AutoLoadControlMinRunTime}";
        internal static string SmartRelayMinOffTime => $"{RelayKey}.{Relay.AutoLoadControlMinOffTime}";
        internal static string SmartRelayRunTimeTarget => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeTarget}";
        internal static string SmartRelayRunTimeCompletionTime => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeCompletionTime}";
        internal static string SmartRelayRunTimeUseExcessPower => $"{RelayKey}.{Relay.AutoLoadControlDailyRunTimeUseExcessPower}";
        internal static string SmartRelayActiveHigh => $"{RelayKey}.{Relay.LoadRelayActiveHigh}";
        internal static string SmartRelayControlMode => $"{RelayKey}.{Relay.LoadControlMode}";
        internal static string SmartRelayTimeZone => $"{RelayKey}.{Relay.LoadControlTimeZone}";
        /// <summary>
        /// Present only in this class. Relays 1 to 4 each get three paths under RelayKey:
        /// active-high, control mode and installed. That makes twelve properties, followed by the
        /// nominated-relay path.
        /// </summary>
        internal static string SmartRelayRelay1ActiveHigh => $"{RelayKey}.{Relay.Relay1ActiveHigh}";
        internal static string SmartRelayRelay1ControlMode => $"{RelayKey}.{Relay.Relay1ControlMode}";
        internal static string SmartRelayRelay1Installed => $"{RelayKey}.{Relay.Relay1Installed}";
        internal static string SmartRelayRelay2ActiveHigh => $"{RelayKey}.{Relay.Relay2ActiveHigh}";
        internal static string SmartRelayRelay2ControlMode => $"{RelayKey}.{Relay.Relay2ControlMode}";
        internal static string SmartRelayRelay2Installed => $"{RelayKey}.{Relay.Relay2Installed}";
        internal static string SmartRelayRelay3ActiveHigh => $"{RelayKey}.{Relay.Relay3ActiveHigh}";
        internal static string SmartRelayRelay3ControlMode => $"{RelayKey}.{Relay.Relay3ControlMode}";
        internal static string SmartRelayRelay3Installed => $"{RelayKey}.{Relay.Relay3Installed}";
        internal static string SmartRelayRelay4ActiveHigh => $"{RelayKey}.{Relay.Relay4ActiveHigh}";
        internal static string SmartRelayRelay4ControlMode => $"{RelayKey}.{Relay.Relay4ControlMode}";
        internal static string SmartRelayRelay4Installed => $"{RelayKey}.{Relay.Relay4Installed}";
        /// <summary>
        /// Also built from RelayKey and a Relay member.
        /// </summary>
        internal static string SmartRelayLoadControlNominatedRelay => $"{RelayKey}.{Relay.LoadControlNominatedRelay}";
        /// <summary>
        /// Directly under "v2", outside the relay settings.
        /// </summary>
        internal static string TimeZoneAlias => "v2.TzAlias";

        /// <summary>
        /// Bare key names, the same as in EH1PSettingPaths.
        /// </summary>
        internal static string InverterModeSettingName => "WorkMode";
        internal static string InverterModePowerSettingName => "WorkModePowerW";
        internal static string InverterAllPowerCurveDisableName => "AllPowerCurveDisable";

        /// <summary>
        /// MeterConnectCheckFlagPath and MeterTestRuningStatus share the key
        /// "MeterConnectCheckFlag". The first is a raw path under v2.ems and the second an
        /// Inverter-section V2Setting, so they point at different locations.
        /// </summary>
        internal static string MeterConnectCheckFlagPath => "v2.ems.MeterConnectCheckFlag";
        /// <summary>
        /// Inverter-section key with no counterpart in EH1PSettingPaths.
        /// </summary>
        internal static V2Setting MeterConnectStatus => new V2Setting(V2Section.Inverter, "MeterConnectStatus");
        internal static V2Setting MeterTestRuningStatus => new V2Setting(V2Section.Inverter, "MeterConnectCheckFlag");
        /// <summary>
        /// Obsolete instance block. Unlike EH1PSettingPaths, it leaves out the export-limit pair,
        /// which this class declares as static properties.
        /// </summary>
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
