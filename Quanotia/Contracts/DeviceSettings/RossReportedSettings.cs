/*
 * Holds the settings a unit reports back, in one of two shapes chosen by Protocol. The legacy Ross
 * shape has one object per section (battery manager, log levels, inverter, schedules, constraints,
 * connectivity, relays) plus scalar flags, and V2 has a single SettingsV2Reported block. The
 * Protocol setter keeps the two shapes apart by nulling whichever side does not apply. Instances
 * are read and written as JSON with the serializer settings of RossDesiredSettings and compared
 * field by field for equality. GetDifferences sets an instance against a RossDesiredSettings,
 * collecting ConfigurationDifference entries section by section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.DeviceSettings
{
    public sealed class RossReportedSettings
        : IWithCorrespondingDesired<RossDesiredSettings>
        , IEquatable<RossReportedSettings>
    {
        /// <summary>
        /// These names match the JsonProperty names of Protocol, SettingsV2 and
        /// IdOfCorrespondingDesired, so they must change together with those attributes.
        /// </summary>
        public const string ProtocolSettingName = "protocol";
        public const string SettingsV2SectionName = "v2";
        public const string IdOfCorrespondingDesiredSectionName = "idOfCorrespondingDesired";

        /// <summary>
        /// The default device settings (the state it will boot up in if no settings are saved).
        /// </summary>
        public static RossReportedSettings Default => new RossReportedSettings();

        /// <summary>
        /// Built anew on every access, like Default, so callers may modify the result freely. It
        /// goes through the V2 constructor, so every legacy section is null, the version is 0 and
        /// no desired id is set.
        /// </summary>
        public static RossReportedSettings DefaultV2 =>
            new RossReportedSettings(SettingsV2Reported.Default, 0, null);

        /// <summary>
        /// Which protocol the settings on this unit apply to.
        /// </summary>
        [JsonProperty("protocol")]
        public SettingsProtocol Protocol
        {
            get => protocol;
            // Private, so inside this class only the V2 constructor assigns it, besides Json.NET
            // through the JsonProperty attribute. Each assignment runs the clearing below, whereas
            // the field initializer does not.
            private set
            {
                protocol = value;
                // Clearing acts only on members already assigned, and Json.NET assigns members in
                // the order it reads them. A section that appears after "protocol" in the JSON
                // text is kept, while one that appears before it is wiped.
                switch (protocol)
                {
                    // When V2 is active clear out all the old settings
                    case SettingsProtocol.V2:
                        // The V2 branch leaves SiteSettings, SettingsV2,
                        // VersionOfCorrespondingDesired and IdOfCorrespondingDesired as they are.
                        BatteryManagerSettings = null;
                        LogLevelConfig = null;
                        InverterSettings = null;
                        ScheduleSettings = null;
                        ConstraintSettings = null;
                        ConnectivitySettings = null;
                        RelaySettings = null;
                        DredSubscribed = null;
                        MeasuringThirdPartyInverter = null;
                        SerialPortVersion = null;
                        SmartRelaySettings = null;
                        break;
                    // Any non-V2 value, Ross included, drops the V2 block; the legacy sections are
                    // not rebuilt, so they keep whatever they held.
                    default:
                        SettingsV2 = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Settings which apply to protocol version 2.
        /// </summary>
        [JsonProperty("v2")]
        public SettingsV2Reported SettingsV2 { get; private set; }

        /// <summary>
        /// Battery Manager settings.
        /// </summary>
        [JsonProperty("batteryManager")]
        public BatteryManagerReportedSettings BatteryManagerSettings { get; set; }

        /// <summary>
        /// Verbosity of debug logs sent to a debug service for each module in the firmware.
        /// </summary>
        [JsonProperty("logLevels")]
        public LogLevelConfig LogLevelConfig { get; set; }

        /// <summary>
        /// Inverter settings.
        /// </summary>
        [JsonProperty("inverter")]
        public InverterReportedSettings InverterSettings { get; set; }

        /// <summary>
        /// Schedule settings.
        /// </summary>
        [JsonProperty("schedules")]
        public ScheduleReportedSettings ScheduleSettings { get; set; }

        /// <summary>
        /// Constraint settings.
        /// </summary>
        [JsonProperty("constraints")]
        public ConstraintReportedSettings ConstraintSettings { get; set; }

        /// <summary>
        /// Wifi settings.
        /// </summary>
        [JsonProperty("connectivity")]
        public ConnectivityReportedSettings ConnectivitySettings { get; set; }

        /// <summary>
        /// Relay output settings.
        /// </summary>
        [JsonProperty("relays")]
        public RelayReportedSettings RelaySettings { get; set; }

        /// <summary>
        /// True when this unit has a DRED subscription published.
        /// </summary>
        [JsonProperty("dredSubscribed")]
        public bool? DredSubscribed { get; set; }

        /// <summary>
        /// True when the unit should measuring the EHE set pack as a 3rd party inverter.
        /// </summary>
        [JsonProperty("measuringThirdPartyInverter")]
        public bool? MeasuringThirdPartyInverter { get; set; }

        /// <summary>
        /// The serial port the unit is connected to.
        /// </summary>
        [JsonProperty("serialPortVersion")]
        public int? SerialPortVersion { get; set; }

        /// <summary>
        /// Site settings are not touched by the Protocol setter and are compared through
        /// SettingsComparer in GetDifferences. They are not mixed into GetHashCode.
        /// </summary>
        [JsonProperty("site")]
        public SiteReportedSettings SiteSettings { get; set; }

        /// <summary>
        /// The settings version of the corresponding desired settings.
        /// To ensure that the comparison of reported vs desired settings is correct, make sure to get
        /// the desired settings version before reported settings and pass both settings to the comparison function.
        /// </summary>
        [JsonProperty("versionOfCorrespondingDesired")]
        public long VersionOfCorrespondingDesired { get; set; }

        /// <summary>
        /// id of the corresponding desired settings.
        /// </summary>
        [JsonProperty("idOfCorrespondingDesired")]
        public string IdOfCorrespondingDesired { get; set; }

        /// <summary>
        /// Serialized as "relaySettings", a JSON name distinct from RelaySettings ("relays"); the
        /// two properties hold separate objects.
        /// </summary>
        [JsonProperty("relaySettings")]
        public SmartRelaySettingsReported SmartRelaySettings { get; set; }

        /// <summary>
        /// Starts as Ross. Because the initializer bypasses the setter, the legacy constructor
        /// neither clears anything nor touches SettingsV2, which stays null.
        /// </summary>
        private SettingsProtocol protocol = SettingsProtocol.Ross;

        /// <summary>
        /// Fills the legacy shape, storing each argument as given, nulls included. GetDifferences
        /// later calls into seven of these sections without a null check.
        /// </summary>
        public RossReportedSettings(BatteryManagerReportedSettings batteryManagerSettings,
            LogLevelConfig logLevelConfig,
            InverterReportedSettings inverterSettings,
            ScheduleReportedSettings scheduleSettings,
            ConstraintReportedSettings constraintSettings,
            ConnectivityReportedSettings connectivitySettings,
            RelayReportedSettings relaySettings,
            SiteReportedSettings siteSettings,
            bool? dredSubscribed,
            bool? measuringThirdPartyInverter,
            int? serialPortVersion,
            long versionOfCorrespondingDesired,
            string idOfCorrespondingDesired,
            SmartRelaySettingsReported smartRelaySettings)
        {
            BatteryManagerSettings = batteryManagerSettings;
            LogLevelConfig = logLevelConfig;
            InverterSettings = inverterSettings;
            ScheduleSettings = scheduleSettings;
            ConstraintSettings = constraintSettings;
            ConnectivitySettings = connectivitySettings;
            RelaySettings = relaySettings;
            SiteSettings = siteSettings;
            DredSubscribed = dredSubscribed;
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            SerialPortVersion = serialPortVersion;
            VersionOfCorrespondingDesired = versionOfCorrespondingDesired;
            IdOfCorrespondingDesired = idOfCorrespondingDesired;
            SmartRelaySettings = smartRelaySettings;
        }

        /// <summary>
        /// Does not chain to the legacy constructor, so every legacy section and SiteSettings start
        /// null. Going through the setter marks the instance as V2. SettingsV2 may be assigned
        /// after Protocol because the V2 branch never clears it.
        /// </summary>
        public RossReportedSettings(SettingsV2Reported settingsV2, long versionOfCorrespondingDesired, string idOfCorrespondingDesired)
        {
            Protocol = SettingsProtocol.V2;
            SettingsV2 = settingsV2;
            VersionOfCorrespondingDesired = versionOfCorrespondingDesired;
            IdOfCorrespondingDesired = idOfCorrespondingDesired;
        }

        /// <summary>
        /// Json.NET calls this, then overwrites only the members present in the JSON. A missing
        /// section keeps the empty placeholder built here rather than null, unless a "protocol" of
        /// V2 read later clears it. SiteSettings and SmartRelaySettings get no placeholder and stay
        /// null when absent.
        /// </summary>
        [JsonConstructor]
        public RossReportedSettings() : this(
            new BatteryManagerReportedSettings(null, null),
            LogLevelConfig.Default,
            new InverterReportedSettings(
                new BatteryReportedSettings(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null),
                null,
                new InverterEnvironmentSettings(null, null, null, null, null, null, null, null),
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                new InverterRelayCheckReportedSettings(), null, null, null),
            new ScheduleReportedSettings(0),
            new ConstraintReportedSettings(0),
            new ConnectivityReportedSettings(null, null, null, 0, null),
            new RelayReportedSettings(),
            null,
            null,
            null,
            null,
            0,
            null,
            null)
        {
        }

        /// <summary>
        /// Deserialize from JSON.
        /// </summary>
        /// <param name="json">The json to deserialize</param>
        /// <returns>A populated <see cref="RossReportedSettings"/> instance.</returns>
        public static RossReportedSettings FromJson(string json)
        {
            // Reads with the desired type's serializer settings, so reported and desired JSON
            // follow the same rules.
            return JsonConvert.DeserializeObject<RossReportedSettings>(json, RossDesiredSettings.JsonSerializerSettings);
        }

        /// <summary>
        /// Serialize to JSON.
        /// </summary>
        /// <returns>Indented JSON, suitable for sending to a hub and saving on disk.</returns>
        public string ToHubCompatibleJson()
        {
            // Writes with the same settings FromJson reads with, so both directions share one
            // configuration.
            return JsonConvert.SerializeObject(this, RossDesiredSettings.JsonSerializerSettings);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // A null or an object of another type makes the cast yield null, which the typed
            // Equals treats as unequal.
            return this.Equals(obj as RossReportedSettings);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Each step multiplies the running value by a fixed constant and adds the next
            // member's hash, and overflow wraps in C#'s default unchecked context. Equal instances
            // agree on every member hashed here, so their hashes match even though SiteSettings is
            // left out.
            var hashCode = 1973365881;
            hashCode = (hashCode * -1521134295) + Protocol.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<SettingsV2Reported>.Default.GetHashCode(SettingsV2);
            hashCode = (hashCode * -1521134295) + EqualityComparer<BatteryManagerReportedSettings>.Default.GetHashCode(BatteryManagerSettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<LogLevelConfig>.Default.GetHashCode(LogLevelConfig);
            hashCode = (hashCode * -1521134295) + EqualityComparer<InverterReportedSettings>.Default.GetHashCode(InverterSettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<ScheduleReportedSettings>.Default.GetHashCode(ScheduleSettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<ConstraintReportedSettings>.Default.GetHashCode(ConstraintSettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<ConnectivityReportedSettings>.Default.GetHashCode(ConnectivitySettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<RelayReportedSettings>.Default.GetHashCode(RelaySettings);
            hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(DredSubscribed);
            hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(MeasuringThirdPartyInverter);
            hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(SerialPortVersion);
            hashCode = (hashCode * -1521134295) + VersionOfCorrespondingDesired.GetHashCode();
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(IdOfCorrespondingDesired);
            hashCode = (hashCode * -1521134295) + EqualityComparer<SmartRelaySettingsReported>.Default.GetHashCode(SmartRelaySettings);
            return hashCode;
        }

        /// <inheritdoc/>
        public bool Equals(RossReportedSettings other)
        {
            // Sections are compared through EqualityComparer<T>.Default, so two null sections
            // count as equal and non-null ones use their own Equals. IdOfCorrespondingDesired uses
            // string ==, which is ordinal and case-sensitive. Protocol is checked first, so a V2
            // and a Ross instance are never equal.
            return other != null
                && Protocol == other.Protocol
                && EqualityComparer<SettingsV2Reported>.Default.Equals(SettingsV2, other.SettingsV2)
                && EqualityComparer<BatteryManagerReportedSettings>.Default.Equals(BatteryManagerSettings, other.BatteryManagerSettings)
                && EqualityComparer<LogLevelConfig>.Default.Equals(LogLevelConfig, other.LogLevelConfig)
                && EqualityComparer<InverterReportedSettings>.Default.Equals(InverterSettings, other.InverterSettings)
                && EqualityComparer<ScheduleReportedSettings>.Default.Equals(ScheduleSettings, other.ScheduleSettings)
                && EqualityComparer<ConstraintReportedSettings>.Default.Equals(ConstraintSettings, other.ConstraintSettings)
                && EqualityComparer<ConnectivityReportedSettings>.Default.Equals(ConnectivitySettings, other.ConnectivitySettings)
                && EqualityComparer<RelayReportedSettings>.Default.Equals(RelaySettings, other.RelaySettings)
                && EqualityComparer<SiteReportedSettings>.Default.Equals(SiteSettings, other.SiteSettings)
                && EqualityComparer<bool?>.Default.Equals(DredSubscribed, other.DredSubscribed)
                && EqualityComparer<bool?>.Default.Equals(MeasuringThirdPartyInverter, other.MeasuringThirdPartyInverter)
                && EqualityComparer<int?>.Default.Equals(SerialPortVersion, other.SerialPortVersion)
                && VersionOfCorrespondingDesired == other.VersionOfCorrespondingDesired
                && IdOfCorrespondingDesired == other.IdOfCorrespondingDesired
                && EqualityComparer<SmartRelaySettingsReported>.Default.Equals(SmartRelaySettings, other.SmartRelaySettings);
        }

        /// <summary>
        /// Get the differences between this reported settings and a desired settings instance.
        /// </summary>
        /// <param name="desired">Other settings to compare.</param>
        public IEnumerable<ConfigurationDifference> GetDifferences(RossDesiredSettings desired)
        {
            // Requires desired and the seven legacy sections of this instance to be non-null,
            // since each is called into directly; an instance built as V2 has those sections null.
            // Protocol, SettingsV2 and the corresponding-desired version and id take no part in
            // this comparison.
            var differences = new List<ConfigurationDifference>();

            // Each legacy section compares itself with the matching desired section. For schedules
            // this compares the desired Version, or null when the desired section is null, against
            // the reported Version under the name "VersionOfSchedules".
            differences.AddRange(BatteryManagerSettings.GetDifferences(desired.BatteryManagerSettings));
            differences.AddRange(LogLevelConfig.GetDifferences(desired.LogLevelConfig));
            differences.AddRange(InverterSettings.GetDifferences(desired.InverterSettings));
            differences.AddRange(ScheduleSettings.GetDifferences(desired.ScheduleSettings));
            differences.AddRange(ConstraintSettings.GetDifferences(desired.ConstraintSettings));
            differences.AddRange(ConnectivitySettings.GetDifferences(desired.ConnectivitySettings));
            differences.AddRange(RelaySettings.GetDifferences(desired.RelaySettings));

            // SettingsComparer gets the desired value first and the reported one second, the same
            // order ConfigurationDifference.Add takes below.
            differences.AddRange(SettingsComparer.GetDifferences(desired.SiteSettings, SiteSettings));

            // nameof yields the bare member name, e.g. "DredSubscribed", which becomes the
            // difference's name; the desired value is passed before the reported one.
            ConfigurationDifference.Add(differences, nameof(desired.DredSubscribed), desired.DredSubscribed, DredSubscribed);
            ConfigurationDifference.Add(differences, nameof(desired.MeasuringThirdPartyInverter), desired.MeasuringThirdPartyInverter, MeasuringThirdPartyInverter);
            ConfigurationDifference.Add(differences, nameof(desired.SerialPortVersion), desired.SerialPortVersion, SerialPortVersion);

            // A section the unit did not report counts as all null, so each desired value in it
            // is a difference; a null desired section wants nothing.
            if (desired.SmartRelaySettings != null)
            {
                differences.AddRange((this.SmartRelaySettings ?? new SmartRelaySettingsReported()).GetDifferences(desired.SmartRelaySettings));
            }

            return differences;
        }
    }
}
