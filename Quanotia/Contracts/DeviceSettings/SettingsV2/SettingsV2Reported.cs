using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Quanotia.Extensions;
using Quanotia.Utils;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    public sealed class SettingsV2Reported : IEquatable<SettingsV2Reported>
    {
        /// <summary>
        /// Every block starts null. The constructor then turns the dictionary blocks, except meters
        /// and constraints, into empty ones, and leaves the object blocks and CorrespondingDesired
        /// null.
        /// </summary>
        public SettingsV2Reported() : this(null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null)
        {
        }

        /// <summary>
        /// Deserialization goes through this constructor. Blocks missing from the JSON or given as
        /// null arrive here as null and get the same defaults as a direct call.
        /// </summary>
        [JsonConstructor]
        public SettingsV2Reported(EmsSettingsV2Reported emsSettings,
            ReadOnlyDictionary<string, object> inverterSettings,
            ScheduleSettingsV2Reported scheduleSettings,
            FirmwareSettingsV2Reported inverterFirmwareSettings,
            FirmwareSettingsV2Reported commsFirmwareSettings,
            FirmwareSettingsV2Reported meterFirmwareSettings,
            long? correspondingDesired,
            SmartRelaySettingsV2Reported smartRelaySettings,
            Dictionary<string, string> timeZoneAliasSettings,
            ReadOnlyDictionary<string, object> batteryManager,
            ReadOnlyDictionary<string, object> battery1Manager,
            ReadOnlyDictionary<string, object> battery2Manager,
            ReadOnlyDictionary<string, object> batteryStack,
            ReadOnlyDictionary<string, object> meterSettings,
            ReadOnlyDictionary<string, object> meters,
            ReadOnlyDictionary<string, object> siteSettings,
            ReadOnlyDictionary<string, object> constraints)
        {
            EmsSettings = emsSettings;
            // Defaulting to an empty dictionary lets Equals and GetHashCode read .Values without a
            // null check. These blocks are never null after construction.
            InverterSettings = inverterSettings ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            ScheduleSettings = scheduleSettings;
            InverterFirmwareSettings = inverterFirmwareSettings;
            CommsFirmwareSettings = commsFirmwareSettings;
            MeterFirmwareSettings = meterFirmwareSettings;
            CorrespondingDesired = correspondingDesired;
            SmartRelaySettings = smartRelaySettings;
            // The caller's dictionary is stored by reference, so later changes made through either
            // reference show up in this report.
            TimeZoneAliasSettings = timeZoneAliasSettings ?? new Dictionary<string, string>();
            BatteryManager = batteryManager ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            Battery1Manager = battery1Manager ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            Battery2Manager = battery2Manager ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            BatteryStack = batteryStack ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            MeterSettings = meterSettings ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            // Unlike the other dictionary blocks, a null meters block stays null instead of
            // becoming empty. The property initializer is replaced by this assignment, so Meters
            // can be null.
            Meters = meters;
            SiteSettings = siteSettings ?? new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            // Constraints has no fallback either, so it is null whenever no constraints block is
            // passed.
            Constraints = constraints;
        }

        /// <summary>
        /// An empty settings report
        /// </summary>
        public static SettingsV2Reported Default => new SettingsV2Reported();

        /// <summary>
        /// Name of JSON property for Ems block
        /// </summary>
        public const string EmsSettingsName = "ems";

        /// <summary>
        /// Name of JSON property for Inverter block
        /// </summary>
        public const string InverterSettingsName = "inverter";

        /// <summary>
        /// Summary of JSON property for Schedules block
        /// </summary>
        public const string SchedulesSettingsName = "schedules";

        /// <summary>
        /// Name of JSON property for inverter firmware block
        /// </summary>
        public const string InverterFirmwareSettingsName = "inverterFirmware";

        /// <summary>
        /// Name of JSON property for comms firmware block
        /// </summary>
        public const string CommsFirmwareSettingsName = "commsFirmware";

        /// <summary>
        /// Name of JSON property for meter firmware block
        /// </summary>
        public const string MeterFirmwareSettingsName = "meterFirmware";

        /// <summary>
        /// Name of JSON property for the corresponding desired revision
        /// </summary>
        public const string CorrespondingDesiredSettingsName = "correspondingDesired";

        /// <summary>
        /// Name of JSON property for smart relay block
        /// </summary>
        public const string SmartRelaySettingsName = "relaySettings";

        /// <summary>
        /// Name of JSON property for Time Zone aliases
        /// </summary>
        public const string TimeZoneAliasSettingsName = "TzAlias";

        /// <summary>
        /// Name of JSON property for the battery manager block
        /// </summary>
        public const string BatteryManagerSettingsName = "batteryManager";

        /// <summary>
        /// Battery1Manager JSON property for settings block
        /// </summary>
        public const string Battery1ManagerSettingsName = "battery1Manager";

        /// <summary>
        /// Battery2Manager JSON property for settings block
        /// </summary>
        public const string Battery2ManagerSettingsName = "battery2Manager";

        /// <summary>
        /// BatteryStack JSON property for settings block
        /// </summary>
        public const string BatteryStackSettingsName = "batteryStack";

        [JsonProperty(InverterSettingsName)]
        public ReadOnlyDictionary<string, object> InverterSettings { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty(TimeZoneAliasSettingsName)]
        public Dictionary<string, string> TimeZoneAliasSettings { get; } = new Dictionary<string, string>();

        [JsonProperty(BatteryManagerSettingsName)]
        public ReadOnlyDictionary<string, object> BatteryManager { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty(Battery1ManagerSettingsName)]
        public ReadOnlyDictionary<string, object> Battery1Manager { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty(Battery2ManagerSettingsName)]
        public ReadOnlyDictionary<string, object> Battery2Manager { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty(BatteryStackSettingsName)]
        public ReadOnlyDictionary<string, object> BatteryStack { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty("meter")]
        public ReadOnlyDictionary<string, object> MeterSettings { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty("meters")]
        public ReadOnlyDictionary<string, object> Meters { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        [JsonProperty("site")]
        public ReadOnlyDictionary<string, object> SiteSettings { get; } =
            new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());

        /// <summary>
        /// Ems settings.
        /// </summary>
        [JsonProperty(EmsSettingsName)]
        public EmsSettingsV2Reported EmsSettings { get; }

        /// <summary>
        /// Schedules.
        /// </summary>
        [JsonProperty(SchedulesSettingsName)]
        public ScheduleSettingsV2Reported ScheduleSettings { get; }

        /// <summary>
        /// Inverter firmware configuration
        /// </summary>
        [JsonProperty(InverterFirmwareSettingsName)]
        public FirmwareSettingsV2Reported InverterFirmwareSettings { get; }

        /// <summary>
        /// Comms firmware configuration
        /// </summary>
        [JsonProperty(CommsFirmwareSettingsName)]
        public FirmwareSettingsV2Reported CommsFirmwareSettings { get; }

        /// <summary>
        /// Meter firmware configuration
        /// </summary>
        [JsonProperty(MeterFirmwareSettingsName)]
        public FirmwareSettingsV2Reported MeterFirmwareSettings { get; }

        /// <summary>
        /// Smart relay settings
        /// </summary>
        [JsonProperty(SmartRelaySettingsName)]
        public SmartRelaySettingsV2Reported SmartRelaySettings { get; }

        /// <summary>
        /// Revision of Desired properties this Report Corresponds to: "$version" attribute is the revision number of the last Desired update when
        /// this report was generated. Provided changes to settings have some "hysteresis" (i.e. they do not take effect immediately) it is importance
        /// to note that changes as apprent in the report settings may not actually be complete - a potential issue
        /// with hysteresis operation  when applying site export capacity changes.
        /// </summary>
        [JsonProperty(CorrespondingDesiredSettingsName)]
        public long? CorrespondingDesired { get; set; }

        [JsonProperty("constraints")]
        public ReadOnlyDictionary<string, object> Constraints { get; }

        /// <summary>
        /// Deserializes device setting collection from specified json.
        /// </summary>
        public static SettingsV2Reported FromJson(string json)
        {
            return JsonConvert.DeserializeObject<SettingsV2Reported>(json, Serialization.SettingsIncludeNullsBlueprint);
        }

        /// <summary>
        /// Serializes this instance to JSON, include null/default values
        /// </summary>
        public string ToHubCompatibleJson()
        {
            // A dictionary block read as null is written back as an empty object, because the
            // constructor replaced it. Null object blocks, meters and constraints are written as
            // null.
            return JsonConvert.SerializeObject(this, Serialization.SettingsIncludeNullsBlueprint);
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for any other type, so the result is false.
            return Equals(obj as SettingsV2Reported);
        }

        /// <summary>
        /// This combines the same members as Equals, hashing only the values of the dictionary
        /// blocks. Equal reports must keep equal hashes.
        /// CorrespondingDesired has a setter and TimeZoneAliasSettings can be changed in place, so
        /// either change alters the hash of a report already used as a key.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiplications rely on unchecked arithmetic, where overflow wraps instead of
            // throwing.
            var hashCode = 1973365881;
            hashCode = hashCode * -1521134295 + EqualityComparer<EmsSettingsV2Reported>.Default.GetHashCode(EmsSettings);
            hashCode = hashCode * -1521134295 + InverterSettings.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<ScheduleSettingsV2Reported>.Default.GetHashCode(ScheduleSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Reported>.Default.GetHashCode(InverterFirmwareSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Reported>.Default.GetHashCode(CommsFirmwareSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<FirmwareSettingsV2Reported>.Default.GetHashCode(MeterFirmwareSettings);
            hashCode = hashCode * -1521134295 + CorrespondingDesired.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<SmartRelaySettingsV2Reported>.Default.GetHashCode(SmartRelaySettings);
            hashCode = hashCode * -1521134295 + TimeZoneAliasSettings.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + BatteryManager.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + Battery1Manager.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + Battery2Manager.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + BatteryStack.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + MeterSettings.Values.GetSequenceHashCode();
            // Meters and Constraints can be null here, and a null block hashes as zero.
            hashCode = hashCode * -1521134295 + (Meters == null ? 0 : Meters.Values.GetSequenceHashCode());
            hashCode = hashCode * -1521134295 + SiteSettings.Values.GetSequenceHashCode();
            hashCode = hashCode * -1521134295 + (Constraints == null ? 0 : Constraints.Values.GetSequenceHashCode());
            return hashCode;
        }

        /// <summary>
        /// Dictionary blocks are compared by their keys and values in enumeration order. Meters
        /// and Constraints are equal when both are null, or both are present with equal entries.
        /// </summary>
        public bool Equals(SettingsV2Reported other)
        {
            // CorrespondingDesired values are equal when both are null or both hold the same
            // number. A null and a value are unequal.
            return other != null &&
                   EqualityComparer<EmsSettingsV2Reported>.Default.Equals(EmsSettings, other.EmsSettings) &&
                   InverterSettings.SequenceEqual(other.InverterSettings) &&
                   EqualityComparer<ScheduleSettingsV2Reported>.Default.Equals(ScheduleSettings, other.ScheduleSettings) && 
                   EqualityComparer<FirmwareSettingsV2Reported>.Default.Equals(InverterFirmwareSettings, other.InverterFirmwareSettings) && 
                   EqualityComparer<FirmwareSettingsV2Reported>.Default.Equals(CommsFirmwareSettings, other.CommsFirmwareSettings) && 
                   EqualityComparer<FirmwareSettingsV2Reported>.Default.Equals(MeterFirmwareSettings, other.MeterFirmwareSettings) &&
                   CorrespondingDesired == other.CorrespondingDesired && 
                   EqualityComparer<SmartRelaySettingsV2Reported>.Default.Equals(SmartRelaySettings, other.SmartRelaySettings) && 
                   TimeZoneAliasSettings.SequenceEqual(other.TimeZoneAliasSettings) &&
                   BatteryManager.SequenceEqual(other.BatteryManager) &&
                   Battery1Manager.SequenceEqual(other.Battery1Manager) &&
                   Battery2Manager.SequenceEqual(other.Battery2Manager) &&
                   BatteryStack.SequenceEqual(other.BatteryStack) &&
                   MeterSettings.SequenceEqual(other.MeterSettings) &&
                   (Meters == null ? other.Meters == null : other.Meters != null && Meters.SequenceEqual(other.Meters)) &&
                   SiteSettings.SequenceEqual(other.SiteSettings) &&
                   (Constraints == null ? other.Constraints == null : other.Constraints != null && Constraints.SequenceEqual(other.Constraints));
        }
    }
}
