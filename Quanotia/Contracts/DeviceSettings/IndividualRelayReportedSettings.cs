/*
 * Mirrors the relay desired settings for the values a device reports, with the same four nullable
 * fields serialized under the desired class's JSON names. Equality and hashing follow the same
 * field-by-field scheme. An instance never equals a desired-settings object, because the cast in
 * Equals(object) yields null. GetDifferences pairs each reported field with its desired
 * counterpart and passes each pair to ConfigurationDifference.Add under a label for the given
 * relay.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class IndividualRelayReportedSettings : IEquatable<IndividualRelayReportedSettings>
    {
        public IndividualRelayReportedSettings()
        {
        }

        /// <summary>
        /// Copies all four values; r must not be null.
        /// </summary>
        public IndividualRelayReportedSettings(IndividualRelayReportedSettings r)
        {
            this.BaseState = r.BaseState;
            this.Override = r.Override;
            this.Installed = r.Installed;
            this.Name = r.Name;
        }

        public IndividualRelayReportedSettings(bool? baseState, bool? overrides, bool? installed, string name)
        {
            this.BaseState = baseState;
            this.Override = overrides;
            this.Installed = installed;
            this.Name = name;
        }

        public static IndividualRelayDesiredSettings Default => new IndividualRelayDesiredSettings();

        /// <summary>
        /// Reusing the desired class's constants keeps the reported and desired JSON keys
        /// identical.
        /// </summary>
        [JsonProperty(IndividualRelayDesiredSettings.InstalledName)]
        public bool? Installed { get; set; }

        [JsonProperty(IndividualRelayDesiredSettings.BaseStateName)]
        public bool? BaseState { get; set; }

        [JsonProperty(IndividualRelayDesiredSettings.OverrideName)]
        public bool? Override { get; set; }

        [JsonProperty(IndividualRelayDesiredSettings.NameName)]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IndividualRelayReportedSettings);
        }

        public bool Equals(IndividualRelayReportedSettings other)
        {
            return other != null &&
                   this.BaseState == other.BaseState &&
                   this.Override == other.Override &&
                   this.Name == other.Name &&
                   this.Installed == other.Installed;
        }

        /// <summary>
        /// Uses the same seed, multiplier and field order as the desired type, so objects with
        /// equal values hash alike across both classes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -808379646;
            hashCode = (hashCode * -1521134295) + this.BaseState.GetHashCode();
            hashCode = (hashCode * -1521134295) + this.Override.GetHashCode();
            hashCode = (hashCode * -1521134295) + this.Installed.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Name);
            return hashCode;
        }

        /// <summary>
        /// Unlike the constraint version check, this method dereferences desired directly, so
        /// desired must not be null. Labels combine relayId with the property name: relayId 3 gives
        /// "Relay3.BaseState", "Relay3.Override", "Relay3.Installed" and "Relay3.Name", passed in
        /// that order.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(int relayId, IndividualRelayDesiredSettings desired)
        {
            var differences = new List<ConfigurationDifference>();

            ConfigurationDifference.Add(
                differences,
                $"Relay{relayId}.{nameof(this.BaseState)}",
                desired.BaseState,
                this.BaseState);

            ConfigurationDifference.Add(
                differences,
                $"Relay{relayId}.{nameof(this.Override)}",
                desired.Override,
                this.Override);

            ConfigurationDifference.Add(
                differences,
                $"Relay{relayId}.{nameof(this.Installed)}",
                desired.Installed,
                this.Installed);

            ConfigurationDifference.Add(
                differences,
                $"Relay{relayId}.{nameof(this.Name)}",
                desired.Name,
                this.Name);

            return differences;
        }
    }
}
