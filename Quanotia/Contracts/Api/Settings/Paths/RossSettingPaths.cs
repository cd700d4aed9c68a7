/*
 * Holds the setting paths for the Ross device family. These are dotted strings such as
 * inverter.SiteExportLimitW that name device settings. The constructor hands the shared paths to
 * SettingPaths in a fixed order, then sets the paths only this family has. Smart relay paths are
 * constant getters. Two static helpers decide whether a managed inverter setting is a power rate
 * limit or a power change rate setting. They compare the part of its name after the first dot with
 * keys from RossSettings, V2Settings and DOE11Settings.
 */
using System;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;

namespace Quanotia.Contracts.Api.Settings.Paths
{
    public class RossSettingPaths : SettingPaths
    {
        /// <summary>
        /// Bare key, while PowerFactorSetting below is the full path that contains it.
        /// </summary>
        public const string PowerFactorMinus1To1Key = "PowerFactor";

        public const string PowerFactorSetting = "inverter.PowerFactor";

        public const string DredSubscribedSetting = "dredSubscribed";

        //relay
        public const string RelayKey = "relaySettings";
        public const string EnableShadowScanSetting = "inverter.IsShadowScanEnabled";
        public const string EnabledACCoupledModeSetting = "measuringThirdPartyInverter";

        /// <summary>
        /// A new list is built on each read, so a caller that changes the returned list does not
        /// affect other callers.
        /// </summary>
        public static System.Collections.Generic.List<string> BandUpdateRates => new System.Collections.Generic.List<string>
            {
                "connectivity.TelemetryPeriodInSeconds"
            };

        /// <summary>
        /// The base arguments are positional and must follow the SettingPaths parameter order, so
        /// swapping two strings silently points a property at the wrong setting. The relay
        /// templates hold a {0} composite format placeholder that must be filled before use. This
        /// family passes real battery and third party CT paths, where SGSettingPaths passes null.
        /// </summary>
        public RossSettingPaths() : base("inverter.DoesSiteRequireExportLimit", "inverter.SiteExportLimitW", "inverter.GridProfileId", "inverter.GridProfileCorrelationId", "batteryManager.Manufacturer", "batteryManager.BatteryCount", "inverter.battery.maxChargeCurrent", "inverter.battery.maxDischargeCurrent", "inverter.battery.minStateOfChargePercent", "inverter.battery.MinOffgridSoCPercent", "relays.{0}.name", "relays.{0}.installed", "relays.{0}.base", "thirdPartyExportCt", "site")
        {
            SiteExportLimitTypeSetting = "inverter.SiteExportLimitType";
            // Stored as a bare id with no dotted prefix, unlike the path values around it.
            ExportHardLimitEnableManagedSettingsId = "ExportHardLimitEnable";

            ExportLimitControlHardLimManagedSettingsId = "ExportHardLimitW";
            // Set here rather than in the base class, so only this family exposes an override
            // template. It uses the same {0} placeholder as the base relay templates.
            RelayOverrideSettingTemplate = "relays.{0}.override";

            GenerationLimitTypePath = "inverter.GenLimitControlType";
            GenLimitControlSoftLimPath = "inverter.GenLimitControlSoftLimVA";

            // Holds a full dotted path despite the Name suffix, unlike the Name properties in
            // SGSettingPaths, which hold bare keys.
            GenLimitControlHardLimName= "inverter.GenLimitControlHardLimVA";
        }

        public string SiteExportLimitTypeSetting { get; }
        public string ExportHardLimitEnableManagedSettingsId { get; }

        public string ExportLimitControlHardLimManagedSettingsId { get; }

        public string GenerationLimitTypePath { get; }
        public string GenLimitControlSoftLimPath { get; }
        public string GenLimitControlHardLimName { get; }

#region SmartRelaySettings
        /// <summary>
        /// Expression-bodied getters return the same constant string on every read. All of them
        /// live under the relaySettings prefix, which is the value of RelayKey.
        /// </summary>
        public string SmartRelayName => "relaySettings.loadControlName";
        public string SmartRelayInstalled => "relaySettings.loadControlInstalled";
        public string SmartRelayLoadType => "relaySettings.autoLoadControlType";
        public string SmartRelayEnabled => "relaySettings.autoLoadControlEnabled";
        public string SmartRelaySource => "relaySettings.autoLoadControlSource";

        public string SmartRelayOnTrigger => "relaySettings.autoLoadControlOnTrigger";
        public string SmartRelayOnDelay => "relaySettings.autoLoadControlOnDelay";

        public string SmartRelayOffTrigger => "relaySettings.autoLoadControlOffTrigger";
        public string SmartRelayOffDelay => "relaySettings.autoLoadControlOffDelay";

        public string SmartRelayMinRunTime => "relaySettings.autoLoadControlMinRunTime";
        public string SmartRelayMinOffTime => "relaySettings.autoLoadControlMinOffTime";

        public string SmartRelayRunTimeTarget => "relaySettings.autoLoadControlDailyRunTimeTarget";
        public string SmartRelayRunTimeCompletionTime => "relaySettings.autoLoadControlDailyRunTimeCompletionTime";
        public string SmartRelayRunTimeUseExcessPower => "relaySettings.autoLoadControlDailyRunTimeUseExcessPower";
        public string SmartRelayActiveHigh => "relaySettings.loadRelayActiveHigh";
        public string SmartRelayControlMode => "relaySettings.loadControlMode";
        public string SmartRelayTimeZone => "relaySettings.loadControlTimeZone";
        /// <summary>
        /// Present here but not in SGSettingPaths.
        /// </summary>
        public string SmartRelayNominatedRelay => "relaySettings.loadControlNominatedRelay";
#endregion

        /// <summary>
        /// Bare alias with no prefix. The SG family uses v2.TzAlias instead.
        /// </summary>
        public string TimeZoneAlias => "TzAlias";
        public string RelayOverrideSettingTemplate { get; }

        /// <summary>
        /// Returns false for a null setting. Otherwise it compares the name's text after the first
        /// dot with the power rate limit key of each of the three settings classes. For example
        /// inverter.X gives X, and a.b.c gives b.c, because only the first dot counts.
        /// </summary>
        public static bool IsPowerRateLimitGenerateSetting(ManagedInverterSettingDesired managedSetting)
        {
            if (managedSetting == null)
            {
                return false;
            }

            string name = managedSetting.Name;
            int pos = name.IndexOf('.');
            // This check rejects names with no dot and names that end in their only dot. Either
            // one would leave no suffix, so the method returns false for it.
            if (pos >= 0 && pos < name.Length - 1)
            {
                string type = name.Substring(pos + 1);
                if (type == RossSettings.PowerRateLimitGenerateKey || type == V2Settings.PowerRateLimitGenerateKey || type == DOE11Settings.PowerRateLimitGenerateKey)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Follows the same steps as IsPowerRateLimitGenerateSetting: null gives false, the suffix
        /// after the first dot must be non-empty, and it is compared with the Powerchangerate key
        /// of each of the three settings classes.
        /// </summary>
        public static bool IsPowerRateChangeSetting(ManagedInverterSettingDesired managedSetting)
        {
            if (managedSetting == null)
            {
                return false;
            }

            string name = managedSetting.Name;
            int pos = name.IndexOf('.');
            if (pos >= 0 && pos < name.Length - 1)
            {
                string type = name.Substring(pos + 1);

                if (type == RossSettings.Powerchangerate ||
                    type == V2Settings.Powerchangerate ||
                    type == DOE11Settings.Powerchangerate)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
