/*
 * Holds the full desired settings document for a device, adding firmware, meter, time-zone alias
 * and schedule sections to the nine sections kept by SettingsV2DesiredBase. JSON comes in through
 * FromJson or FromJObject, which build the object through the constructor marked JsonConstructor.
 * JSON goes out through the two ToHubCompatible methods, which share one settings object. Every
 * section is fixed at construction, and Equals and GetHashCode combine the base comparison with
 * this class's seven extra sections.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Quanotia.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    public sealed class SettingsV2Desired : SettingsV2DesiredBase, IEquatable<SettingsV2Desired>
    {
        /// <summary>
        /// Each constant repeats the JSON key in the JsonProperty attribute of the matching
        /// property, so renaming a key means changing both places.
        /// </summary>
        public const string SchedulesSettingsName = "schedules";
        public const string TimeZoneAliasSettingsName = "TzAlias";
        public const string InverterFirmwareSettingsName = "inverterFirmware";
        public const string CommsFirmwareSettingsName = "commsFirmware";
        public const string MeterFirmwareSettingsName = "meterFirmware";
        public const string MeterSettingsName = "meter";
        public const string MetersSettingsName = "meters";

        /// <summary>
        /// Builds a new instance on every read, with default ems and schedule sections and null for
        /// every other section.
        /// </summary>
        public static SettingsV2Desired Default => new SettingsV2Desired();

        [JsonProperty("inverterFirmware")]
        public FirmwareSettingsV2Desired? InverterFirmwareSettings { get; }

        [JsonProperty("commsFirmware")]
        public FirmwareSettingsV2Desired? CommsFirmwareSettings { get; }

        [JsonProperty("meterFirmware")]
        public FirmwareSettingsV2Desired? MeterFirmwareSettings { get; }

        /// <summary>
        /// Dictionary sections take whatever keys and values the JSON holds. Dictionary does not
        /// override Equals, so two sections count as equal only when both sides hold the same
        /// instance.
        /// </summary>
        [JsonProperty("meter")]
        public Dictionary<string, object> MeterSettings { get; }

        [JsonProperty("meters")]
        public Dictionary<string, object> Meters { get; }

        [JsonProperty("TzAlias")]
        public Dictionary<string, string> TimeZoneAliasSettings { get; }

        [JsonProperty("schedules")]
        public ScheduleSettingsV2Desired ScheduleSettings { get; private set; }

        /// <summary>
        /// The sixteen arguments are passed by position: the ems section and the schedule section
        /// get their Default values, and the other fourteen are null.
        /// </summary>
        public SettingsV2Desired() : this(EmsSettingsV2Desired.Default, null, null, null, null, null, null, ScheduleSettingsV2Desired.Default, null, null, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Only the inverter parameter carries its own JsonProperty attribute, which ties it to the
        /// inverter key. The nine base sections are passed to the base constructor in that
        /// constructor's order, which differs from the order here, so reordering parameters on
        /// either side means checking both argument lists.
        /// </summary>
        [JsonConstructor]
        public SettingsV2Desired(
            EmsSettingsV2Desired emsSettings,
            [JsonProperty("inverter")]
            Dictionary<string, object> inverterSettings,
            FirmwareSettingsV2Desired inverterFirmwareSettings,
            FirmwareSettingsV2Desired commsFirmwareSettings,
            FirmwareSettingsV2Desired meterFirmwareSettings,
            SmartRelaySettingsV2Desired? smartRelaySettings,
            Dictionary<string, string> timeZoneAliasSettings,
            ScheduleSettingsV2Desired scheduleSettings,
            Dictionary<string, object> batteryManagerSettings,
            Dictionary<string, object> battery1ManagerSettings,
            Dictionary<string, object> battery2ManagerSettings,
            Dictionary<string, object> meterSettings,
            Dictionary<string, object> meters,
            Dictionary<string, object> inverterControlSettings,
            Dictionary<string, object> siteSettings,
            Dictionary<string, object> constraints) : base(
            emsSettings,
            inverterSettings,
            smartRelaySettings,
            inverterControlSettings,
            siteSettings,
            batteryManagerSettings,
            battery1ManagerSettings,
            battery2ManagerSettings,
            constraints)
        {
            InverterFirmwareSettings = inverterFirmwareSettings;
            CommsFirmwareSettings = commsFirmwareSettings;
            MeterFirmwareSettings = meterFirmwareSettings;
            MeterSettings = meterSettings;
            Meters = meters;
            TimeZoneAliasSettings = timeZoneAliasSettings;
            ScheduleSettings = scheduleSettings;
        }

        /// <summary>
        /// A copy that shares every section object with the original.
        /// </summary>
        public SettingsV2Desired(SettingsV2Desired s)
            : this(s.EmsSettings, s.InverterSettings, s.InverterFirmwareSettings, s.CommsFirmwareSettings, s.MeterFirmwareSettings,
                s.SmartRelaySettings, s.TimeZoneAliasSettings, s.ScheduleSettings, s.BatteryManagerSettings, s.Battery1ManagerSettings,
                s.Battery2ManagerSettings, s.MeterSettings, s.Meters, s.InverterControlSettings, s.SiteSettings, s.Constraints)
        {
        }


        /// <summary>
        /// For the JSON text null, DeserializeObject returns a null reference rather than an
        /// instance. FromJObject passes a different settings object from Serialization, so the two
        /// entry points are not interchangeable without checking that difference.
        /// </summary>
        public static SettingsV2Desired FromJson(string json)
            => JsonConvert.DeserializeObject<SettingsV2Desired>(json, Serialization.SettingsIgnoreNullsBlueprint);

        public static SettingsV2Desired FromJObject(JObject jObject)
        {
            // A serializer is built from the include-nulls settings object because ToObject takes
            // a JsonSerializer rather than a settings object.
            var serializer = JsonSerializer.Create(Serialization.SettingsIncludeNullsBlueprint);
            return jObject.ToObject<SettingsV2Desired>(serializer);
        }

        /// <summary>
        /// Writes this object's sections directly under the top-level keys given by the
        /// JsonProperty attributes.
        /// </summary>
        public string ToHubCompatibleJson() => JsonConvert.SerializeObject(this, Serialization.SettingsIncludeNullsBlueprint);

        /// <summary>
        /// Serializes the wrapper that DeviceTwinUpdateNode.ReportedOnly builds around this object
        /// rather than the object itself, with the same settings as ToHubCompatibleJson.
        /// </summary>
        public string ToHubCompatibleFullTwinJson() 
            => JsonConvert.SerializeObject(DeviceTwinUpdateNode.ReportedOnly<SettingsV2Desired>(this), Serialization.SettingsIncludeNullsBlueprint);
        
        #region Equatable

        /// <summary>
        /// The as cast turns null, and any object of another type (a plain SettingsV2DesiredBase
        /// included), into null, which the typed overload answers with false.
        /// </summary>
        public override bool Equals(object? obj) => Equals(obj as SettingsV2Desired);
        public bool Equals(SettingsV2Desired? other)
        {
            // base.Equals binds to the typed base overload and compares the nine base sections
            // first. The chain stops at the first section that differs, and each comparer treats
            // two nulls as equal.
            return other != null &&
                   base.Equals(other) &&
                   EqualityComparer<FirmwareSettingsV2Desired?>.Default.Equals(InverterFirmwareSettings, other.InverterFirmwareSettings) &&
                   EqualityComparer<FirmwareSettingsV2Desired?>.Default.Equals(CommsFirmwareSettings, other.CommsFirmwareSettings) &&
                   EqualityComparer<FirmwareSettingsV2Desired?>.Default.Equals(MeterFirmwareSettings, other.MeterFirmwareSettings) &&
                   EqualityComparer<Dictionary<string, object>?>.Default.Equals(MeterSettings, other.MeterSettings) &&
                   EqualityComparer<Dictionary<string, object>?>.Default.Equals(Meters, other.Meters) &&
                   EqualityComparer<Dictionary<string, string>?>.Default.Equals(TimeZoneAliasSettings, other.TimeZoneAliasSettings) &&
                   EqualityComparer<ScheduleSettingsV2Desired>.Default.Equals(ScheduleSettings, other.ScheduleSettings);
        }

        public override int GetHashCode()
        {
            // Starts from a fixed seed, then for each field multiplies the running value by the
            // same constant and adds that field's hash, so the field order changes the result. A
            // null field adds 0, because EqualityComparer.Default returns 0 for null.
            var hashCode = 1207578666;
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Desired?>.Default.GetHashCode(InverterFirmwareSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Desired?>.Default.GetHashCode(CommsFirmwareSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Desired?>.Default.GetHashCode(MeterFirmwareSettings);
            // SmartRelaySettings also enters through base.GetHashCode, so it is folded in twice.
            // Equal objects still get equal hashes, because Equals checks this section in the base
            // comparison.
            hashCode = hashCode * -1521134295 + EqualityComparer<SmartRelaySettingsV2Desired?>.Default.GetHashCode(SmartRelaySettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>?>.Default.GetHashCode(MeterSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, object>?>.Default.GetHashCode(Meters);
            hashCode = hashCode * -1521134295 + EqualityComparer<Dictionary<string, string>?>.Default.GetHashCode(TimeZoneAliasSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<ScheduleSettingsV2Desired>.Default.GetHashCode(ScheduleSettings);
            return hashCode;
        }

        #endregion
    }
}
