/*
 * Defines the settings requested for a smart relay load controller and maps each setting to a
 * fixed JSON key through Newtonsoft.Json attributes. Every setting is nullable, so an instance can
 * carry only some settings and leave the rest null. Instances come from the JSON constructor
 * (which the copy constructor and Default also go through), or from two small constructors that
 * set one mode or one numbered relay. Equality and hashing use the same fourteen controller
 * fields, from Enabled to TimeZoneAlias, so two instances that differ only in other fields compare
 * equal and hash alike.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// Sealed and immutable apart from Name, Installed and LoadType, which keep public setters; all
    /// other properties can be set only through a constructor.
    /// </summary>
    public sealed class SmartRelaySettingsV2Desired : IEquatable<SmartRelaySettingsV2Desired>
    {
        /// <summary>
        /// These constants are the JSON property names used by the attributes below, and the
        /// reported-settings class points its attributes at the same constants, so renaming one
        /// changes the wire key for both classes.
        /// </summary>
        public const string LoadControlName = "loadControlName";
        public const string LoadControlInstalledName = "loadControlInstalled";
        public const string AutoLoadControlTypeName = "autoLoadControlType";
        public const string AutoLoadControlEnabledName = "autoLoadControlEnabled";
        public const string AutoLoadControlSourceName = "autoLoadControlSource";
        public const string AutoLoadControlOnTriggerName = "autoLoadControlOnTrigger";
        public const string AutoLoadControlOnDelayName = "autoLoadControlOnDelay";
        public const string AutoLoadControlOffTriggerName = "autoLoadControlOffTrigger";
        public const string AutoLoadControlOffDelayName = "autoLoadControlOffDelay";
        public const string AutoLoadControlMinRunTimeName = "autoLoadControlMinRunTime";
        public const string AutoLoadControlMinOffTimeName = "autoLoadControlMinOffTime";
        public const string AutoLoadControlRunTimeTargetName = "autoLoadControlDailyRunTimeTarget";
        public const string AutoLoadControlRunTimeCompletionTimeName = "autoLoadControlDailyRunTimeCompletionTime";
        public const string AutoLoadControlRunTimeUseExcessPowerName = "autoLoadControlDailyRunTimeUseExcessPower";
        public const string LoadControlRelayActiveHighName = "loadRelayActiveHigh";
        public const string LoadControlModeName = "loadControlMode";
        public const string LoadControlTimeZoneName = "loadControlTimeZone";
        /// <summary>
        /// Keys for the four numbered relays; each relay has its own polarity, control mode and
        /// installed flag, separate from the top-level RelayActiveHigh and Mode keys.
        /// </summary>
        public const string LoadRelay1ActiveHigh = "relay1ActiveHigh";
        public const string LoadRelay1ControlMode = "relay1ControlMode";
        public const string LoadRelay1Installed = "relay1Installed";
        public const string LoadRelay2ActiveHigh = "relay2ActiveHigh";
        public const string LoadRelay2ControlMode = "relay2ControlMode";
        public const string LoadRelay2Installed = "relay2Installed";
        public const string LoadRelay3ActiveHigh = "relay3ActiveHigh";
        public const string LoadRelay3ControlMode = "relay3ControlMode";
        public const string LoadRelay3Installed = "relay3Installed";
        public const string LoadRelay4ActiveHigh = "relay4ActiveHigh";
        public const string LoadRelay4ControlMode = "relay4ControlMode";
        public const string LoadRelay4Installed = "relay4Installed";
        public const string LoadControlNominatedRelay = "loadControlNominatedRelay";
        public const string SmartLoadControlDefaultName = "Relay";

        /// <summary>
        /// Newtonsoft.Json builds instances through this constructor because of the attribute,
        /// since most properties have no setter. The first seventeen parameters are required, and
        /// the per-relay, nominated-relay and relay-installed parameters default to null, so a
        /// caller that passes only seventeen arguments gets all of those fields null.
        /// </summary>
        [JsonConstructor]
        public SmartRelaySettingsV2Desired(string name, bool? installed, SmartRelayLoadType? loadType, bool? enabled,
         ushort? source, int? onTrigger, TimeSpan? onDelay, int? offTrigger, TimeSpan? offDelay, TimeSpan? minRunTime, TimeSpan? minOffTime, TimeSpan? dailyRunTimeTarget, TimeSpan? dailyRunTimeCompletionTime, bool? dailyRunTimeUseExcessPower, bool? relayActiveHigh, SmartRelayMode? mode, string timeZoneAlias,

         bool? relay1ActiveHigh = null, SmartRelayMode? relay1ControlMode = null,
         bool? relay2ActiveHigh = null, SmartRelayMode? relay2ControlMode = null,
         bool? relay3ActiveHigh = null, SmartRelayMode? relay3ControlMode = null,
         bool? relay4ActiveHigh = null, SmartRelayMode? relay4ControlMode = null,
         int? nominatedRelay = null,
         bool? relay1Installed = null, bool? relay2Installed = null, bool? relay3Installed = null, bool? relay4Installed = null)
        {

            // Each argument is stored exactly as given, with no range check and no default, so a
            // null argument leaves its setting null.
            Name = name;
            Installed = installed;
            LoadType = loadType;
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
            NominatedRelay = nominatedRelay;
            Relay1Installed = relay1Installed;
            Relay2Installed = relay2Installed;
            Relay3Installed = relay3Installed;
            Relay4Installed = relay4Installed;
        }

        /// <summary>
        /// Sets only Mode; every other property stays null.
        /// </summary>
        public SmartRelaySettingsV2Desired(SmartRelayMode? mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Requests one numbered relay: its installed flag takes the given value and its control
        /// mode is forced to Auto; every other property, including Name, stays null.
        /// </summary>
        public SmartRelaySettingsV2Desired(string relayName, bool? installed)
        {
            // The match is exact and case-sensitive, so "Relay 1" matches but "relay 1" or
            // "Relay1" does not; any unmatched name, including null, falls through with no case
            // run and leaves every property null.
            switch (relayName)
            {
                case "Relay 1":
                    Relay1Installed = installed;
                    Relay1ControlMode = SmartRelayMode.Auto;
                    break;
                case "Relay 2":
                    Relay2Installed = installed;
                    Relay2ControlMode = SmartRelayMode.Auto;
                    break;
                case "Relay 3":
                    Relay3Installed = installed;
                    Relay3ControlMode = SmartRelayMode.Auto;
                    break;
                case "Relay 4":
                    Relay4Installed = installed;
                    Relay4ControlMode = SmartRelayMode.Auto;
                    break;
            }
        }

        /// <summary>
        /// Copies all thirty values of b into a new instance through the JSON constructor; passing
        /// null for b throws NullReferenceException on the first property read.
        /// </summary>
        public SmartRelaySettingsV2Desired(SmartRelaySettingsV2Desired b)
        : this(b.Name, b.Installed, b.LoadType, b.Enabled, b.Source, b.OnTrigger, b.OnDelay, b.OffTrigger, b.OffDelay, b.MinRunTime, b.MinOffTime, b.DailyRunTimeTarget, b.DailyRunTimeCompletionTime, b.DailyRunTimeUseExcessPower, b.RelayActiveHigh, b.Mode, b.TimeZoneAlias, b.Relay1ActiveHigh, b.Relay1ControlMode, b.Relay2ActiveHigh, b.Relay2ControlMode, b.Relay3ActiveHigh, b.Relay3ControlMode, b.Relay4ActiveHigh, b.Relay4ControlMode, b.NominatedRelay, b.Relay1Installed, b.Relay2Installed, b.Relay3Installed, b.Relay4Installed)
        {
        }

        /// <summary>
        /// Returns a new instance on each read, so changing Name, Installed or LoadType on one
        /// result does not affect later reads.
        /// </summary>
        public static SmartRelaySettingsV2Desired Default
        {
            get
            {
                // Passes null for the seventeen required parameters; the optional ones take their
                // null defaults, so every property of the result is null.
                return new SmartRelaySettingsV2Desired(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
            }
        }

        /// <summary>
        /// Name, Installed and LoadType are the only properties with setters.
        /// </summary>
        [JsonProperty(PropertyName = LoadControlName)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = LoadControlInstalledName)]
        public bool? Installed { get; set; }

        [JsonProperty(PropertyName = AutoLoadControlTypeName)]
        public SmartRelayLoadType? LoadType { get; set; }

        /// <summary>
        /// Get-only: the value can only come from a constructor, which Json.NET reaches through the
        /// attributed one.
        /// </summary>
        [JsonProperty(PropertyName = AutoLoadControlEnabledName)]
        public bool? Enabled { get; }

        [JsonProperty(PropertyName = AutoLoadControlSourceName)]
        public ushort? Source { get; }

        [JsonProperty(PropertyName = AutoLoadControlOnTriggerName)]
        public int? OnTrigger { get; }

        [JsonProperty(PropertyName = AutoLoadControlOnDelayName)]
        public TimeSpan? OnDelay { get; }

        [JsonProperty(PropertyName = AutoLoadControlOffTriggerName)]
        public int? OffTrigger { get; }

        [JsonProperty(PropertyName = AutoLoadControlOffDelayName)]
        public TimeSpan? OffDelay { get; }

        [JsonProperty(PropertyName = AutoLoadControlMinRunTimeName)]
        public TimeSpan? MinRunTime { get; }

        [JsonProperty(PropertyName = AutoLoadControlMinOffTimeName)]
        public TimeSpan? MinOffTime { get; }

        [JsonProperty(PropertyName = AutoLoadControlRunTimeTargetName)]
        public TimeSpan? DailyRunTimeTarget { get; }

        [JsonProperty(PropertyName = AutoLoadControlRunTimeCompletionTimeName)]
        public TimeSpan? DailyRunTimeCompletionTime { get; }

        [JsonProperty(PropertyName = AutoLoadControlRunTimeUseExcessPowerName)]
        public bool? DailyRunTimeUseExcessPower { get; }

        [JsonProperty(PropertyName = LoadControlRelayActiveHighName)]
        public bool? RelayActiveHigh { get; }

        [JsonProperty(PropertyName = LoadControlModeName)]
        public SmartRelayMode? Mode { get; }

        [JsonProperty(PropertyName = LoadControlTimeZoneName)]
        public string TimeZoneAlias { get; }

        [JsonProperty(PropertyName = LoadRelay1ActiveHigh)]
        public bool? Relay1ActiveHigh { get; }

        [JsonProperty(PropertyName = LoadRelay1ControlMode)]
        public SmartRelayMode? Relay1ControlMode { get; }

        [JsonProperty(PropertyName = LoadRelay2ActiveHigh)]
        public bool? Relay2ActiveHigh { get; }

        [JsonProperty(PropertyName = LoadRelay2ControlMode)]
        public SmartRelayMode? Relay2ControlMode { get; }

        [JsonProperty(PropertyName = LoadRelay3ActiveHigh)]
        public bool? Relay3ActiveHigh { get; }

        [JsonProperty(PropertyName = LoadRelay3ControlMode)]
        public SmartRelayMode? Relay3ControlMode { get; }

        [JsonProperty(PropertyName = LoadRelay4ActiveHigh)]
        public bool? Relay4ActiveHigh { get; }

        [JsonProperty(PropertyName = LoadRelay4ControlMode)]
        public SmartRelayMode? Relay4ControlMode { get; }

        /// <summary>
        /// Stored as given with no check that it names one of the four relays.
        /// </summary>
        [JsonProperty(PropertyName = LoadControlNominatedRelay)]
        public int? NominatedRelay { get; }

        [JsonProperty(PropertyName = LoadRelay1Installed)]
        public bool? Relay1Installed { get; }

        [JsonProperty(PropertyName = LoadRelay2Installed)]
        public bool? Relay2Installed { get; }

        [JsonProperty(PropertyName = LoadRelay3Installed)]
        public bool? Relay3Installed { get; }

        [JsonProperty(PropertyName = LoadRelay4Installed)]
        public bool? Relay4Installed { get; }

        /// <summary>
        /// The as cast yields null for a null argument or any other type, and the typed overload
        /// then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SmartRelaySettingsV2Desired);
        }

        public bool Equals(SmartRelaySettingsV2Desired other)
        {
            // Each == on two nullables is the lifted comparison: both null counts as equal, while
            // null against a value, such as Enabled null against false, counts as unequal and
            // makes the whole result false.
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
                   TimeZoneAlias == other.TimeZoneAlias;
        }

        /// <summary>
        /// Folds the same fourteen fields that Equals compares, in the same order, so instances
        /// that Equals treats as equal always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 593015419;
            // Nullable<T>.GetHashCode returns 0 when no value is held, so a null field adds
            // nothing beyond the multiply step.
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
            // Strings need an explicit null check because calling GetHashCode on a null string
            // reference would throw; null contributes 0.
            hashCode = hashCode * -1521134295 + (TimeZoneAlias != null ? TimeZoneAlias.GetHashCode() : 0);
            return hashCode;
        }
    }
}
