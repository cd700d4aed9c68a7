/*
 * Describes the state wanted for one relay as four optional values. Public constants fix the JSON
 * property names, which the reported counterpart reuses so both classes serialize under the same
 * keys. Instances compare and hash by value over all four fields, so two objects holding the same
 * values count as equal.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class IndividualRelayDesiredSettings : IEquatable<IndividualRelayDesiredSettings>
    {
        public IndividualRelayDesiredSettings()
        {
        }

        /// <summary>
        /// Copies each field in turn; r must not be null.
        /// </summary>
        public IndividualRelayDesiredSettings(IndividualRelayDesiredSettings r)
        {
            this.BaseState = r.BaseState;
            this.Override = r.Override;
            this.Installed = r.Installed;
            this.Name = r.Name;
        }

        public IndividualRelayDesiredSettings(bool? baseState, bool? overrides, bool? installed, string name)
        {
            this.BaseState = baseState;
            this.Override = overrides;
            this.Installed = installed;
            this.Name = name;
        }

        /// <summary>
        /// Builds a fresh instance with every value null on each read, so a caller can change it
        /// without affecting later reads.
        /// </summary>
        public static IndividualRelayDesiredSettings Default => new IndividualRelayDesiredSettings();

        public const string InstalledName = "installed";

        [JsonProperty(InstalledName)]
        public bool? Installed { get; set; }

        public const string BaseStateName = "base";

        [JsonProperty(BaseStateName)]
        public bool? BaseState { get; set; }

        public const string OverrideName = "override";
        [JsonProperty(OverrideName)]
        public bool? Override { get; set; }

        public const string NameName = "name";
        [JsonProperty(NameName)]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IndividualRelayDesiredSettings);
        }

        public bool Equals(IndividualRelayDesiredSettings other)
        {
            // Nullable bools use lifted equality: null equals null, but null does not equal false.
            // Name uses ordinal string equality.
            return other != null &&
                   this.BaseState == other.BaseState &&
                   this.Override == other.Override &&
                   this.Name == other.Name &&
            this.Installed == other.Installed;
        }

        public override int GetHashCode()
        {
            int hashCode = -808379646;
            hashCode = (hashCode * -1521134295) + this.BaseState.GetHashCode();
            hashCode = (hashCode * -1521134295) + this.Override.GetHashCode();
            hashCode = (hashCode * -1521134295) + this.Installed.GetHashCode();
            // EqualityComparer<string>.Default also hashes a null Name, which keeps hashing in
            // step with Equals.
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Name);
            return hashCode;
        }
    }
}
