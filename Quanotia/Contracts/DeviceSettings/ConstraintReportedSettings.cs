/*
 * Holds the constraint version a device reports and compares instances by that version alone.
 * GetDifferences turns a reported/desired pair into differences for the single
 * "VersionOfConstraints" entry.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    public sealed class ConstraintReportedSettings : IEquatable<ConstraintReportedSettings>
    {
        /// <summary>
        /// Copies only the version; s must not be null.
        /// </summary>
        public ConstraintReportedSettings(ConstraintReportedSettings s) : this(s.Version)
        {
        }

        [JsonConstructor]
        public ConstraintReportedSettings(int version)
        {
            this.Version = version;
        }

        public int Version { get; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ConstraintReportedSettings);
        }

        public bool Equals(ConstraintReportedSettings other)
        {
            return other != null &&
                   this.Version == other.Version;
        }

        public override int GetHashCode()
        {
            int hashCode = -1677367089;
            hashCode = (hashCode * -1677367089) + this.Version.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// A null desired is accepted here: desired?.Version becomes a null int?, which is passed
        /// to ConfigurationDifference.Add beside the reported version.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(ConstraintDesiredSettings desired)
        {
            var result = new List<ConfigurationDifference>();

            ConfigurationDifference.Add(
                result,
                "VersionOfConstraints",
                desired?.Version,
                this.Version);

            return result;
        }
    }
}
