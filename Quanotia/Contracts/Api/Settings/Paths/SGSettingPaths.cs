/*
 * Holds the setting paths for the SG device family, whose full paths all begin with v2. The
 * constructor passes null for the battery and third party CT paths, so those base properties are
 * null for this family. Many values are kept as bare names, and getters build the full path by
 * prefixing v2.inverter., so a name and its path stay consistent. Constants cover power factor,
 * DRED, firmware update, shadow scan, schedules and inverter control, and the smart relay paths
 * are constant getters.
 */
using System;
namespace Quanotia.Contracts.Api.Settings.Paths
{
    public class SGSettingPaths : SettingPaths
    {
        /// <summary>
        /// Bare key. The full path on the next line ends with it.
        /// </summary>
        public const string PowerFactorMinus1To1Key = "PowerFactorSetting";
        public const string PowerFactorSetting = "v2.inverter.PowerFactorSetting";

        public const string DredSubscribedKey = "DREDSubscribed";
        public const string DredSubscribedSetting = "v2.inverter.DREDSubscribed";

        //relay
        public const string RelayKey = "v2.relaySettings";
        public const string PowerRampGenerateKey = "PowerRampGenerate_WgraPos";

        /// <summary>
        /// These four paths all sit under v2.emsFirmware and describe one firmware update: the
        /// version, where to fetch it, how many attempts to make and the interval between attempts.
        /// </summary>
        public const string InverterSoftwareVersion = "v2.emsFirmware.version";
        public const string InverterSoftwareUrl = "v2.emsFirmware.url";
        public const string InverterSoftwareMaxAttempts = "v2.emsFirmware.maxAttempts";
        public const string InverterSoftwareAttemptInterval = "v2.emsFirmware.attemptInterval";

        public const string EnableShadowScanSetting = "v2.inverter.MPPTShadowScanningEnable";
        public const string SchedulesSchedulesSetting = "v2.schedules.schedules";

        public const string InverterControlName = "InverterControl";
        /// <summary>
        /// The concatenation of two constants is done at compile time, giving
        /// v2.inverter.InverterControl.
        /// </summary>
        public const string InverterControl = "v2.inverter." + InverterControlName;
        public const bool InverterControlDefault = false;

        [Obsolete("Do NOT use, as apart from not changing anything on the inverter, this causes InverterSettingsUnknownKey errors in telemetry.")]
        public const string PowerChangeRateKey = "PowerChangeRate";
        /// <summary>
        /// A new list is built on each read, so a caller that changes it does not affect others.
        /// </summary>
        public static System.Collections.Generic.List<string> BandUpdateRates => new System.Collections.Generic.List<string>
            {
                "v2.ems.TelemetryRate"
            };

        /// <summary>
        /// The arguments are positional in SettingPaths order. The six nulls fill the battery
        /// slots, and the null before site fills the third party CT slot, so code that reads those
        /// base properties for this family gets null. The relay templates use the {0} composite
        /// format placeholder inside the key itself, as in v2.ems.Relay{0}Name.
        /// </summary>
        public SGSettingPaths() : base("v2.inverter.ExportLimitControlEn", "v2.inverter.ExportLimitControlSoftLim", "v2.ems.GridProfileId", "v2.ems.GridProfileCorrelationId", null, null, null, null, null, null, "v2.ems.Relay{0}Name", "v2.ems.Relay{0}Installed", "v2.inverter.Relay{0}Active", null, "site")
        {
            CtFlipSetting = "v2.inverter.CurrentDirection";
            TelemetryPeriodEndUtc = "v2.ems.TelemetryPeriodEndEpochS";
            GridReferenceCT = "v2.inverter.GridReferenceCT";
            ModelName = "v2.inverter.InverterModel";
            SerialNumber = "v2.inverter.InverterSN";
            InverterFirmware = "v2.inverter.InverterFirmwareVersion";

            // Bare names. The getters below prefix them to form full paths, so renaming one here
            // changes both its name and its path.
            ExportLimitControlEnName = "ExportLimitControlEn";
            ExportLimitControlHardLimName = "ExportLimitControlHardLim";
            ExportLimitControlSoftLimName = "ExportLimitControlSoftLim";
            GenLimitControlEnName = "GenLimitControlEn";
            GenLimitControlHardLimName = "GenLimitControlHardLim";
            GenLimitControlSoftLimName = "GenLimitControlSoftLim";
        }

