/*
 * Extends a desired inverter setting with its observed state on the device: when it was last
 * applied, when it was last processed, and the value currently read back. HasRequiredWork compares
 * the read-back value with the desired value, choosing the comparison by value type. Imprint
 * copies this runtime state over from another instance. Only the applied time is serialized, since
 * JSON ignores the processed time and the current value.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using Newtonsoft.Json;
using Quanotia.Bands;
using Quanotia.Utils;
using NodaTime;

namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    public class ManagedInverterSetting : ManagedInverterSettingDesired
    {
        [JsonConstructor]
        public ManagedInverterSetting(
            string name,
            string value,
            InverterSettingValueType valueType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting,
            string settingId = null,
            Instant? lastAppliedTimeUtc = default(Instant?)
        ) : base(name, value, valueType, executionType, source, settingId)
        {
            // Processed time starts equal to the applied time, because only the applied time is
            // read from JSON.
            LastAppliedTimeUtc = lastAppliedTimeUtc;
            LastProcessedTimeUtc = lastAppliedTimeUtc;
        }

        /// <summary>
        /// A desired setting has no applied time, so both timestamps start out null.
        /// </summary>
        public ManagedInverterSetting(ManagedInverterSettingDesired desired) : this(desired.Name, desired.Value,
            desired.ValueType, desired.ExecutionType, desired.Source, desired.SettingId
        )
        {
        }

        [JsonProperty("applied")]
        public Instant? LastAppliedTimeUtc { get; set; }

        [JsonIgnore] public Instant? LastProcessedTimeUtc { get; set; }

        [JsonIgnore] public string CurrentValue { get; set; }

        public bool SourceEquals(ManagedInverterSetting other)
        {
            // Besides equality as the base type defines it, the two sources must also match.
            return Equals(other) && Source == (other?.Source);
        }

        public void Imprint(ManagedInverterSetting other)
        {
            if (other == null)
                return;
            LastAppliedTimeUtc = other.LastAppliedTimeUtc;
            // Falls back to the other instance's applied time when it has no processed time.
            LastProcessedTimeUtc = other.LastProcessedTimeUtc ?? other.LastAppliedTimeUtc;
            CurrentValue = other.CurrentValue;
        }

        public bool HasRequiredWork()
        {
            // With no read-back value there is nothing to compare, so this reports no work rather
            // than pending work.
            if (CurrentValue == null)
            {
                return false;
            }

            switch (ValueType)
            {
                case InverterSettingValueType.Numeric:
                    // Comparing as decimals makes "10" and "10.0" equal; a string that does not
                    // parse with the invariant culture throws.
                    return decimal.Parse(CurrentValue, CultureInfo.InvariantCulture) !=
                           decimal.Parse(Value, CultureInfo.InvariantCulture);
                case InverterSettingValueType.Boolean:
                    return string.Compare(Value, CurrentValue, StringComparison.OrdinalIgnoreCase) != 0;
                case InverterSettingValueType.Enum:
                    // Spaces are stripped and case is ignored, so "Mode A" matches "modea".
                    return string.Compare(Value.Replace(" ", ""), CurrentValue.Replace(" ", ""), StringComparison.OrdinalIgnoreCase) != 0;
                default:
                    // Every other type needs an exact, case-sensitive match.
                    return string.Compare(Value, CurrentValue, StringComparison.Ordinal) != 0;
            }
        }

        public string MessageForTelemetry()
        {
            // Gives text such as 'Power': '50' (Execution Type: Synchronised, Source:
            // CustomSetting|id7), and the |id part is left out when SettingId is null or empty.
            return $"'{Name}': '{Value}' (Execution Type: {ExecutionType}, Source: {Source}{(string.IsNullOrEmpty(SettingId) ? "" : "|" + SettingId)})";
        }

        public static ManagedInverterSettingDesired BuildInverterDefault(string name, string value,
            InverterSettingValueType valueType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised
        )
        {
            // Builds a desired setting whose source is InverterDefaults and which has no setting
            // id.
            return new ManagedInverterSettingDesired(
                name, value, valueType, executionType, InverterSettingSource.InverterDefaults, null
            );
        }
    }
}
