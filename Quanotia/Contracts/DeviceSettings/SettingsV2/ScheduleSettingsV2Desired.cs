/*
 * Pairs a schedule version with the dictionary of schedules, both set once by the JsonConstructor.
 * Equality compares the version by value and the dictionary only by reference.
 * ScheduleSettingsV2Reported derives from this class without adding state, so a desired instance
 * and a reported instance with the same version and the same dictionary object compare equal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// The desired schedules of a settings V2 device, keyed by schedule id, with the version that
    /// every schedule change bumps. Schedules compare by reference.
    /// </summary>
    public class ScheduleSettingsV2Desired : IEquatable<ScheduleSettingsV2Desired>
    {
        /// <summary>
        /// Version 0 with a null dictionary; two Defaults compare equal, because two null Schedules
        /// count as equal.
        /// </summary>
        public static ScheduleSettingsV2Desired Default => new ScheduleSettingsV2Desired(0, null);

        [JsonConstructor]
        public ScheduleSettingsV2Desired(int version, ReadOnlyDictionary<string, ScheduleV2Dto> schedules)
        {
            Version = version;
            Schedules = schedules;
        }

        [JsonProperty("version")]
        public int Version { get; }

        [JsonProperty("schedules")]
        public ReadOnlyDictionary<string, ScheduleV2Dto> Schedules { get; }

        public override bool Equals(object obj) => Equals(obj as ScheduleSettingsV2Desired);

        /// <summary>
        /// ReadOnlyDictionary does not override Equals, so the default comparer checks reference
        /// identity. Two schedule sets deserialized separately from identical JSON are therefore
        /// unequal even when every entry matches.
        /// </summary>
        public bool Equals(ScheduleSettingsV2Desired other)
        {
            return other != null &&
                   Version == other.Version &&
                   EqualityComparer<ReadOnlyDictionary<string, ScheduleV2Dto>>.Default.Equals(Schedules, other.Schedules);
        }

        /// <summary>
        /// Hashes Schedules by reference, to match Equals. A null dictionary contributes 0, so
        /// Default always gets the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1338217311;
            hashCode = hashCode * -1521134295 + Version.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<ReadOnlyDictionary<string, ScheduleV2Dto>>.Default.GetHashCode(Schedules);
            return hashCode;
        }
    }
}
