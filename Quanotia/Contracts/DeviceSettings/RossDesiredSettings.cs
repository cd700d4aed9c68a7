/*
 * Defines the root desired-settings document for a device, placing each settings section and four
 * scalar options under a fixed JSON key. The whole object is read and written with Newtonsoft
 * through one shared serializer settings object. Section properties have private setters, so after
 * construction they change only through a With method. Each With method builds a new instance in
 * which the named section takes the given value and the other sections pass through their copy
 * constructors, or a record with-expression for the site section. The four scalar options keep
 * public setters and can change in place, and equality and hashing cover all fifteen properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Units;
using Quanotia.Utils;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Sealed, so the as cast in Equals(object) cannot admit a derived type carrying extra state.
    /// </summary>
    public sealed class RossDesiredSettings : IEquatable<RossDesiredSettings>
    {
        /// <summary>
        /// These are the JSON keys of the sections, and the JsonProperty attributes below refer to
        /// them. Renaming a value therefore changes the wire format, and JSON written under the old
        /// key no longer fills the property.
        /// </summary>
        public const string SettingsV2SectionName = "v2";
        public const string BatteryManagerSettingsName = "batteryManager";
        public const string LogLevelConfigName = "logLevels";
        public const string InverterSettingsName = "inverter";
        public const string ScheduleSettingsName = "schedules";
        public const string ConstraintSettingsName = "constraints";
        public const string ConnectivitySettingsName = "connectivity";
        public const string RelaySettingsName = "relays";
        public const string SmartRelaySettingsName = "relaySettings";
        public const string MeterTestSettingsName = "metertest";

        /// <summary>
        /// Each scalar key is paired with a static readonly default of the matching type;
        /// DefaultThirdPartyExportCt is itself null.
        /// </summary>
        public const string DredSubscribedName = "dredSubscribed";
        public static readonly bool DefaultDredSubscribed = false;
        public const string MeasuringThirdPartyInverterName = "measuringThirdPartyInverter";
        public static readonly bool DefaultMeasuringThirdPartyInverter = false;

        public const string SerialPortVersionName = "serialPortVersion";
        public static readonly int DefaultSerialPortVersion = 1;

        public const string ThirdPartyExportCtName = "thirdPartyExportCt";
        public static readonly int? DefaultThirdPartyExportCt = null;

        /// <summary>
        /// Newtonsoft calls this constructor first and then sets each key present in the JSON, so
        /// an absent key keeps the value chosen here. That is the Default of most sections, a site
        /// section with all fifteen fields null, and null for SettingsV2, SmartRelaySettings and
        /// the four scalars. The site argument is positional, which compiles only because it sits
        /// in the siteSettings slot among named arguments. Newtonsoft can fill the private setters
        /// because each property carries JsonProperty.
        /// </summary>
        [JsonConstructor]
        public RossDesiredSettings() : this(
            settingsV2: null,
            batteryManagerSettings: BatteryManagerDesiredSettings.Default,
            logLevelConfig: LogLevelConfig.Default,
            inverterSettings: InverterDesiredSettings.Default,
            scheduleSetttings: ScheduleDesiredSettings.Default,
            constraintSettings: ConstraintDesiredSettings.Default,
            connectivitySettings: ConnectivityDesiredSettings.Default,
            relaySettings: RelayDesiredSettings.Default,
            new SiteDesiredSettings(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null),
            meterTestSettings: MeterTestDesiredSettings.Default,
            dredSubscribed: null,
            measuringThirdPartyInverter: null,
            serialPortVersion: null,
            thirdPartyExportCt: null,
            smartRelaySettings: null
        )
        { }

        /// <summary>
        /// Stores each argument reference as given, without copying or null checks, and leaves
        /// SettingsV2 null.
        /// </summary>
        public RossDesiredSettings(BatteryManagerDesiredSettings batteryManagerSettings, LogLevelConfig logLevelConfig, InverterDesiredSettings inverterSettings, ScheduleDesiredSettings scheduleSetttings, ConstraintDesiredSettings constraintSettings, ConnectivityDesiredSettings connectivitySettings, RelayDesiredSettings relaySettings, SiteDesiredSettings siteSettings, MeterTestDesiredSettings meterTestSettings, bool? dredSubscribed, bool? measuringThirdPartyInverter, int? serialPortVersion, int? thirdPartyExportCt, SmartRelaySettingsDesired smartRelaySettings)
        {
            this.BatteryManagerSettings = batteryManagerSettings;
            this.LogLevelConfig = logLevelConfig;
            this.InverterSettings = inverterSettings;
            this.ScheduleSettings = scheduleSetttings;
            this.ConstraintSettings = constraintSettings;
            this.ConnectivitySettings = connectivitySettings;
            this.RelaySettings = relaySettings;
            SiteSettings = siteSettings;
            this.MeterTestSettings = meterTestSettings;
            DredSubscribed = dredSubscribed;
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            SerialPortVersion = serialPortVersion;
            ThirdPartyExportCt = thirdPartyExportCt;
            SmartRelaySettings = smartRelaySettings;
        }

        /// <summary>
        /// Same as the constructor above, plus SettingsV2. Every With method builds its result
        /// through this constructor, so a new property has to be added here, to each With call, to
        /// Equals and to GetHashCode.
        /// </summary>
        public RossDesiredSettings(SettingsV2Desired settingsV2, BatteryManagerDesiredSettings batteryManagerSettings, LogLevelConfig logLevelConfig, InverterDesiredSettings inverterSettings, ScheduleDesiredSettings scheduleSetttings, ConstraintDesiredSettings constraintSettings, ConnectivityDesiredSettings connectivitySettings, RelayDesiredSettings relaySettings, SiteDesiredSettings siteSettings, MeterTestDesiredSettings meterTestSettings, bool? dredSubscribed, bool? measuringThirdPartyInverter, int? serialPortVersion, int? thirdPartyExportCt, SmartRelaySettingsDesired smartRelaySettings)
        {
            this.SettingsV2 = settingsV2;
            this.BatteryManagerSettings = batteryManagerSettings;
            this.LogLevelConfig = logLevelConfig;
            this.InverterSettings = inverterSettings;
            this.ScheduleSettings = scheduleSetttings;
            this.ConstraintSettings = constraintSettings;
            this.ConnectivitySettings = connectivitySettings;
            this.RelaySettings = relaySettings;
            SiteSettings = siteSettings;
            this.MeterTestSettings = meterTestSettings;
            DredSubscribed = dredSubscribed;
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            SerialPortVersion = serialPortVersion;
            ThirdPartyExportCt = thirdPartyExportCt;
            SmartRelaySettings = smartRelaySettings;
        }

        /// <summary>
        /// Sets only SettingsV2. Unlike the parameterless constructor, every other section and
        /// scalar stays null, so code reading for example InverterSettings from such an instance
        /// must expect null.
        /// </summary>
        public RossDesiredSettings(SettingsV2Desired settingsV2)
        {
            SettingsV2 = settingsV2;
        }

        /// <summary>
        /// FromJson uses Serialization.SettingsIncludeNullsBlueprint directly, and FromJObject and
        /// both serialize methods use it through this property, so reading and writing follow the
        /// same settings.
        /// </summary>
        public static JsonSerializerSettings JsonSerializerSettings { get => Serialization.SettingsIncludeNullsBlueprint; }

        /// <summary>
        /// A new instance on each read, built by the parameterless constructor.
        /// </summary>
        public static RossDesiredSettings Default
        {
            get => new RossDesiredSettings();
        }

        /// <summary>
        /// A new instance holding SettingsV2Desired.Default and nothing else.
        /// </summary>
        public static RossDesiredSettings DefaultV2
        {
            get => new RossDesiredSettings(SettingsV2Desired.Default);
        }

        /// <summary>
        /// The private setter means only the constructors and the deserializer assign this section;
        /// other code gets a changed section only as a new instance from a With method.
        /// </summary>
        [JsonProperty(SettingsV2SectionName)]
        public SettingsV2Desired SettingsV2 { get; private set; }

        [JsonProperty(BatteryManagerSettingsName)]
        public BatteryManagerDesiredSettings BatteryManagerSettings { get; private set; }

        [JsonProperty(LogLevelConfigName)]
        public LogLevelConfig LogLevelConfig { get; private set; }

        [JsonProperty(InverterSettingsName)]
        public InverterDesiredSettings InverterSettings { get; private set; }

        [JsonProperty(ScheduleSettingsName)]
        public ScheduleDesiredSettings ScheduleSettings { get; private set; }

        [JsonProperty(ConstraintSettingsName)]
        public ConstraintDesiredSettings ConstraintSettings { get; private set; }

        [JsonProperty(ConnectivitySettingsName)]
        public ConnectivityDesiredSettings ConnectivitySettings { get; private set; }

        [JsonProperty(RelaySettingsName)]
        public RelayDesiredSettings RelaySettings { get; private set; }

        [JsonProperty(SmartRelaySettingsName)]
        public SmartRelaySettingsDesired SmartRelaySettings { get; private set; }

        /// <summary>
        /// The site key is a literal rather than one of the constants above, so a search for those
        /// constants will not find it.
        /// </summary>
        [JsonProperty("site")]
        public SiteDesiredSettings SiteSettings { get; private set; }

        [JsonProperty(MeterTestSettingsName)]
        public MeterTestDesiredSettings MeterTestSettings { get; private set; }

        /// <summary>
        /// The scalar settings have public setters. Changing one in place changes the results of
        /// Equals and GetHashCode, so an instance stored as a dictionary key or set member must not
        /// be changed this way.
        /// </summary>
        [JsonProperty(ThirdPartyExportCtName)]
        public int? ThirdPartyExportCt { get; set; }

        [JsonProperty(DredSubscribedName)]
        public bool? DredSubscribed { get; set; }

        [JsonProperty(MeasuringThirdPartyInverterName)]
        public bool? MeasuringThirdPartyInverter { get; set; }

        [JsonProperty(SerialPortVersionName)]
        public int? SerialPortVersion { get; set; }

        /// <summary>
        /// The new section goes through its copy constructor with no null check, unlike the other
        /// sections, which are copied only when non-null and otherwise stay null. SiteSettings with
        /// { } makes a shallow copy of the record, and the nullable scalars are copied by value.
        /// </summary>
        public RossDesiredSettings WithBatteryManagerSettings(BatteryManagerDesiredSettings batteryManagerSettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                new BatteryManagerDesiredSettings(batteryManagerSettings),
                this.LogLevelConfig == null ? null : new LogLevelConfig(this.LogLevelConfig),
                InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// Follows the same pattern as WithBatteryManagerSettings: LogLevelConfig comes from the
        /// argument through its copy constructor, and every other member is copied from this
        /// instance.
        /// </summary>
        public RossDesiredSettings WithLogLevelConfig(LogLevelConfig logLevelConfig)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            new LogLevelConfig(logLevelConfig),
                InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// Leaves this instance untouched and returns a new one in which the given inverter section
        /// has passed through its copy constructor.
        /// </summary>
        public RossDesiredSettings WithInverterSettings(InverterDesiredSettings inverterSettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            new InverterDesiredSettings(inverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// Unlike the other With methods, the inverter section is not copied here but replaced by
        /// the result of InverterSettings.WithWorkMode. That call has no null check, so on an
        /// instance built from SettingsV2 alone, where InverterSettings is null, it throws
        /// NullReferenceException.
        /// </summary>
        public RossDesiredSettings WithInverterWorkMode(InverterModeValue mode, Watt? power)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
                LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
                InverterSettings.WithWorkMode(mode, power),
                ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
                ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
                ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
                RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
                SiteSettings == null ? null : SiteSettings with { },
                MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
                DredSubscribed,
                MeasuringThirdPartyInverter,
                SerialPortVersion,
                ThirdPartyExportCt,
                SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// Same construction with the schedule section as the replaced value. All arguments are
        /// positional, so their order must follow the full constructor.
        /// </summary>
        public RossDesiredSettings WithScheduleSettings(ScheduleDesiredSettings scheduleSettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            new ScheduleDesiredSettings(scheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// The constraint section is replaced. A null argument is not guarded here and reaches the
        /// ConstraintDesiredSettings copy constructor.
        /// </summary>
        public RossDesiredSettings WithConstraintSettings(ConstraintDesiredSettings constraintSettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            new ConstraintDesiredSettings(constraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// The connectivity section is replaced in the same way, and SettingsV2 is carried over
        /// when non-null.
        /// </summary>
        public RossDesiredSettings WithConnectivitySettings(ConnectivityDesiredSettings connectivitySettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            new ConnectivityDesiredSettings(connectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// The relay section goes through RelayDesiredSettings(r), which reads the four relays of
        /// its argument. A null relaySettings therefore throws NullReferenceException inside that
        /// constructor, and the result shares the individual relay objects with the argument.
        /// </summary>
        public RossDesiredSettings WithRelaySettings(RelayDesiredSettings relaySettings)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            new RelayDesiredSettings(relaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            ThirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// This is the only With method for a scalar, and passing null clears the value. The four
        /// scalars are passed positionally and two pairs share a type (bool? and int?), so swapping
        /// DredSubscribed with MeasuringThirdPartyInverter, or SerialPortVersion with
        /// ThirdPartyExportCt, would compile but mix up the settings.
        /// </summary>
        public RossDesiredSettings WithThirdpartyExportCt(int? thirdPartyExportCt)
        {
            return new RossDesiredSettings(
                SettingsV2 == null ? null : new SettingsV2Desired(SettingsV2),
                BatteryManagerSettings == null ? null : new BatteryManagerDesiredSettings(BatteryManagerSettings),
            LogLevelConfig == null ? null : new LogLevelConfig(LogLevelConfig),
            InverterSettings == null ? null : new InverterDesiredSettings(InverterSettings),
            ScheduleSettings == null ? null : new ScheduleDesiredSettings(ScheduleSettings),
            ConstraintSettings == null ? null : new ConstraintDesiredSettings(ConstraintSettings),
            ConnectivitySettings == null ? null : new ConnectivityDesiredSettings(ConnectivitySettings),
            RelaySettings == null ? null : new RelayDesiredSettings(RelaySettings),
            SiteSettings == null ? null : SiteSettings with { },
            MeterTestSettings == null ? null : new MeterTestDesiredSettings(MeterTestSettings),
            DredSubscribed,
            MeasuringThirdPartyInverter,
            SerialPortVersion,
            thirdPartyExportCt,
            SmartRelaySettings == null ? null : new SmartRelaySettingsDesired(SmartRelaySettings));
        }

        /// <summary>
        /// Keys missing from json keep the parameterless constructor's values, and the JSON text
        /// null yields a null result. Malformed text throws a Newtonsoft exception.
        /// </summary>
        public static RossDesiredSettings FromJson(string json)
        {
            var settings = JsonConvert.DeserializeObject<RossDesiredSettings>(json, Serialization.SettingsIncludeNullsBlueprint);
            return settings;
        }

        public static RossDesiredSettings FromJObject(JObject jObject)
        {
            // A serializer is built from the shared settings on each call, so a parsed JObject is
            // read under the same rules as FromJson.
            JsonSerializer serializer = JsonSerializer.Create(JsonSerializerSettings);
            return jObject.ToObject<RossDesiredSettings>(serializer);
        }

        public string ToHubCompatibleJson()
        {
            // Writes this object alone, each property under its JsonProperty key.
            return JsonConvert.SerializeObject(this, JsonSerializerSettings);
        }
        /// <summary>
        /// Nested anonymous objects place this object at Twin.Properties.Desired, three levels
        /// deep, for example {"Twin":{"Properties":{"Desired":{...}}}} when the serializer settings
        /// keep property names as written.
        /// </summary>
        public string ToHubCompatibleFullTwinJson()
        {
            // NOTE: since neither device settings or properties require a wrapping 'Data' object,
            // there are technically no arrays to use, but an empty element is required for hub to
            // convert back to twin correctly.
            var theTuple = new
            {
                Twin = new
                {
                    Properties = new
                    {
                        Desired = this
                    }
                }
            };
            return JsonConvert.SerializeObject(theTuple, JsonSerializerSettings);
        }

        #region HashCode
        /// <summary>
        /// A null obj, or one of another type, becomes null through the as cast and compares
        /// unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as RossDesiredSettings);

        /// <summary>
        /// Compares all fifteen properties through EqualityComparer.Default, under which two nulls
        /// are equal and a non-null value never equals null. A null scalar therefore differs from
        /// false or 0, and each pair of non-null sections is decided by that section's own Equals.
        /// </summary>
        public bool Equals(RossDesiredSettings other)
        {
            return other != null &&
                   EqualityComparer<SettingsV2Desired>.Default.Equals(SettingsV2, other.SettingsV2) &&
                   EqualityComparer<BatteryManagerDesiredSettings>.Default.Equals(BatteryManagerSettings, other.BatteryManagerSettings) &&
                   EqualityComparer<LogLevelConfig>.Default.Equals(LogLevelConfig, other.LogLevelConfig) &&
                   EqualityComparer<InverterDesiredSettings>.Default.Equals(InverterSettings, other.InverterSettings) &&
                   EqualityComparer<ScheduleDesiredSettings>.Default.Equals(ScheduleSettings, other.ScheduleSettings) &&
                   EqualityComparer<ConstraintDesiredSettings>.Default.Equals(ConstraintSettings, other.ConstraintSettings) &&
                   EqualityComparer<ConnectivityDesiredSettings>.Default.Equals(ConnectivitySettings, other.ConnectivitySettings) &&
                   EqualityComparer<RelayDesiredSettings>.Default.Equals(RelaySettings, other.RelaySettings) &&
                   EqualityComparer<SiteDesiredSettings>.Default.Equals(SiteSettings, other.SiteSettings) &&
                   EqualityComparer<MeterTestDesiredSettings>.Default.Equals(MeterTestSettings, other.MeterTestSettings) &&
                   EqualityComparer<bool?>.Default.Equals(DredSubscribed, other.DredSubscribed) &&
                   EqualityComparer<bool?>.Default.Equals(MeasuringThirdPartyInverter, other.MeasuringThirdPartyInverter) &&
                   EqualityComparer<int?>.Default.Equals(SerialPortVersion, other.SerialPortVersion) &&
                   EqualityComparer<int?>.Default.Equals(ThirdPartyExportCt, other.ThirdPartyExportCt) &&
                   EqualityComparer<SmartRelaySettingsDesired>.Default.Equals(SmartRelaySettings, other.SmartRelaySettings);
        }

        /// <summary>
        /// Combines the fifteen hashes in the same order as Equals, with each null adding 0 and
        /// overflow wrapping in the default unchecked context. A property added here but not to
        /// Equals would let equal instances hash differently, so both lists must stay the same.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -988310503;
            hashCode = hashCode * -1521134295 + EqualityComparer<SettingsV2Desired>.Default.GetHashCode(SettingsV2);
            hashCode = hashCode * -1521134295 + EqualityComparer<BatteryManagerDesiredSettings>.Default.GetHashCode(BatteryManagerSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<LogLevelConfig>.Default.GetHashCode(LogLevelConfig);
            hashCode = hashCode * -1521134295 + EqualityComparer<InverterDesiredSettings>.Default.GetHashCode(InverterSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<ScheduleDesiredSettings>.Default.GetHashCode(ScheduleSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<ConstraintDesiredSettings>.Default.GetHashCode(ConstraintSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<ConnectivityDesiredSettings>.Default.GetHashCode(ConnectivitySettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<RelayDesiredSettings>.Default.GetHashCode(RelaySettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<SiteDesiredSettings>.Default.GetHashCode(SiteSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<MeterTestDesiredSettings>.Default.GetHashCode(MeterTestSettings);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DredSubscribed);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(MeasuringThirdPartyInverter);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(SerialPortVersion);
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(ThirdPartyExportCt);
            hashCode = hashCode * -1521134295 + EqualityComparer<SmartRelaySettingsDesired>.Default.GetHashCode(SmartRelaySettings);
            return hashCode;
        }
        #endregion
    }
}
