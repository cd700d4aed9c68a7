/*
 * Describes a smart relay's load-control settings in two shapes that Json.NET reads and writes: a
 * desired set and a reported set. Both types take their JSON keys from the public string constants
 * on the desired type, so changing a constant's value changes the wire format of both types. Each
 * type has value equality over the same fifteen automatic-control fields, and a hash built from
 * those fields in the same order. The reported type's GetDifferences walks those fifteen fields in
 * pairs against a desired instance. It passes each field's name and values to
 * ConfigurationDifference.Add to build its result list.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    using System;
    using System.Collections.Generic;
    using Quanotia.Contracts.Telemetry;
    using NodaTime;
    using NodaTime.Serialization.JsonNet;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Desired relay settings. Every value is nullable, so any setting can be absent, and Default
    /// shows the case where all 26 constructor arguments are null. Only Name, Installed and
    /// LoadType can change after construction; the constructor fixes every other property.
    /// </summary>
    public sealed class SmartRelaySettingsDesired : IEquatable<SmartRelaySettingsDesired>
    {
        /// <summary>
        /// JSON key constants used by the JsonProperty attributes below and reused by
        /// SmartRelaySettingsReported. A constant's name and its string value do not always match,
        /// for example AutoLoadControlRunTimeTargetName, so trace a key on the wire by its value.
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
        public const string LoadControlNominatedRelay = "loadControlNominatedRelay";
        /// <summary>
        /// Keys for relays 1 to 4, each relay having an active-high flag and a control mode; only
        /// the desired type carries these.
        /// </summary>
        public const string LoadRelay1ActiveHigh = "relay1ActiveHigh";
        public const string LoadRelay1ControlMode = "relay1ControlMode";

        public const string LoadRelay2ActiveHigh = "relay2ActiveHigh";
        public const string LoadRelay2ControlMode = "relay2ControlMode";

        public const string LoadRelay3ActiveHigh = "relay3ActiveHigh";
        public const string LoadRelay3ControlMode = "relay3ControlMode";

        public const string LoadRelay4ActiveHigh = "relay4ActiveHigh";
        public const string LoadRelay4ControlMode = "relay4ControlMode";

        public const string SmartLoadControlDefaultName = "Relay";

        /// <summary>
        /// Json.NET uses this constructor when deserializing, because most properties have no
        /// setter. The copy constructor and Default pass arguments by position in this order, so a
        /// new parameter means updating both. The eight per-relay parameters default to null, so
        /// callers may omit them.
        /// </summary>
        [JsonConstructor]
        public SmartRelaySettingsDesired(
            string name,
            bool? installed,
            SmartRelayLoadType? loadType,
            bool? enabled,
            ushort? source,
            int? onTrigger,
            TimeSpan? onDelay,
            int? offTrigger,
            TimeSpan? offDelay,
            TimeSpan? minRunTime,
            TimeSpan? minOffTime,
            TimeSpan? dailyRunTimeTarget,
            TimeSpan? dailyRunTimeCompletionTime,
            bool? dailyRunTimeUseExcessPower,
            bool? relayActiveHigh,
            SmartRelayMode? mode,
            string timeZoneAlias,
            int?   nominatedRelay,
            bool? relay1ActiveHigh = null,
            SmartRelayMode? relay1ControlMode = null,
            bool? relay2ActiveHigh = null,
            SmartRelayMode? relay2ControlMode = null,
            bool? relay3ActiveHigh = null,
            SmartRelayMode? relay3ControlMode = null,
            bool? relay4ActiveHigh = null,
            SmartRelayMode? relay4ControlMode = null)
        {
            // Values are stored exactly as given, with no checks: nulls, negative TimeSpans and
            // any NominatedRelay number all pass through unchanged.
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
            NominatedRelay = nominatedRelay;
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
        /// Sets only Mode; every other property keeps its default of null, which matches Default
        /// apart from Mode.
        /// </summary>
        public SmartRelaySettingsDesired(SmartRelayMode? mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Forwards all 26 of b's values by position in the main constructor's order. If a
        /// parameter is added there but placed differently here, values land in the wrong
        /// properties, and the compiler cannot catch this where the types line up. A null b throws
        /// NullReferenceException when b.Name is read. Every property is a nullable value type or a
        /// string, so no mutable state is shared with b.
        /// </summary>
        public SmartRelaySettingsDesired(SmartRelaySettingsDesired b) : this(
            b.Name, b.Installed, b.LoadType, b.Enabled, b.Source, b.OnTrigger, b.OnDelay, b.OffTrigger, b.OffDelay,
            b.MinRunTime, b.MinOffTime, b.DailyRunTimeTarget, b.DailyRunTimeCompletionTime,
            b.DailyRunTimeUseExcessPower, b.RelayActiveHigh, b.Mode, b.TimeZoneAlias, b.NominatedRelay,
            b.Relay1ActiveHigh, b.Relay1ControlMode, b.Relay2ActiveHigh, b.Relay2ControlMode, b.Relay3ActiveHigh,
            b.Relay3ControlMode, b.Relay4ActiveHigh, b.Relay4ControlMode)
        { }

        /// <summary>
        /// Expression-bodied, so each read builds a new all-null instance; setting Name, Installed
        /// or LoadType on one result does not affect the next.
        /// </summary>
        public static SmartRelaySettingsDesired Default =>
            new SmartRelaySettingsDesired(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null);

        /// <summary>
        /// Name, Installed and LoadType are the only settable properties, and Equals and
        /// GetHashCode leave them out. Changing them on an instance already held in a hash set or
        /// dictionary therefore does not change its hash.
        /// </summary>
        [JsonProperty(PropertyName = LoadControlName)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = LoadControlInstalledName)]
        public bool? Installed { get; set; }

        [JsonProperty(PropertyName = AutoLoadControlTypeName)]
        public SmartRelayLoadType? LoadType { get; set; }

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

        /// <summary>
        ///     The relay that will be controlled
        /// </summary>
        [JsonProperty(PropertyName = LoadControlNominatedRelay)]
        public int?  NominatedRelay { get; }

        /// <summary>
        /// The eight per-relay properties are serialized but, like Name, Installed and LoadType,
        /// take no part in Equals or GetHashCode, so two instances that differ only here compare
        /// equal.
        /// </summary>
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
        /// The as cast turns null, or an object of any other type, into null, and the typed
        /// overload then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SmartRelaySettingsDesired);
        }

        /// <summary>
        /// Compares the fifteen automatic-control fields with the default comparers. Two nulls are
        /// equal, but a null and a value are not. TimeSpan compares ticks, and TimeZoneAlias
        /// compares ordinally and case-sensitively. The &amp;&amp; chain stops at the first
        /// mismatch. For example, two instances built with the mode-only constructor are equal
        /// exactly when their Mode values are the same member.
        /// </summary>
        public bool Equals(SmartRelaySettingsDesired other)
        {
            return other != null &&
                   EqualityComparer<bool?>.Default.Equals(Enabled, other.Enabled)            &&
                   EqualityComparer<ushort?>.Default.Equals(Source, other.Source)            &&
                   EqualityComparer<int?>.Default.Equals(OnTrigger, other.OnTrigger)         &&
                   EqualityComparer<TimeSpan?>.Default.Equals(OnDelay, other.OnDelay)        &&
                   EqualityComparer<int?>.Default.Equals(OffTrigger, other.OffTrigger)       &&
                   EqualityComparer<TimeSpan?>.Default.Equals(OffDelay, other.OffDelay)      &&
                   EqualityComparer<TimeSpan?>.Default.Equals(MinRunTime, other.MinRunTime)  &&
                   EqualityComparer<TimeSpan?>.Default.Equals(MinOffTime, other.MinOffTime)  &&
                   EqualityComparer<TimeSpan?>.Default.Equals(DailyRunTimeTarget, other.DailyRunTimeTarget) &&
                   EqualityComparer<TimeSpan?>.Default.Equals(DailyRunTimeCompletionTime, other.DailyRunTimeCompletionTime) &&
                   EqualityComparer<bool?>.Default.Equals(DailyRunTimeUseExcessPower, other.DailyRunTimeUseExcessPower) &&
                   EqualityComparer<bool?>.Default.Equals(RelayActiveHigh, other.RelayActiveHigh) &&
                   EqualityComparer<SmartRelayMode?>.Default.Equals(Mode, other.Mode) &&
                   EqualityComparer<string>.Default.Equals(TimeZoneAlias, other.TimeZoneAlias)   &&
                   EqualityComparer<int?>.Default.Equals(NominatedRelay, other.NominatedRelay);
        }

        /// <summary>
        /// Combines the same fifteen fields that Equals compares, so equal instances always get
        /// equal hashes. Starting from the seed, each step multiplies the running value by
        /// -1521134295 and adds the field's hash; a null field adds 0. For Default, every step adds
        /// 0, so its hash depends only on the seed and the multiplier. The products overflow int
        /// and rely on wrapping in C#'s default unchecked context; a checked build would throw
        /// OverflowException. Reordering lines changes the values but not their agreement with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 593015419;
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(Enabled);
            hashCode     = hashCode * -1521134295 + EqualityComparer<ushort?>.Default.GetHashCode(Source);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(OnTrigger);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(OnDelay);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(OffTrigger);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(OffDelay);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MinRunTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MinOffTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(DailyRunTimeTarget);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(DailyRunTimeCompletionTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DailyRunTimeUseExcessPower);
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(RelayActiveHigh);
            hashCode     = hashCode * -1521134295 + EqualityComparer<SmartRelayMode?>.Default.GetHashCode(Mode);
            hashCode     = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TimeZoneAlias);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(NominatedRelay);
            return hashCode;
        }
    }
    /// <summary>
    /// Settings as reported, holding only the fifteen automatic-control fields that the desired
    /// type compares. It has no Name, Installed, LoadType or per-relay values, and every property
    /// is get-only.
    /// </summary>
    public sealed class SmartRelaySettingsReported : IEquatable<SmartRelaySettingsReported>
    {
        /// <summary>
        /// Leaves every property null; with no setters, such an instance stays all-null.
        /// </summary>
        public SmartRelaySettingsReported() { }

        /// <summary>
        /// Json.NET uses this constructor when deserializing. Its parameters follow the desired
        /// constructor's order for the shared fields, leaving out the desired-only ones.
        /// </summary>
        [JsonConstructor]
        public SmartRelaySettingsReported(
            bool? enabled,
            ushort? source,
            int? onTrigger,
            TimeSpan? onDelay,
            int? offTrigger,
            TimeSpan? offDelay,
            TimeSpan? minRunTime,
            TimeSpan? minOffTime,
            TimeSpan? dailyRunTimeTarget,
            TimeSpan? dailyRunTimeCompletionTime,
            bool? dailyRunTimeUseExcessPower,
            bool? relayActiveHigh,
            SmartRelayMode? mode,
            string timeZoneAlias,
            int?   nominatedRelay)
        {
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
            NominatedRelay = nominatedRelay;
        }

        /// <summary>
        /// Each key comes from a SmartRelaySettingsDesired constant, so the desired and reported
        /// JSON for the same setting use the same key.
        /// </summary>
        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlEnabledName)]
        public bool? Enabled { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlSourceName)]
        public ushort? Source { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlOnTriggerName)]
        public int? OnTrigger { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlOnDelayName)]
        public TimeSpan? OnDelay { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlOffTriggerName)]
        public int? OffTrigger { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlOffDelayName)]
        public TimeSpan? OffDelay { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlMinRunTimeName)]
        public TimeSpan? MinRunTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlMinOffTimeName)]
        public TimeSpan? MinOffTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlRunTimeTargetName)]
        public TimeSpan? DailyRunTimeTarget { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlRunTimeCompletionTimeName)]
        public TimeSpan? DailyRunTimeCompletionTime { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.AutoLoadControlRunTimeUseExcessPowerName)]
        public bool? DailyRunTimeUseExcessPower { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.LoadControlRelayActiveHighName)]
        public bool? RelayActiveHigh { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.LoadControlModeName)]
        public SmartRelayMode? Mode { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.LoadControlTimeZoneName)]
        public string TimeZoneAlias { get; }

        [JsonProperty(PropertyName = SmartRelaySettingsDesired.LoadControlNominatedRelay)]
        public int? NominatedRelay { get; }

        /// <summary>
        /// As on the desired type, null or an object of another type ends as false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SmartRelaySettingsReported);
        }

        /// <summary>
        /// Uses the same fifteen fields in the same order as GetHashCode and GetDifferences. A
        /// field added to this type belongs in all three to keep equality, hashing and difference
        /// reporting in step.
        /// </summary>
        public bool Equals(SmartRelaySettingsReported other)
        {
            return other != null &&
                   EqualityComparer<bool?>.Default.Equals(Enabled, other.Enabled)            &&
                   EqualityComparer<ushort?>.Default.Equals(Source, other.Source)            &&
                   EqualityComparer<int?>.Default.Equals(OnTrigger, other.OnTrigger)         &&
                   EqualityComparer<TimeSpan?>.Default.Equals(OnDelay, other.OnDelay)        &&
                   EqualityComparer<int?>.Default.Equals(OffTrigger, other.OffTrigger)       &&
                   EqualityComparer<TimeSpan?>.Default.Equals(OffDelay, other.OffDelay)      &&
                   EqualityComparer<TimeSpan?>.Default.Equals(MinRunTime, other.MinRunTime)  &&
                   EqualityComparer<TimeSpan?>.Default.Equals(MinOffTime, other.MinOffTime)  &&
                   EqualityComparer<TimeSpan?>.Default.Equals(DailyRunTimeTarget, other.DailyRunTimeTarget) &&
                   EqualityComparer<TimeSpan?>.Default.Equals(DailyRunTimeCompletionTime, other.DailyRunTimeCompletionTime) &&
                   EqualityComparer<bool?>.Default.Equals(DailyRunTimeUseExcessPower, other.DailyRunTimeUseExcessPower) &&
                   EqualityComparer<bool?>.Default.Equals(RelayActiveHigh, other.RelayActiveHigh) &&
                   EqualityComparer<SmartRelayMode?>.Default.Equals(Mode, other.Mode) &&
                   EqualityComparer<string>.Default.Equals(TimeZoneAlias, other.TimeZoneAlias)   &&
                   EqualityComparer<int?>.Default.Equals(NominatedRelay, other.NominatedRelay);
        }

        /// <summary>
        /// Uses the same seed, multiplier and field order as the desired hash. A desired and a
        /// reported instance with identical shared values therefore get identical hash codes, even
        /// though Equals between the two types returns false.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 593015419;
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(Enabled);
            hashCode     = hashCode * -1521134295 + EqualityComparer<ushort?>.Default.GetHashCode(Source);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(OnTrigger);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(OnDelay);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(OffTrigger);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(OffDelay);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MinRunTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(MinOffTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(DailyRunTimeTarget);
            hashCode     = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(DailyRunTimeCompletionTime);
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DailyRunTimeUseExcessPower);
            hashCode     = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(RelayActiveHigh);
            hashCode     = hashCode * -1521134295 + EqualityComparer<SmartRelayMode?>.Default.GetHashCode(Mode);
            hashCode     = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TimeZoneAlias);
            hashCode     = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(NominatedRelay);
            return hashCode;
        }

        /// <summary>
        /// Pairs each shared field of desired with this instance's value. Each call passes the C#
        /// property name from nameof (for example "Enabled", not the JSON key
        /// "autoLoadControlEnabled"), then the desired value, then the reported value.
        /// ConfigurationDifference.Add decides what enters the list. A null desired throws
        /// NullReferenceException at the first property read. The method is internal, so only code
        /// in the same assembly can call it.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(SmartRelaySettingsDesired desired)
        {
            // A new list for each call; entries appear in the order of the calls below.
            var result = new List<ConfigurationDifference>();

            // Desired-only fields such as Name, LoadType and the per-relay settings have no
            // reported counterpart, so they are never passed here.
            ConfigurationDifference.Add(result, nameof(desired.Enabled),                   desired.Enabled,                   Enabled);
            ConfigurationDifference.Add(result, nameof(desired.Source),                    desired.Source,                    Source);
            ConfigurationDifference.Add(result, nameof(desired.OnTrigger),                 desired.OnTrigger,                 OnTrigger);
            ConfigurationDifference.Add(result, nameof(desired.OnDelay),                   desired.OnDelay,                   OnDelay);
            ConfigurationDifference.Add(result, nameof(desired.OffTrigger),                desired.OffTrigger,                OffTrigger);
            ConfigurationDifference.Add(result, nameof(desired.OffDelay),                  desired.OffDelay,                  OffDelay);
            ConfigurationDifference.Add(result, nameof(desired.MinRunTime),                desired.MinRunTime,                MinRunTime);
            ConfigurationDifference.Add(result, nameof(desired.MinOffTime),                desired.MinOffTime,                MinOffTime);
            ConfigurationDifference.Add(result, nameof(desired.DailyRunTimeTarget),        desired.DailyRunTimeTarget,        DailyRunTimeTarget);
            ConfigurationDifference.Add(result, nameof(desired.DailyRunTimeCompletionTime), desired.DailyRunTimeCompletionTime, DailyRunTimeCompletionTime);
            ConfigurationDifference.Add(result, nameof(desired.DailyRunTimeUseExcessPower), desired.DailyRunTimeUseExcessPower, DailyRunTimeUseExcessPower);
            ConfigurationDifference.Add(result, nameof(desired.RelayActiveHigh),           desired.RelayActiveHigh,           RelayActiveHigh);
            ConfigurationDifference.Add(result, nameof(desired.Mode),                      desired.Mode,                      Mode);
            ConfigurationDifference.Add(result, nameof(desired.TimeZoneAlias),             desired.TimeZoneAlias,             TimeZoneAlias);
            ConfigurationDifference.Add(result, nameof(desired.NominatedRelay),            desired.NominatedRelay,            NominatedRelay);

            // The list is returned even when Add appends nothing, so callers get an empty
            // sequence, never null.
            return result;
        }
    }
}
