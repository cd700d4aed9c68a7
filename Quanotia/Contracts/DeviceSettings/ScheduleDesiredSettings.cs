/*
 * Holds the desired schedules keyed by Guid, together with a time zone id, a version and a
 * LocalSync value. WithUpdatedSchedules merges entries into a copy, and equality compares
 * dictionary contents regardless of insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ScheduleDesiredSettings : IEquatable<ScheduleDesiredSettings>
    {
        public const string ScheduleSettingsName = "Schedules";

        /// <summary>
        /// The empty dictionary survives only the parameterless constructor; the other constructors
        /// overwrite it with whatever they receive, null included.
        /// </summary>
        [JsonProperty(ScheduleSettingsName)]
        public Dictionary<Guid, ScheduleInfoDto> Schedules { get; } = new Dictionary<Guid, ScheduleInfoDto>();

        [JsonConstructor]
        public ScheduleDesiredSettings(Dictionary<Guid, ScheduleInfoDto> schedules, string ianaTimeZoneId, int version, int localSync)
        {
            IanaTimeZoneId = ianaTimeZoneId;
            Schedules = schedules;
            Version = version;
            LocalSync = localSync;
        }

        /// <summary>
        /// Passes on the source's dictionary reference, so the copy and the source share one
        /// Schedules dictionary and edits through either show in both.
        /// </summary>
        public ScheduleDesiredSettings(ScheduleDesiredSettings s)
            : this(s.Schedules, s.IanaTimeZoneId, s.Version, s.LocalSync)
        {
        }

        public ScheduleDesiredSettings()
        {
        }

        public static ScheduleDesiredSettings Default => new ScheduleDesiredSettings();

        [JsonProperty]
        public string IanaTimeZoneId { get; private set; }

        [JsonProperty]
        public int Version { get; private set; }

        [JsonProperty]
        public int LocalSync { get; private set; }

        public ScheduleDesiredSettings WithUpdatedSchedules(
            IEnumerable<KeyValuePair<Guid, ScheduleInfoDto>> extras)
        {
            // Copies into a new dictionary first, leaving this instance unchanged. The indexer
            // lets an extra replace an existing entry, and for a key repeated in extras the last
            // value wins.
            var dict = Schedules.ToDictionary(s => s.Key, s => s.Value);
            foreach (var extra in extras)
            {
                dict[extra.Key] = extra.Value;
            }

            var newSchedules = new ScheduleDesiredSettings(dict, IanaTimeZoneId, Version, LocalSync);
            return newSchedules;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ScheduleDesiredSettings);
        }

        public bool Equals(ScheduleDesiredSettings other)
        {
            // With equal counts and unique keys, finding every key of this dictionary in the other
            // with an equal value proves both hold the same pairs. If either side's Schedules is
            // null the result is false, even when both are null.
            var dictionaryEqual = Schedules != null &&
                                  other?.Schedules != null &&
                                  Schedules.Count == other.Schedules.Count &&
                                  Schedules.All(p =>
                                      other.Schedules.ContainsKey(p.Key)
                                          ? EqualityComparer<ScheduleInfoDto>.Default.Equals(
                                              p.Value,
                                              other.Schedules[p.Key])
                                          : false);
            return other != null &&
                   dictionaryEqual &&
                   IanaTimeZoneId == other.IanaTimeZoneId &&
                   Version == other.Version &&
                   LocalSync == other.LocalSync;
        }

        public override int GetHashCode()
        {
            var hashCode = -1263709617;
            // Summing key and value hashes makes the result independent of enumeration order,
            // matching Equals; unchecked keeps the sum from throwing in a checked build.
            hashCode = hashCode * -1521134295 + (Schedules?.Aggregate(0, (acc, p) => unchecked(acc + p.Key.GetHashCode() + p.Value.GetHashCode())) ?? 0);
            hashCode = hashCode * -1521134295 + Version.GetHashCode();
            hashCode = hashCode * -1521134295 + LocalSync.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IanaTimeZoneId);
            return hashCode;
        }
    }
}
