/*
 * Holds the relay settings that a device reports back, with the same JSON keys as the
 * desired-settings class so both directions use one key set. It is immutable: every property is
 * get-only and set once by the attributed constructor that Newtonsoft.Json uses. It carries the
 * controller settings and per-relay polarity and mode only, with no name, installed flags, load
 * type or nominated relay. Its equality and hash both cover all twenty-two properties.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// Unlike the desired class, every property here is read-only after construction, so a changed
    /// report needs a new instance.
    /// </summary>
    public sealed class SmartRelaySettingsV2Reported : IEquatable<SmartRelaySettingsV2Reported>
    {

        /// <summary>
        /// The first fourteen parameters are required and the eight per-relay parameters default to
        /// null, so a report built without them has every per-relay field null.
        /// </summary>
        [JsonConstructor]
        public SmartRelaySettingsV2Reported(bool? enabled, ushort? source, decimal? onTrigger, TimeSpan? onDelay, decimal? offTrigger, TimeSpan? offDelay, TimeSpan? minRunTime, TimeSpan? minOffTime, TimeSpan? dailyRunTimeTarget, TimeSpan? dailyRunTimeCompletionTime, bool? dailyRunTimeUseExcessPower, bool? relayActiveHigh, SmartRelayMode? mode, string timeZoneAlias,

            bool? relay1ActiveHigh = null,
            SmartRelayMode? relay1ControlMode = null,
            bool? relay2ActiveHigh = null,
            SmartRelayMode? relay2ControlMode = null,
            bool? relay3ActiveHigh = null,
            SmartRelayMode? relay3ControlMode = null,
            bool? relay4ActiveHigh = null,
            SmartRelayMode? relay4ControlMode = null)
        {
            // Values are stored unchanged with no validation; a null argument leaves that property
            // null.
            Enabled = enabled;
            Source = source;
            OnTrigger = onTrigger;
            OnDelay = onDelay;
            OffTrigger = offTrigger;
            OffDelay = offDelay;
            MinRunTime = minRunTime;
            MinOffTime = minOffTime;
            DailyRunTimeTarget = dailyRunTimeTarget;
            DailyRunTimeCompletionTime = dailyRunTimeCompletionTime;
            DailyRunTimeUseExcessPower = dailyRunTimeUseExcessPower;
            RelayActiveHigh = relayActiveHigh;
            Mode = mode;
            TimeZoneAlias = timeZoneAlias;
            Relay1ActiveHigh = relay1ActiveHigh;
            Relay1ControlMode = relay1ControlMode;
            Relay2ActiveHigh = relay2ActiveHigh;
            Relay2ControlMode = relay2ControlMode;
            Relay3ActiveHigh = relay3ActiveHigh;
            Relay3ControlMode = relay3ControlMode;
            Relay4ActiveHigh = relay4ActiveHigh;
            Relay4ControlMode = relay4ControlMode;
        }

        /// <summary>
        /// Each key is taken from the desired class's constants, so a desired and a reported object
        /// write the same JSON name for the same setting.
        /// </summary>
        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlEnabledName)]
        public bool? Enabled { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlSourceName)]
        public ushort? Source { get; }

        /// <summary>
        /// The triggers are decimal here but int in the desired class, so a reported value such as
        /// 12.5 can be held here while the desired side holds whole numbers only.
        /// </summary>
        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlOnTriggerName)]
        public decimal? OnTrigger { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlOnDelayName)]
        public TimeSpan? OnDelay { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlOffTriggerName)]
        public decimal? OffTrigger { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlOffDelayName)]
        public TimeSpan? OffDelay { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlMinRunTimeName)]
        public TimeSpan? MinRunTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlMinOffTimeName)]
        public TimeSpan? MinOffTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeTargetName)]
        public TimeSpan? DailyRunTimeTarget { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeCompletionTimeName)]
        public TimeSpan? DailyRunTimeCompletionTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.AutoLoadControlRunTimeUseExcessPowerName)]
        public bool? DailyRunTimeUseExcessPower { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadControlRelayActiveHighName)]
        public bool? RelayActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadControlModeName)]
        public SmartRelayMode? Mode { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadControlTimeZoneName)]
        public string TimeZoneAlias { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay1ActiveHigh)]
        public bool? Relay1ActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay1ControlMode)]
        public SmartRelayMode? Relay1ControlMode { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay2ActiveHigh)]
        public bool? Relay2ActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay2ControlMode)]
        public SmartRelayMode? Relay2ControlMode { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay3ActiveHigh)]
        public bool? Relay3ActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay3ControlMode)]
        public SmartRelayMode? Relay3ControlMode { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay4ActiveHigh)]
        public bool? Relay4ActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsV2Desired.LoadRelay4ControlMode)]
        public SmartRelayMode? Relay4ControlMode { get; }

        /// <summary>
        /// Returns false for null or any other type, because the as cast gives null and the typed
        /// overload rejects null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SmartRelaySettingsV2Reported);
        }

        /// <summary>
        /// The per-relay polarity and mode fields are compared as well, so a change to them alone
        /// is detected as a change.
        /// </summary>
        public bool Equals(SmartRelaySettingsV2Reported other)
        {
            // Decimal == compares numeric value, so OnTrigger 12.5 and 12.50 count as equal; as
            // with the other nullables, null against any value such as 0 counts as unequal.
            return other != null &&
                   Enabled == other.Enabled &&
                   Source == other.Source &&
                   OnTrigger == other.OnTrigger &&
                   OnDelay == other.OnDelay &&
                   OffTrigger == other.OffTrigger &&
                   OffDelay == other.OffDelay &&
                   MinRunTime == other.MinRunTime &&
                   MinOffTime == other.MinOffTime &&
                   DailyRunTimeTarget == other.DailyRunTimeTarget &&
                   DailyRunTimeCompletionTime == other.DailyRunTimeCompletionTime &&
                   DailyRunTimeUseExcessPower == other.DailyRunTimeUseExcessPower &&
                   RelayActiveHigh == other.RelayActiveHigh &&
                   Mode == other.Mode &&
                   TimeZoneAlias == other.TimeZoneAlias &&
                   Relay1ActiveHigh == other.Relay1ActiveHigh &&
                   Relay1ControlMode == other.Relay1ControlMode &&
                   Relay2ActiveHigh == other.Relay2ActiveHigh &&
                   Relay2ControlMode == other.Relay2ControlMode &&
                   Relay3ActiveHigh == other.Relay3ActiveHigh &&
                   Relay3ControlMode == other.Relay3ControlMode &&
                   Relay4ActiveHigh == other.Relay4ActiveHigh &&
                   Relay4ControlMode == other.Relay4ControlMode;
        }

        /// <summary>
        /// Uses the same seed and multiplier scheme as the desired class, over the same twenty-two
        /// fields that Equals compares, so equal instances always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 593015419;
            // A null nullable contributes 0 through Nullable<T>.GetHashCode.
            hashCode = hashCode * -1521134295 + Enabled.GetHashCode();
            hashCode = hashCode * -1521134295 + Source.GetHashCode();
            hashCode = hashCode * -1521134295 + OnTrigger.GetHashCode();
            hashCode = hashCode * -1521134295 + OnDelay.GetHashCode();
            hashCode = hashCode * -1521134295 + OffTrigger.GetHashCode();
            hashCode = hashCode * -1521134295 + OffDelay.GetHashCode();
            hashCode = hashCode * -1521134295 + MinRunTime.GetHashCode();
            hashCode = hashCode * -1521134295 + MinOffTime.GetHashCode();
            hashCode = hashCode * -1521134295 + DailyRunTimeTarget.GetHashCode();
            hashCode = hashCode * -1521134295 + DailyRunTimeCompletionTime.GetHashCode();
            hashCode = hashCode * -1521134295 + DailyRunTimeUseExcessPower.GetHashCode();
            hashCode = hashCode * -1521134295 + RelayActiveHigh.GetHashCode();
            hashCode = hashCode * -1521134295 + Mode.GetHashCode();
            // The null check keeps a missing time zone alias from throwing; it adds 0 instead.
            hashCode = hashCode * -1521134295 + (TimeZoneAlias != null ? TimeZoneAlias.GetHashCode() : 0);
            // The per-relay fields are folded in after TimeZoneAlias, so two reports that differ
            // only in one relay's polarity or mode will usually hash differently, matching how
            // Equals treats them.
            hashCode = hashCode * -1521134295 + Relay1ActiveHigh.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay1ControlMode.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay2ActiveHigh.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay2ControlMode.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay3ActiveHigh.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay3ControlMode.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay4ActiveHigh.GetHashCode();
            hashCode = hashCode * -1521134295 + Relay4ControlMode.GetHashCode();
            return hashCode;
        }
    }
}
