using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Reports only which desired schedule version the unit has fully applied.
    /// </summary>
    public sealed class ScheduleReportedSettings : IEquatable<ScheduleReportedSettings>
    {
        /// <summary>
        /// Copies only Version.
        /// </summary>
        public ScheduleReportedSettings(ScheduleReportedSettings s)
            : this(s.Version)
        {
        }

        [JsonConstructor]
        public ScheduleReportedSettings(int version)
        {
            Version = version;
        }

        /// <summary>
        /// When the local schedule is equal to the cloud schedule, we will
        /// report <see cref="ScheduleDesiredSettings"/>.Version here.
        ///
        /// This allows us to tell that setting the desired schedules resulted
        /// in the device being fully synchronised.
        /// </summary>
        public int Version
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ScheduleReportedSettings);
        }

        public bool Equals(ScheduleReportedSettings other)
        {
            // Version is the only field, so two reports with the same version are equal.
            return other != null &&
                   this.Version == other.Version;
        }

        public override int GetHashCode()
        {
            return -1677367089 + this.Version.GetHashCode();
        }

        internal IEnumerable<ConfigurationDifference> GetDifferences(ScheduleDesiredSettings desired)
        {
            var differences = new List<ConfigurationDifference>();

            // The name is a fixed string rather than nameof. A null desired passes null as the
            // desired version.
            ConfigurationDifference.Add(differences, "VersionOfSchedules", desired?.Version, this.Version);
            return differences;
        }
    }
}
