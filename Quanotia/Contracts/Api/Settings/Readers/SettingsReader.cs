/*
 * Abstract base for objects that read one device's settings from a DeviceInfoAndSettings snapshot,
 * which carries desired, reported, intent and identity-card data. Subclasses supply the many
 * abstract getters that shape settings into DTOs. The base class works out the hardware model and
 * looks up its product specification. Static helpers fetch a raw value either by section and key
 * from the V2 dictionaries or by a JSONPath over the serialized desired or reported object, then
 * coerce it to int, bool, decimal or string. Instance Read methods pass the stored snapshot to
 * those helpers, and protected helpers build AS4777 limit DTOs from intent values bounded by the
 * product specification.
 */
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Api.Settings.Paths;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    /// <summary>
    /// The only state kept here is the snapshot given to the constructor; every derived value below
    /// is recomputed from it on each access.
    /// </summary>
    public abstract class SettingsReader : ICommonSettingsReader
    {

        public abstract IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null);

        /// <summary>
        /// Most getters take a source that defaults to Desired; the two GoodWe AS4777 getters below
        /// have no default, so callers must always pass a source.
        /// </summary>
        public abstract ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract SiteLimits GetSiteLimits();
        public abstract SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source);
        public abstract GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source);
        public abstract GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract BatterySettingsDto GetBatterySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired);


        public abstract SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired);

        public abstract CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings);
        /// <summary>
        /// Returns a nullable long, so an implementation can report that no matching desired
        /// version exists.
        /// </summary>
        public abstract long? GetVersionOfCorrespondingDesiredFromReported();
        public abstract bool IsBatteryMismatchProtectionEnabled();
        public abstract bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        public abstract TimeSpan? GetPowerRampRateLimit();
        public abstract GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal();
        public abstract (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules();
        public abstract MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo();

        public abstract string GetSerialNumberActual();

        /// <summary>
        /// Unlike most getters above, the firmware version defaults to the Reported source.
        /// </summary>
        public abstract string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported);


        /// <summary>
        /// The snapshot may be null; the static readers reach into it only through null-conditional
        /// access and then return null or default instead of throwing.
        /// </summary>
        public SettingsReader(DeviceInfoAndSettings deviceSettings)
        {
            DeviceSettings = deviceSettings;
        }


        public virtual HardwareModel HardwareModel
        {
            get
            {
                // Model name precedence is desired inverter settings, then reported inverter
                // settings, then the identity card; a blank or whitespace name counts as absent.
                // Example: desired "" and reported "X" gives "X"; if both are blank the
                // identity-card name is used even when it is null.
                var modelString = !String.IsNullOrWhiteSpace(DeviceSettings?.Desired?.InverterSettings?.ModelName) ? DeviceSettings?.Desired.InverterSettings.ModelName :
                               !String.IsNullOrWhiteSpace(DeviceSettings?.Reported?.InverterSettings?.ModelName) ? DeviceSettings?.Reported?.InverterSettings?.ModelName : DeviceSettings?.IdentityCard?.ModelName;
                // When the chosen name cannot be parsed, the serial number is tried next;
                // SerialNumber is virtual, so a subclass can change where that fallback comes
                // from.
                var hardware = HardwareModelHelpers.ParseModelName(modelString);
                if (hardware == HardwareModel.Unknown)
                {
                    hardware = HardwareModelHelpers.DetermineFromSerialNumber(SerialNumber);
                }

                return hardware;
            }
        }

        /// <summary>
        /// Recomputed on every read with no caching: each access re-evaluates HardwareModel and
        /// calls SpecificationFactory.Get again, so code that reads it many times repeats that
        /// work.
        /// </summary>
        public virtual HardwareFirmwareSpecification ProductModelDefaults
        {
            get
            {
                // A present identity card that has no software version gives null here, the same
                // as a missing identity card.
                var modelInfo = new ModelInfo(HardwareModel, DeviceSettings?.IdentityCard?.FirmwareVersion, DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.ToString());
                var spec = SpecificationFactory.Get(modelInfo);
                return spec;
            } 
        }

        /// <summary>
        /// Both switches below run before isDesired is checked, so an unknown section throws
        /// InvalidOperationException whichever side is requested. The two sides are not symmetric:
        /// a desired BatteryStack read always finds an empty dictionary and yields null, and a
        /// reported InverterControl read finds an empty read-only dictionary and also yields null.
        /// </summary>
        public static object ReadObject(DeviceInfoAndSettings deviceSettings, bool isDesired, V2Section section, string key)
        {
            var settingsDesired = section switch
            {
                V2Section.Inverter => deviceSettings?.Desired?.SettingsV2?.InverterSettings,
                V2Section.Meter => deviceSettings?.Desired?.SettingsV2?.MeterSettings,
                V2Section.BatteryManager => deviceSettings?.Desired?.SettingsV2?.BatteryManagerSettings,
                V2Section.BatteryStack => new Dictionary<string, object>(),
                V2Section.InverterControl => deviceSettings?.Desired?.SettingsV2?.InverterControlSettings,
                V2Section.Site => deviceSettings?.Desired?.SettingsV2?.SiteSettings,
                V2Section.Constraints => deviceSettings?.Desired?.SettingsV2?.Constraints,
                _ => throw new InvalidOperationException()
            };
            var settings = section switch
            {
                V2Section.Inverter => deviceSettings?.Reported?.SettingsV2?.InverterSettings,
                V2Section.Meter => deviceSettings?.Reported?.SettingsV2?.MeterSettings,
                V2Section.BatteryManager => deviceSettings?.Reported?.SettingsV2?.BatteryManager,
                V2Section.BatteryStack => deviceSettings?.Reported?.SettingsV2?.BatteryStack,
                V2Section.InverterControl => new System.Collections.ObjectModel.ReadOnlyDictionary<string, object>(new Dictionary<string, object>()),
                V2Section.Site => deviceSettings?.Reported?.SettingsV2?.SiteSettings,
                V2Section.Constraints => deviceSettings?.Reported?.SettingsV2?.Constraints,
                _ => throw new InvalidOperationException()
            };

            // Returning here is needed because the ReadOnlyDictionary constructor on the next line
            // throws ArgumentNullException when given null.
            if (isDesired && settingsDesired == null)
            {
                return null;
            }

            // The desired dictionary is wrapped so that both branches of the conditional have a
            // shared read-only type; the wrapper reads through to the original and does not copy
            // it.
            var dictionary = isDesired ? new System.Collections.ObjectModel.ReadOnlyDictionary<string, object>(settingsDesired) : settings;
            if (dictionary == null)
            {
                return null;
            }

            // A missing key, a missing section and a key stored with a null value all give the
            // same null, so callers cannot tell them apart.
            if (!dictionary.TryGetValue(key, out object currentValue))
            {
                return null;
            }
            return currentValue;
        }

        /// <summary>
        /// E.g path = /presentValues/settings/meter/PhaseSelection => ReadObjectByPath(deviceSettings,isDesired,"/presentValues/settings/meter/PhaseSelection");
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="deviceSettings"></param>
        /// <param name="isDesired"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static T ReadObjectByPath<T>(DeviceInfoAndSettings deviceSettings, bool isDesired, string path)
        {
            // default(T) is null for the nullable types the wrappers use, but it would be 0 or
            // false for a non-nullable T.
            if (string.IsNullOrEmpty(path))
            {
                return default(T);
            }
            // Trace: "/presentValues/settings/meter/PhaseSelection" becomes
            // ".presentValues.settings.meter.PhaseSelection", then
            // ".presentValues.meter.PhaseSelection", and the JSONPath below is
            // "$..presentValues.meter.PhaseSelection". The leading slash therefore yields "$..",
            // which Json.NET treats as a recursive search for the first segment, while
            // "meter.PhaseSelection" yields the direct path "$.meter.PhaseSelection". The second
            // Replace is case-sensitive and removes every occurrence of the lower-case text
            // wherever it appears.
            path = path.Replace("/", "."); //Replace path elements with json-path elements
            path = path.Replace("settings.", "");//Hacky cheat to handle controlled settings objects which sit at the base of init/intent, but have 'settings' nested on reported/desired.

            var settingsDesired = deviceSettings?.Desired;
            var settings = deviceSettings?.Reported;

            // Only the side that was asked for must exist; a missing reported object does not
            // block a desired read, and the reverse also holds.
            if (isDesired && settingsDesired == null)
            {
                return default(T);
            }
            if (isDesired == false && settings == null)
            {
                return default(T);
            }

            // The whole desired or reported object is serialized to a JObject on every call, so
            // each path read pays for a full conversion, and path segments must match the
            // serialized property names.
            JObject dictionary = isDesired ? JObject.FromObject(settingsDesired) : JObject.FromObject(settings);
            if (dictionary == null)
            {
                return default(T);
            }
            string jPath = $"$.{path}";
            // SelectToken returns null when nothing matches, which is reported as default(T) and
            // is indistinguishable from an explicit JSON null converted to a nullable type.
            var valueFromJson= dictionary.SelectToken(jPath);
            if (valueFromJson == null)
            {
                return default(T);
            }
            // The conversion is done by Json.NET; a token that cannot become T, such as an object
            // read as an int, throws instead of returning default.
            return valueFromJson.ToObject<T>(); 
        }

        /// <summary>
        /// Json.NET converts a scalar token to its text here, so a numeric setting is still
        /// returned as a string.
        /// </summary>
        public static string ReadStringByPath(DeviceInfoAndSettings deviceSettings, bool isDesired, string path)
        {
            return ReadObjectByPath<string>(deviceSettings, isDesired, path);
        }

        /// <summary>
        /// Reads an integer supplied, note: This uses JSONPath and takes a JSON like path specifier.
        ///
        /// Sample Usage:
        /// _settingsReader.ReadIntByPath(useDesired, "meter.PhaseSelection");
        /// </summary>
        /// <param name="path">JSONPath path.</param>
        /// <param name="isDesired">When true Desired is queries for the setting, otherwise reported is queried.</param>
        /// <returns></returns>
        public static int? ReadIntByPath(DeviceInfoAndSettings deviceSettings, bool isDesired, string path)
        {
            // A missing path and a JSON null both give null; a value Json.NET cannot convert to
            // int throws.
            return ReadObjectByPath<int?>(deviceSettings, isDesired, path);

        }

        public static bool? ReadBoolByPath(DeviceInfoAndSettings deviceSettings, bool isDesired, string path)
        {
            return ReadObjectByPath<bool?>(deviceSettings, isDesired, path);

        }

        public static int? ReadInt(DeviceInfoAndSettings deviceSettings, bool isDesired, V2Setting setting)
        {
            // Forwards the setting's section and key, so it behaves exactly like the
            // section-and-key overload.
            return ReadInt(deviceSettings, isDesired, setting.Section, setting.Key);
        }

        public static int? ReadInt(DeviceInfoAndSettings deviceSettings, bool isDesired, V2Section section, string key)
        {
            object currentValue = ReadObject(deviceSettings, isDesired, section, key);

            // All coercion rules for section reads live in GetInt, shared with the dictionary
            // overload below.
            return GetInt(currentValue, key);
        }

        /// <summary>
        /// Common handling points are about how to convert numbers etc.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int? ReadInt(IReadOnlyDictionary<string, object> source, string key)
        {
            // Works on any string-keyed dictionary: a null source or a missing key gives null, and
            // any other value goes through GetInt.
            if (source == null)
            {
                return null;
            }

            if (!source.TryGetValue(key, out object currentValue))
            {
                return null;
            }

            return GetInt(currentValue, key);
        }

        public static int? GetInt(object o, string key)
        {
            // bool maps to 1 or 0. double and decimal are truncated toward zero, so 2.9 gives 2
            // and -2.9 gives -2. A decimal outside the int range throws OverflowException; for
            // long and double the overflow-checking context decides the outcome. Strings must
            // parse as whole numbers, so "12" gives 12 and "12.5" throws. Any other type, such as
            // float, throws with the key in the message.
            int? value = o switch
            {
                bool b => b ? 1 : 0,
                double d => (int)d,
                decimal dec => (int)dec,
                long l => (int)l,
                int i => i,
                string s => int.TryParse(s, out var v) ? (int?)v : throw new Exception(String.Format("Unable to read setting '{0}', expected number but is '{1}'({2})", key, o, o.GetType())),
                null => null,
                _ => throw new Exception(String.Format("Unable to read setting '{0}', expected number but is '{1}'({2})", key, o, o.GetType()))
            };
            return value;
        }

        public static bool? ReadBool(IReadOnlyDictionary<string, object> source, string key)
        {
            if (source == null)
            {
                return null;
            }

            if (!source.TryGetValue(key, out object currentValue))
            {
                return null;
            }

            return GetBool(currentValue, key);
        }

        public static bool? GetBool(object o, string key)
        {
            // Only the ints 1 and 0 map to true and false; any other int, such as 2, gives null
            // instead of throwing. long, double and decimal values throw here. Strings use
            // bool.TryParse, so "true" and "False" parse but "1" throws.
            bool? value = o switch
            {
                bool b => b,
                int i => i switch
                {
                    1 => true,
                    0 => false,
                    _ => null
                },
                string s => bool.TryParse(s, out var v) ? (bool?)v : throw new Exception(String.Format("Unable to read setting '{0}', expected number but is '{1}'({2})", key, o, o.GetType())),
                null => null,
                _ => throw new Exception(String.Format("Unable to read setting '{0}', expected number but is '{1}'({2})", key, o, o.GetType()))
            };
            return value;
        }

        public static decimal? ReadDecimal(DeviceInfoAndSettings deviceSettings, bool isDesired, V2Section section, string key)
        {
            object currentValue = ReadObject(deviceSettings, isDesired, section, key);
            // Same type cases as GetInt but without truncation, so 2.9 stays 2.9. Converting a
            // double that is NaN, infinite or beyond decimal's range throws OverflowException, and
            // string parsing follows the current culture.
            decimal? value = currentValue switch
            {
                bool b => b ? decimal.One : decimal.Zero,
                double d => (decimal)d,
                decimal dec => dec,
                long l => (decimal)l,
                int i => (decimal)i,
                string s => decimal.TryParse(s, out var v) ? (decimal?)v : throw new Exception(String.Format("Unable to read setting '{0}', expected decimal but is '{1}'({2})", key, currentValue, currentValue.GetType())),
                null => null,
                _ => throw new Exception(String.Format("Unable to read setting '{0}', expected decimal but is '{1}'({2})", key, currentValue, currentValue.GetType()))
            };
            return value;
        }

        public static decimal? ReadDecimalByPath(DeviceInfoAndSettings deviceSettings, bool isDesired, string path)
        {
            // The token is fetched as object, so the switch sees whatever Json.NET produces for
            // it; a JSON integer normally arrives as long and a fraction as double, and both cases
            // are handled below.
            object currentValue = ReadObjectByPath<object>(deviceSettings, isDesired, path);
            decimal? value = currentValue switch
            {
                bool b => b ? decimal.One : decimal.Zero,
                double d => (decimal)d,
                decimal dec => dec,
                long l => (decimal)l,
                int i => (decimal)i,
                string s => decimal.TryParse(s, out var v) ? (decimal?)v : throw new Exception(String.Format("Unable to read setting '{0}', expected decimal but is '{1}'({2})", path, currentValue, currentValue.GetType())),
                null => null,
                _ => throw new Exception(String.Format("Unable to read setting '{0}', expected decimal but is '{1}'({2})", path, currentValue, currentValue.GetType()))
            };
            return value;
        }

        public static bool? ReadBool(DeviceInfoAndSettings deviceSettings, bool isDesired, V2Section section, string key)
        {
            object currentValue = ReadObject(deviceSettings, isDesired, section, key);
            // These rules differ from GetBool: double, decimal and long count as true when greater
            // than zero (0.5 gives true, -1 gives false), while an int is true only when it equals
            // 1. So int 2 gives false here, long 2 gives true, and GetBool would return null for
            // int 2.
            bool? value = currentValue switch
            {
                bool b => b,
                double d => d > 0,
                decimal m => m > decimal.Zero,
                long l => l > 0,
                int i => i == 1,
                string s => bool.TryParse(s, out var v) ? (bool?)v : throw new Exception(String.Format("Unable to read setting '{0}', expected bool but is '{1}'({2})", key, currentValue, currentValue.GetType())),
                null => null,
                _ => throw new Exception(String.Format("Unable to read setting '{0}', expected bool but is '{1}'({2})", key, currentValue, currentValue.GetType()))
            };
            return value;
        }

        /// <summary>
        /// Read an int from the reported|desired settings document.
        /// Failure to parse the int will result in an exception 
        /// Returns null if the setting value isn't found
        /// </summary>
        /// <param name="isDesired">Whether to use desired|reported values.</param>
        /// <param name="section">The V2Section this setting belongs to</param>
        /// <param name="key">The key within the section</param>
        /// <returns></returns>
        public int? ReadInt(bool isDesired, V2Section section, string key)
        {
            // Each instance reader below passes the stored snapshot to its static counterpart, so
            // the null, missing-key and exception rules are the same as there.
            return ReadInt(DeviceSettings, isDesired, section, key);
        }

        /// <summary>
        /// Read an int from the reported|dersired settings document.
        /// Failure to parse the int will result in an exception 
        /// Returns null if the setting value isn't found
        /// </summary>
        /// <param name="isDesired">Whether to use desired|reported values.</param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public int? ReadInt(bool isDesired, V2Setting setting)
        {
            return ReadInt(DeviceSettings, isDesired, setting.Section, setting.Key);
        }

        /// <summary>
        /// E.g path = /presentValues/settings/meter/PhaseSelection => ReadIntByPath( isDesired,"/presentValues/settings/meter/PhaseSelection");
        /// </summary>
        /// <param name="isDesired"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public int? ReadIntByPath(bool isDesired, string path)
        {
            // Uses the path rules of the static ReadObjectByPath, including the slash-to-dot
            // conversion and the removal of "settings.".
            return ReadIntByPath(DeviceSettings, isDesired, path);
        }

        /// <summary>
        /// Read a decimal from the reported|dersired settings document.
        /// Failure to parse the decimal will result in an exception 
        /// Returns null if the setting value isn't found
        /// </summary>
        /// <param name="isDesired">Whether to use desired|reported values.</param>
        /// <param name="section">The V2Section this setting belongs to</param>
        /// <param name="key">The key within the section</param>
        /// <returns></returns>
        public decimal? ReadDecimal(bool isDesired, V2Section section, string key)
        {
            return ReadDecimal(DeviceSettings, isDesired, section, key);
        }

        public decimal? ReadDecimal(bool isDesired, V2Setting setting)
        {
            // Forwards the setting's section and key to the static decimal reader.
            return ReadDecimal(DeviceSettings, isDesired, setting.Section, setting.Key);
        }

        /// <summary>
        /// Read a bool from the reported|dersired settings document.
        /// Failure to parse the bool will result in an exception 
        /// Returns null if the setting value isn't found in reported|desired
        /// Sample Usage:
        /// settingsReader.ReadBool(true, V2Section.Inverter, "EnterService");
        /// </summary>
        /// <param name="isDesired">Whether to use desired|reported values.</param>
        /// <param name="section">The V2Section this setting belongs to</param>
        /// <param name="key">The key within the section</param>
        /// <returns></returns>
        public bool? ReadBool(bool isDesired, V2Section section, string key)
        {
            return ReadBool(DeviceSettings, isDesired, section, key);
        }

        /// <summary>
        /// Read a bool from the reported|dersired settings document.
        /// Failure to parse the bool will result in an exception 
        /// Returns null if the setting value isn't found in reported|desired
        /// Sample Usage:
        /// settingsReader.ReadBool(true, V2SettingsDocumentationHelper.PVAuthorisedToCurtail);
        /// </summary>
        /// <param name="isDesired">Whether to use desired|reported values.</param>
        /// <param name="setting">The setting to read</param>
        /// <returns></returns>
        public bool? ReadBool(bool isDesired, V2Setting setting)
        {
            // Uses the section-based bool rules, where any positive long or double counts as true,
            // not the stricter GetBool rules.
            return ReadBool(DeviceSettings, isDesired, setting.Section, setting.Key);
        }

        /// <summary>
        /// E.g path = /presentValues/settings/meter/PhaseSelection => ReadBoolByPath( isDesired,"/presentValues/settings/meter/PhaseSelection");
        /// </summary>
        /// <param name="isDesired"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool? ReadBoolByPath(bool isDesired, string path)
        {
            return ReadBoolByPath(DeviceSettings, isDesired, path);
        }

        /// <summary>
        /// Read a string from the reported or desired settings document
        /// </summary>
        /// <param name="isDesired"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public string ReadString(bool isDesired, V2Setting setting)
        {
            // Any stored value is turned into text with ToString, so true becomes "True" and
            // numbers follow the current culture; a missing value gives null rather than an empty
            // string.
            return ReadObject(DeviceSettings, isDesired, setting.Section, setting.Key)?.ToString();
        }

        /// <summary>
        /// Used by HardwareModel when the model name cannot be parsed; null when there is no
        /// identity card.
        /// </summary>
        protected virtual string SerialNumber => DeviceSettings?.IdentityCard?.SerialNumber;
        /// <summary>
        /// Set once by the constructor and never replaced, so a reader always reflects the snapshot
        /// it was created with.
        /// </summary>
        protected DeviceInfoAndSettings DeviceSettings { get; }

        /// <summary>
        /// Builds the hard and soft generation limits from intent. Each MinMaxValueDto pairs bounds
        /// taken from the product specification with the current intent value. When intent is
        /// missing, the enable flags and values are null but the bounds are still filled in.
        /// </summary>
        protected GetAS4777_2_2020_GenerationLimitsSettingsDto GetGenerationLimitsSettingsIntent()
        {
            var enableHardLimit = DeviceSettings?.Intent?.GenerationHardLimitEnable;
            // Every ProductModelDefaults access repeats the hardware detection and the
            // specification lookup, so this method performs that lookup four times.
            var minGenerationHardVA = ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt();
            var maxGenerationHardVA = ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt();
            var generationHardValue = DeviceSettings?.Intent?.GenerationHardLimitVA?.AsInt();
            var generationHardDto = new MinMaxValueDto(minGenerationHardVA, maxGenerationHardVA, generationHardValue);

            var enableSoftLimit = DeviceSettings?.Intent?.GenerationSoftLimitEnable;
            var minGenerationSoftVA = ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt();
            var maxGenerationSoftVA = ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt();
            var generationSoftValue = DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt();
            var generationSoftDto = new MinMaxValueDto(minGenerationSoftVA, maxGenerationSoftVA, generationSoftValue);

            return new GetAS4777_2_2020_GenerationLimitsSettingsDto(enableHardLimit, generationHardDto, enableSoftLimit, generationSoftDto);
        }

        /// <summary>
        /// The hard export limit follows the same pattern as generation. The soft limit takes its
        /// minimum through AsInt, but its maximum is MaximumSiteExportWatts and its current value
        /// is SiteExportLimitInWatts, both passed as they are without conversion.
        /// </summary>
        protected GetAS4777_2_2020_ExportLimitsSettingsDto GetExportLimitsSettingsIntent()
        {
            var enableHardLimit = DeviceSettings?.Intent?.ExportHardLimitEnable;
            var minExportHardW = ProductModelDefaults.MinSiteExportPowerHardW.AsInt();
            var maxExportHardW = ProductModelDefaults.MaxSiteExportPowerHardW.AsInt();
            var exportHardValue = DeviceSettings?.Intent?.ExportHardLimitW?.AsInt();
            var exportHardDto = new MinMaxValueDto(minExportHardW, maxExportHardW, exportHardValue);

            return new GetAS4777_2_2020_ExportLimitsSettingsDto(
                 enableHardLimit,
                 exportHardDto,
                 DeviceSettings?.Intent?.EnableSiteExportLimit,
                 new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(), ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Intent?.SiteExportLimitInWatts)
                  );

        }

        /// <summary>
        /// Repeats the value-building steps of the generation and export helpers above rather than
        /// calling them. A change to the bounds or sources in either helper has to be made here as
        /// well, or the combined DTO will disagree with the separate ones.
        /// </summary>
        protected GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetGenerationAndExportLimitsSettingsIntent()
        {
            var enableHardLimit = DeviceSettings?.Intent?.GenerationHardLimitEnable;
            var minGenerationHardVA = ProductModelDefaults.MinSiteGenerationPowerHardVA.AsInt();
            var maxGenerationHardVA = ProductModelDefaults.MaxSiteGenerationPowerHardVA.AsInt();
            var generationHardValue = DeviceSettings?.Intent?.GenerationHardLimitVA?.AsInt();
            var generationHardDto = new MinMaxValueDto(minGenerationHardVA, maxGenerationHardVA, generationHardValue);

            var enableSoftLimit = DeviceSettings?.Intent?.GenerationSoftLimitEnable;
            var minGenerationSoftVA = ProductModelDefaults.MinSiteGenerationPowerSoftVA.AsInt();
            var maxGenerationSoftVA = ProductModelDefaults.MaxSiteGenerationPowerSoftVA.AsInt();
            var generationSoftValue = DeviceSettings?.Intent?.GenerationSoftLimitVA?.AsInt();
            var generationSoftDto = new MinMaxValueDto(minGenerationSoftVA, maxGenerationSoftVA, generationSoftValue);

            var enableHardExportLimit = DeviceSettings?.Intent?.ExportHardLimitEnable;
            var minExportHardW = ProductModelDefaults.MinSiteExportPowerHardW.AsInt();
            var maxExportHardW = ProductModelDefaults.MaxSiteExportPowerHardW.AsInt();
            var exportHardValue = DeviceSettings?.Intent?.ExportHardLimitW?.AsInt();
            var exportHardDto = new MinMaxValueDto(minExportHardW, maxExportHardW, exportHardValue);

            // The constructor arguments are positional, so the order of generation hard,
            // generation soft, export hard and then site export limit must match the DTO's
            // constructor.
            return new GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto(
                          enableHardLimit,
                           generationHardDto,
                           enableSoftLimit,
                           generationSoftDto,
                          enableHardExportLimit,
                           exportHardDto,
                           DeviceSettings?.Intent?.EnableSiteExportLimit,
                           new MinMaxValueDto(ProductModelDefaults.MinSiteExportPowerSoftW.AsInt(), ProductModelDefaults.MaximumSiteExportWatts, DeviceSettings?.Intent?.SiteExportLimitInWatts)
                       );

        }

    }
}
