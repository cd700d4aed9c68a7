/*
 * Names the settings V2 relay keys for the settings API by aliasing each one to a constant of
 * SmartRelaySettingsV2Desired, so both sides use the same key text.
 */
using Quanotia.Contracts.DeviceSettings.SettingsV2;

namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Keys of the settings V2 smart relay block ("v2.relaySettings"), the same keys that
    /// SmartRelaySettingsV2Desired reads and writes.
    /// </summary>
    public static class Relay
    {
        /// <summary>
        /// These are const, so their text is copied into any code that uses them when that code
        /// compiles. After a key changes in SmartRelaySettingsV2Desired, other assemblies using
        /// these constants keep the old text until they are rebuilt.
        /// </summary>
        public const string LoadControlName = SmartRelaySettingsV2Desired.LoadControlName;
        public const string LoadControlInstalled = SmartRelaySettingsV2Desired.LoadControlInstalledName;
        public const string AutoLoadControlType = SmartRelaySettingsV2Desired.AutoLoadControlTypeName;
        public const string AutoLoadControlEnabled = SmartRelaySettingsV2Desired.AutoLoadControlEnabledName;
        public const string AutoLoadControlSource = SmartRelaySettingsV2Desired.AutoLoadControlSourceName;
        public const string AutoLoadControlOnTrigger = SmartRelaySettingsV2Desired.AutoLoadControlOnTriggerName;
        public const string AutoLoadControlOnDelay = SmartRelaySettingsV2Desired.AutoLoadControlOnDelayName;
        public const string AutoLoadControlOffTrigger = SmartRelaySettingsV2Desired.AutoLoadControlOffTriggerName;
        public const string AutoLoadControlOffDelay = SmartRelaySettingsV2Desired.AutoLoadControlOffDelayName;
        public const string AutoLoadControlMinRunTime = SmartRelaySettingsV2Desired.AutoLoadControlMinRunTimeName;
        public const string AutoLoadControlMinOffTime = SmartRelaySettingsV2Desired.AutoLoadControlMinOffTimeName;
        /// <summary>
        /// Some local names differ from their source: the DailyRunTime keys map to source names
        /// without Daily, and LoadRelayActiveHigh maps to LoadControlRelayActiveHighName.
        /// </summary>
        public const string AutoLoadControlDailyRunTimeTarget = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeTargetName;
        public const string AutoLoadControlDailyRunTimeCompletionTime = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeCompletionTimeName;
        public const string AutoLoadControlDailyRunTimeUseExcessPower = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeUseExcessPowerName;
        public const string LoadRelayActiveHigh = SmartRelaySettingsV2Desired.LoadControlRelayActiveHighName;
        public const string LoadControlMode = SmartRelaySettingsV2Desired.LoadControlModeName;
        public const string LoadControlTimeZone = SmartRelaySettingsV2Desired.LoadControlTimeZoneName;
        /// <summary>
        /// From this line on, the source constants drop the Name suffix, both
        /// LoadControlNominatedRelay and the per-relay keys.
        /// </summary>
        public const string LoadControlNominatedRelay = SmartRelaySettingsV2Desired.LoadControlNominatedRelay;
        /// <summary>
        /// Each of the four relays has the same three keys (active high, control mode and
        /// installed), so adding a relay means three new lines in this pattern.
        /// </summary>
        public const string Relay1ActiveHigh = SmartRelaySettingsV2Desired.LoadRelay1ActiveHigh;
        public const string Relay1ControlMode = SmartRelaySettingsV2Desired.LoadRelay1ControlMode;
        public const string Relay1Installed = SmartRelaySettingsV2Desired.LoadRelay1Installed;
        public const string Relay2ActiveHigh = SmartRelaySettingsV2Desired.LoadRelay2ActiveHigh;
        public const string Relay2ControlMode = SmartRelaySettingsV2Desired.LoadRelay2ControlMode;
        public const string Relay2Installed = SmartRelaySettingsV2Desired.LoadRelay2Installed;
        public const string Relay3ActiveHigh = SmartRelaySettingsV2Desired.LoadRelay3ActiveHigh;
        public const string Relay3ControlMode = SmartRelaySettingsV2Desired.LoadRelay3ControlMode;
        public const string Relay3Installed = SmartRelaySettingsV2Desired.LoadRelay3Installed;
        public const string Relay4ActiveHigh = SmartRelaySettingsV2Desired.LoadRelay4ActiveHigh;
        public const string Relay4ControlMode = SmartRelaySettingsV2Desired.LoadRelay4ControlMode;
        public const string Relay4Installed = SmartRelaySettingsV2Desired.LoadRelay4Installed;
    }
}