        public string CtFlipSetting { get; }
        public string TelemetryPeriodEndUtc { get; }
        public string SerialNumber { get; }
        public string GridReferenceCT { get; }
        public string ModelName { get; }
        public string InverterFirmware { get; }

        /// <summary>
        /// For example, ExportLimitControlEnName gives v2.inverter.ExportLimitControlEn, the same
        /// string passed to the base as EnableSiteExportLimitSetting. ExportLimitControlSoftLim
        /// likewise equals the base SiteExportLimitSetting.
        /// </summary>
        public string ExportLimitControlEn => $"v2.inverter.{ExportLimitControlEnName}";
        public string ExportLimitControlHardLim => $"v2.inverter.{ExportLimitControlHardLimName}";

        public string ExportLimitControlSoftLim => $"v2.inverter.{ExportLimitControlSoftLimName}";

        public string GenLimitControlEn => $"v2.inverter.{GenLimitControlEnName}";
        public string GenLimitControlHardLim => $"v2.inverter.{GenLimitControlHardLimName}";

        public string GenLimitControlSoftLim => $"v2.inverter.{GenLimitControlSoftLimName}";

        /// <summary>
        /// Built from the constant PowerRampGenerateKey, not from a constructor-set name, giving
        /// v2.inverter.PowerRampGenerate_WgraPos.
        /// </summary>
        public string PowerRampGeneratePath => $"v2.inverter.{PowerRampGenerateKey}";
        [Obsolete("Do NOT use, as apart from not changing anything on the inverter, this causes InverterSettingsUnknownKey errors in telemetry.")]
        public string PowerChangeRatePath => $"v2.inverter.{PowerChangeRateKey}";

        public string ExportLimitControlEnName { get; }
        public string ExportLimitControlHardLimName { get; }

        public string ExportLimitControlSoftLimName { get; }
        public string GenLimitControlEnName { get; }
        public string GenLimitControlHardLimName { get; }
        public string GenLimitControlSoftLimName { get; }
        #region SmartRelay Settings
        /// <summary>
        /// The same smart relay settings as the Ross family but under v2.relaySettings, which is
        /// the value of RelayKey. Unlike Ross there is no nominated relay path here.
        /// </summary>
        public string SmartRelayName => "v2.relaySettings.loadControlName";
        public string SmartRelayInstalled => "v2.relaySettings.loadControlInstalled";
        public string SmartRelayLoadType => "v2.relaySettings.autoLoadControlType";
        public string SmartRelayEnabled => "v2.relaySettings.autoLoadControlEnabled";
        public string SmartRelaySource => "v2.relaySettings.autoLoadControlSource";

        public string SmartRelayOnTrigger => "v2.relaySettings.autoLoadControlOnTrigger";
        public string SmartRelayOnDelay => "v2.relaySettings.autoLoadControlOnDelay";

        public string SmartRelayOffTrigger => "v2.relaySettings.autoLoadControlOffTrigger";
        public string SmartRelayOffDelay => "v2.relaySettings.autoLoadControlOffDelay";

        public string SmartRelayMinRunTime => "v2.relaySettings.autoLoadControlMinRunTime";
        public string SmartRelayMinOffTime => "v2.relaySettings.autoLoadControlMinOffTime";
        public string SmartRelayRunTimeTarget => "v2.relaySettings.autoLoadControlDailyRunTimeTarget";
        public string SmartRelayRunTimeCompletionTime => "v2.relaySettings.autoLoadControlDailyRunTimeCompletionTime";
        public string SmartRelayRunTimeUseExcessPower => "v2.relaySettings.autoLoadControlDailyRunTimeUseExcessPower";
        public string SmartRelayActiveHigh => "v2.relaySettings.loadRelayActiveHigh";
        public string SmartRelayControlMode => "v2.relaySettings.loadControlMode";
        public string SmartRelayTimeZone => "v2.relaySettings.loadControlTimeZone";
        #endregion
        /// <summary>
        /// Unlike the other paths it carries only the v2 prefix, with no section.
        /// </summary>
        public string TimeZoneAlias => "v2.TzAlias";
    }
}
