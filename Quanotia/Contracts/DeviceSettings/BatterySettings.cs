/*
 * Holds the battery settings a device reports, compares them by value, and lists where they differ
 * from a BatteryDesiredSettings. BatteryReportedSettings carries seventeen nullable values. The
 * first seven are fixed at construction, and the override values can also be set afterwards.
 * GetDifferences passes each desired/reported pair, labelled with the property name, through
 * ConfigurationDifference.Add. Add keeps a pair only when a desired value exists and the reported
 * value does not match it. The resulting ConfigurationDifference objects record the name and both
 * values and render them as one line of text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Two instances are equal exactly when all seventeen values match, with null matching only
    /// null.
    /// </summary>
    public sealed class BatteryReportedSettings : IEquatable<BatteryReportedSettings>
    {
        public BatteryReportedSettings(
            int? maxOffgridDischargeCurrent,
            int? maxChargeCurrent,
            int? maxDischargeCurrent,
            int? minSoCPercent,
            int? minOffgridSoCPercent,
            decimal? maxChargeVoltage,
            decimal? minDischargeVoltage,
            decimal? chargeVMaxOverride,
            decimal? chargeIMaxOverride,
            decimal? dischargeVMinOverride,
            decimal? dischargeIMaxOverride,
            decimal? soC0to1Override,
            ushort? warningCodeOverride,
            ushort? alarmCodeOverride,
            ushort? statusOverride, 
            decimal? highSoCProtection0to1,
            decimal? highSoCProtectionIA)
        {
            // Arguments are stored as given with no range or consistency checks, so nulls and any
            // numeric value pass straight through.
            MaxOffgridDischargeCurrent = maxOffgridDischargeCurrent;
            MaxChargeCurrent = maxChargeCurrent;
            MaxDischargeCurrent = maxDischargeCurrent;
            MinSoCPercent = minSoCPercent;
            MinOffgridSoCPercent = minOffgridSoCPercent;
            MaxChargeVoltage = maxChargeVoltage;
            MinDischargeVoltage = minDischargeVoltage;
            ChargeVMaxOverride = chargeVMaxOverride;
            ChargeIMaxOverride = chargeIMaxOverride;
            DischargeVMinOverride = dischargeVMinOverride;
            DischargeIMaxOverride = dischargeIMaxOverride;
            SoC0to1Override = soC0to1Override;
            WarningCodeOverride = warningCodeOverride;
            AlarmCodeOverride = alarmCodeOverride;
            StatusOverride = statusOverride;
            HighSoCProtection0to1 = highSoCProtection0to1;
            HighSoCProtectionIA = highSoCProtectionIA;
        }

        [JsonProperty("maxOffgridDischargeCurrent")]
        public int? MaxOffgridDischargeCurrent { get; private set; }

        [JsonProperty("maxChargeCurrent")]
        public int? MaxChargeCurrent { get; private set; }

        [JsonProperty("maxDischargeCurrent")]
        public int? MaxDischargeCurrent { get; private set; }

        /// <summary>
        /// The JSON name here differs from the property name. Payloads must use
        /// "minStateOfChargePercent", so changing this string stops existing JSON from binding to
        /// this property.
        /// </summary>
        [JsonProperty("minStateOfChargePercent")]
        public int? MinSoCPercent { get; private set; }

        /// <summary>
        /// With no name given, the attribute serializes under the property name as written.
        /// </summary>
        [JsonProperty]
        public int? MinOffgridSoCPercent { get; private set; }

        [JsonProperty("maxChargeVoltage")]
        public decimal? MaxChargeVoltage { get; private set; }

        [JsonProperty("minDischargeVoltage")]
        public decimal? MinDischargeVoltage { get; private set; }

        /// <summary>
        /// Unlike the seven values above, the override values have public setters and can change
        /// after construction, which also changes Equals and GetHashCode results.
        /// </summary>
        [JsonProperty]
        public decimal? ChargeVMaxOverride { get; set; }

        [JsonProperty]
        public decimal? ChargeIMaxOverride { get; set; }

        [JsonProperty]
        public decimal? DischargeVMinOverride { get; set; }

        [JsonProperty]
        public decimal? DischargeIMaxOverride { get; set; }

        [JsonProperty]
        public decimal? SoC0to1Override { get; set; }

        [JsonProperty]
        public ushort? WarningCodeOverride { get; set; }

        [JsonProperty]
        public ushort? AlarmCodeOverride { get; set; }

        [JsonProperty]
        public ushort? StatusOverride { get; set; }

        [JsonProperty]
        public decimal? HighSoCProtection0to1 { get; set; }

        [JsonProperty]
        public decimal? HighSoCProtectionIA { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as BatteryReportedSettings);
        }

        /// <summary>
        /// Lifted nullable == treats two nulls as equal and null against a value as unequal.
        /// Decimals compare by value, so 1.0m equals 1.00m.
        /// </summary>
        public bool Equals(BatteryReportedSettings other)
        {
            return other != null &&
                   MaxOffgridDischargeCurrent == other.MaxOffgridDischargeCurrent &&
                   MaxChargeCurrent == other.MaxChargeCurrent &&
                   MaxDischargeCurrent == other.MaxDischargeCurrent &&
                   MinSoCPercent == other.MinSoCPercent &&
                   MinOffgridSoCPercent == other.MinOffgridSoCPercent &&
                   MaxChargeVoltage == other.MaxChargeVoltage &&
                   MinDischargeVoltage == other.MinDischargeVoltage &&
                   ChargeVMaxOverride == other.ChargeVMaxOverride &&
                   ChargeIMaxOverride == other.ChargeIMaxOverride &&
                   DischargeVMinOverride == other.DischargeVMinOverride &&
                   DischargeIMaxOverride == other.DischargeIMaxOverride &&
                   SoC0to1Override == other.SoC0to1Override &&
                   WarningCodeOverride == other.WarningCodeOverride &&
                   AlarmCodeOverride == other.AlarmCodeOverride &&
                   StatusOverride == other.StatusOverride && 
                   HighSoCProtection0to1 == other.HighSoCProtection0to1 && 
                   HighSoCProtectionIA == other.HighSoCProtectionIA;
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by a constant and adds the next field's hash.
            // A null field contributes 0, and field order affects the result. Any field added to
            // Equals needs a matching line here so that equal objects keep equal hashes.
            var hashCode = -2084584535;
            hashCode = hashCode * -1521134295 + MaxOffgridDischargeCurrent.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxChargeCurrent.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxDischargeCurrent.GetHashCode();
            hashCode = hashCode * -1521134295 + MinSoCPercent.GetHashCode();
            hashCode = hashCode * -1521134295 + MinOffgridSoCPercent.GetHashCode();
            hashCode = hashCode * -1521134295 + MaxChargeVoltage.GetHashCode();
            hashCode = hashCode * -1521134295 + MinDischargeVoltage.GetHashCode();
            hashCode = hashCode * -1521134295 + ChargeVMaxOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + ChargeIMaxOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + DischargeVMinOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + DischargeIMaxOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + SoC0to1Override.GetHashCode();
            hashCode = hashCode * -1521134295 + WarningCodeOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + AlarmCodeOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + StatusOverride.GetHashCode();
            hashCode = hashCode * -1521134295 + HighSoCProtection0to1.GetHashCode();
            hashCode = hashCode * -1521134295 + HighSoCProtectionIA.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// desired is dereferenced for every field, so it must not be null. The list holds
        /// differences in the order of the calls below. For example, a desired MaxChargeCurrent of
        /// 50 with nothing reported yields one entry printing "MaxChargeCurrent 50 vs null".
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(BatteryDesiredSettings desired)
        {
            var result = new List<ConfigurationDifference>();

            ConfigurationDifference.Add(result, nameof(MaxOffgridDischargeCurrent), desired.MaxOffgridDischargeCurrent, MaxOffgridDischargeCurrent);
            ConfigurationDifference.Add(result, nameof(MaxChargeCurrent), desired.MaxChargeCurrent, MaxChargeCurrent);
            ConfigurationDifference.Add(result, nameof(MaxDischargeCurrent), desired.MaxDischargeCurrent, MaxDischargeCurrent);
            ConfigurationDifference.Add(result, nameof(MinSoCPercent), desired.MinSoCPercent, MinSoCPercent);
            ConfigurationDifference.Add(result, nameof(MinOffgridSoCPercent), desired.MinOffgridSoCPercent, MinOffgridSoCPercent);
            ConfigurationDifference.Add(result, nameof(MaxChargeVoltage), desired.MaxChargeVoltage, MaxChargeVoltage);
            ConfigurationDifference.Add(result, nameof(MinDischargeVoltage), desired.MinDischargeVoltage, MinDischargeVoltage);
            ConfigurationDifference.Add(result, nameof(ChargeVMaxOverride), desired.ChargeVMaxOverride, ChargeVMaxOverride);
            ConfigurationDifference.Add(result, nameof(ChargeIMaxOverride), desired.ChargeIMaxOverride, ChargeIMaxOverride);
            ConfigurationDifference.Add(result, nameof(DischargeVMinOverride), desired.DischargeVMinOverride, DischargeVMinOverride);
            ConfigurationDifference.Add(result, nameof(DischargeIMaxOverride), desired.DischargeIMaxOverride, DischargeIMaxOverride);
            ConfigurationDifference.Add(result, nameof(SoC0to1Override), desired.SoC0to1Override, SoC0to1Override);
            ConfigurationDifference.Add(result, nameof(WarningCodeOverride), desired.WarningCodeOverride, WarningCodeOverride);
            ConfigurationDifference.Add(result, nameof(AlarmCodeOverride), desired.AlarmCodeOverride, AlarmCodeOverride);
            ConfigurationDifference.Add(result, nameof(StatusOverride), desired.StatusOverride, StatusOverride);
            ConfigurationDifference.Add(result, nameof(HighSoCProtection0to1), desired.HighSoCProtection0to1, HighSoCProtection0to1);
            ConfigurationDifference.Add(result, nameof(HighSoCProtectionIA), desired.HighSoCProtectionIA, HighSoCProtectionIA);

            return result;
        }
    }

    /// <summary>
    /// Immutable record of one setting whose desired value is not matched by the reported value.
    /// Both values are held as object, so value types arrive boxed.
    /// </summary>
    public class ConfigurationDifference
    {
        public ConfigurationDifference(string settingName, object desiredValue, object reportedValue)
        {
            SettingName = settingName;
            DesiredValue = desiredValue;
            ReportedValue = reportedValue;
        }

        public string SettingName { get; private set; }
        public object DesiredValue { get; private set; }
        public object ReportedValue { get; private set; }

        /// <summary>
        /// A null value prints as the word null, e.g. "MaxChargeCurrent 50 vs null".
        /// </summary>
        public override string ToString() =>
            $"{SettingName} {DesiredValue ?? "null"} vs {ReportedValue ?? "null"}";

        /// <summary>
        /// Appends to the caller's list rather than returning a result, so one list can collect
        /// differences from many calls.
        /// </summary>
        public static void Add(List<ConfigurationDifference> differences, string name, object desired, object reported)
        {
            // No desired value means there is nothing to enforce, so a reported value of any kind
            // is accepted.
            if (desired == null)
                return;

            // Equals on boxed values compares type as well as value, so a boxed int 5 does not
            // equal a boxed decimal 5 and would be recorded as a difference.
            if (reported != null && reported.Equals(desired))
                return;

            // Reached when the reported value is null or differs, e.g. desired 5 and reported 3
            // gives "Name 5 vs 3".
            differences.Add(new ConfigurationDifference(name, desired, reported));
        }
    }
}
