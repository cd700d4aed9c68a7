/*
 * Holds one desired inverter setting as an immutable value that is serialised to JSON under short
 * keys, with Newtonsoft.Json building instances through the constructor. Equality and hashing
 * compare name, value and setting id case-insensitively under the invariant culture and compare
 * the three enums exactly. Weaker checks sit beside equality: IsEquivalent ignores source and id,
 * HasSameTargetAs looks only at the name, and HasPriorityOver ranks two settings that share a
 * name. The name is read as a band path that BandNameParser splits, so a setting can be copied
 * onto another band.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    public class ManagedInverterSettingDesired : System.IEquatable<ManagedInverterSettingDesired>
    {
        [JsonProperty("e")]
        public InverterSettingExecutionType ExecutionType { get; } = InverterSettingExecutionType.Synchronised;
        [JsonProperty("s")]
        public InverterSettingSource Source { get; } = InverterSettingSource.CustomSetting;

        /// <summary>
        /// Newtonsoft.Json deserialises through this constructor and matches each parameter to a
        /// property by name.
        /// </summary>
        [JsonConstructor]
        public ManagedInverterSettingDesired(string name, string value, InverterSettingValueType valueType = InverterSettingValueType.Numeric, InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised, InverterSettingSource source = InverterSettingSource.CustomSetting, string settingId = null)
        {
            Name = name;
            Value = value;
            ValueType = valueType;
            ExecutionType = executionType;
            Source = source;
            SettingId = settingId;
        }

        [JsonProperty("n")]
        public string Name { get; }

        [JsonProperty("v")]
        public string Value { get; }

        [JsonProperty("t")]
        public InverterSettingValueType ValueType { get; }

        [JsonProperty("id")]
        public string SettingId { get; }

        /// <summary>
        /// EqualityComparer.Default makes two nulls equal and treats one null as unequal, so Equals
        /// is never called on a null reference.
        /// </summary>
        public static bool operator ==(ManagedInverterSettingDesired left, ManagedInverterSettingDesired right) => EqualityComparer<ManagedInverterSettingDesired>.Default.Equals(left, right);

        public static bool operator !=(ManagedInverterSettingDesired left, ManagedInverterSettingDesired right) => !(left == right);

        public override bool Equals(object obj) => Equals(obj as ManagedInverterSettingDesired);

        /// <summary>
        /// The other != null check goes through the operator above, which returns false for a
        /// non-null argument compared with null without coming back here. Case is ignored, so name
        /// "Mode" with value "ON" equals name "mode" with value "on".
        /// </summary>
        public bool Equals(ManagedInverterSettingDesired other) => other != null &&
                    string.Compare(Name, other.Name, System.StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    string.Compare(Value, other.Value, System.StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    EqualityComparer<InverterSettingValueType>.Default.Equals(ValueType, other.ValueType) &&
                    EqualityComparer<InverterSettingExecutionType>.Default.Equals(ExecutionType, other.ExecutionType) &&
                    EqualityComparer<InverterSettingSource>.Default.Equals(Source, other.Source) &&
                    string.Compare(SettingId, other.SettingId, System.StringComparison.InvariantCultureIgnoreCase) == 0;

        public override int GetHashCode()
        {
            int hashCode = -664887515;
            // Strings are hashed with the same case-insensitive comparer that Equals uses, and
            // null hashes as 0, so equal instances produce equal hash codes.
            hashCode = hashCode * -1521134295 + (Name == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name));
            hashCode = hashCode * -1521134295 + (Value == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(Value));
            hashCode = hashCode * -1521134295 + ValueType.GetHashCode();
            hashCode = hashCode * -1521134295 + ExecutionType.GetHashCode();
            hashCode = hashCode * -1521134295 + Source.GetHashCode();
            hashCode = hashCode * -1521134295 + (SettingId == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(SettingId));
            return hashCode;
        }

        /// <summary>
        /// Unlike Equals, this leaves out Source and SettingId, so the same setting from two
        /// sources with different ids still counts as equivalent.
        /// </summary>
        public bool IsEquivalent(ManagedInverterSettingDesired other) => other != null &&
                            string.Compare(Name, other.Name, System.StringComparison.InvariantCultureIgnoreCase) == 0 &&
                            string.Compare(Value, other.Value, System.StringComparison.InvariantCultureIgnoreCase) == 0 &&
                            EqualityComparer<InverterSettingValueType>.Default.Equals(ValueType, other.ValueType) &&
                            EqualityComparer<InverterSettingExecutionType>.Default.Equals(ExecutionType, other.ExecutionType);

        public bool HasSameTargetAs(ManagedInverterSettingDesired other) => other != null && string.Compare(Name, other.Name, System.StringComparison.InvariantCultureIgnoreCase) == 0;

        /// <summary>
        /// This holds only when the names match. The lower Source enum value wins, and when the
        /// sources tie, the lower ExecutionType wins. Two identical settings give false in both
        /// directions.
        /// </summary>
        public bool HasPriorityOver(ManagedInverterSettingDesired other)
             => HasSameTargetAs(other) &&
                (Source < other.Source ||
                    (Source == other.Source && ExecutionType < other.ExecutionType));

        public string GetBandName()
            => BandNameParser.ParseBandPath(Name).Item1;

        public string GetPropertyName()
            => BandNameParser.ParseBandPath(Name).Item2;

        /// <summary>
        /// Keeps the value, types, source and id and rebuilds only the name, so property "x" moved
        /// to band "B" gives "B.x".
        /// </summary>
        public ManagedInverterSettingDesired WithDifferentBand(string newBandName)
            => new ManagedInverterSettingDesired(newBandName + "." + GetPropertyName(), Value, ValueType, ExecutionType, Source, SettingId);
    }

}
