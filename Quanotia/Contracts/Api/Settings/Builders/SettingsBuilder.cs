/*
 * Accumulates a JSON patch of desired device settings, alongside direct changes to the device's
 * settings intent, for subclasses that supply the concrete setting paths and value formats.
 * Callers chain the Add and Patch methods, each of which returns the builder, and finish with
 * ToPatch or ToPatchString. Those return a deep copy of the accumulated patch paired with the
 * device's intent. Values reach the shared DesiredPatch through AddValue, which turns a dotted
 * path into nested JSON objects via SettingsBuilderHelper; V2 settings get a "v2." prefix and a
 * section name. Intent updates are written straight onto DeviceSettings.Intent and stamped with
 * the instant given to the constructor. The hardware model and its firmware specification are
 * derived on each access from the device's model name, falling back to the serial number.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.ViewModels;
using Newtonsoft.Json;
using Quanotia.Contracts.Api.Settings.ChangeRequests;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.HardwareConfigurations;
using Quanotia.Public;
using Quanotia.Public.Api.Relays;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.Api.Settings.Readers;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Product;
using Quanotia.Units;
using NodaTime;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public abstract class SettingsBuilder<TR, TP> : ICommonSettingsBuilder where TR : ICommonSettingsReader where TP : SettingPaths
    {
        /// <summary>
        /// Root of the accumulated patch, which AddValue writes into and AddPatch merges into.
        /// Because of this, the order of calls decides which value wins when two writes share a
        /// path: a later AddValue overwrites the earlier leaf.
        /// </summary>
        protected JObject DesiredPatch { get; } = new JObject();

        /// <summary>
        /// The defaults describe a numeric, synchronised, custom-setting write; each subclass
        /// decides how these choices and the optional index and unique id become patch entries.
        /// </summary>
        public abstract ICommonSettingsBuilder PatchManagedInverterSetting(
            string settingName,
            JToken value,
            string settingIndex = null,
            InverterSettingValueType settingType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting,
            string uniqueId = null);

        public abstract ICommonSettingsBuilder BuildInverterPatch(RossDesiredSettings desired, IEnumerable<ManagedInverterSettingDesired> expectedSettings, Dictionary<string, object> toPatch);
        public abstract ICommonSettingsBuilder AddShadowScan(bool enableShadowScan);
        public abstract ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode);
        public abstract ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1);
        public abstract ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit);
        public abstract ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard);
        public abstract ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? generationLimit);
        public abstract ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power);
        public abstract ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits);
        public abstract ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits);
        public abstract ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits);
        public abstract ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits);
        public abstract ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId);
        public abstract ICommonSettingsBuilder AddBatterySettings(Manufacturer? manufacturer, int? batteryCount, int? maxChargeCurrent, int? maxDischargeCurrent, int? minSoc, int? minOffgridSoc);
        public abstract ICommonSettingsBuilder AddDualPathBatterySettings(DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto);
        public abstract ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings);
        public abstract ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings, LoadTypeDefinitionDto loadDefinition, string timeZoneId);
        public abstract ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings);
        public abstract ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2);
        public abstract ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions);
        public abstract ICommonSettingsBuilder AddDefaultTelemetryPeriod();
        public abstract ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc);
        public abstract ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest);
        public abstract ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed);
        public abstract ICommonSettingsBuilder RemoveSchedule(string scheduleId);
        public abstract ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc);
        public abstract ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan);
        public abstract ICommonSettingsBuilder AddMeterCheckModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration, Watt maxTestPower);
        public abstract ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts);
        public abstract ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag);
        public abstract (int, int) GetSchedulePriority();

        public abstract void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> patch);

        public abstract void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object> patch);

        public abstract void AddRelaySchedule(
            int relayNumber1Based,
            SetRelayScheduleDto schedule,
            string iANATimeZone,
            Dictionary<string, object> patch,
            Duration schedulesRemoveOlderThan);

        public abstract ICommonSettingsBuilder DisableAgeingMode();

        /// <summary>
        /// The instant is captured once, so every timestamp this builder writes to the intent
        /// (export, generation, data test) carries the same value.
        /// </summary>
        public SettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc, TR reader, TP paths)
        {
            this.DeviceSettings = deviceSettings;
            NowInUtc = nowInUtc;
            SettingPaths = paths;
            SettingsReader = reader;
        }

        /// <summary>
        /// Recomputed on every access, so a change to the device settings after construction
        /// changes the result.
        /// </summary>
        public HardwareModel HardwareModel
        {
            get
            {
                // Takes the first model name that is not null, empty or whitespace, in this order:
                // desired inverter settings, then reported inverter settings, then the identity
                // card, whose name may itself be null.
                string model = (!string.IsNullOrWhiteSpace(DeviceSettings?.Desired?.InverterSettings?.ModelName)
                               ? DeviceSettings?.Desired.InverterSettings.ModelName
                               : (!string.IsNullOrWhiteSpace(DeviceSettings?.Reported?.InverterSettings?.ModelName)
                                      ? DeviceSettings?.Reported?.InverterSettings?.ModelName
                                      : DeviceSettings?.IdentityCard?.ModelName));

                var parsed = HardwareModelHelpers.ParseModelName(model);
                if (parsed == HardwareModel.Unknown)
                {
                    // If we cannot detect the model from the name, fall back to the serial number.
                    parsed = HardwareModelHelpers.DetermineFromSerialNumber(this.SerialNumber);
                }
                return parsed;
            }
        }

        public HardwareFirmwareSpecification ProductModelDefaults
        {
            get
            {
                // An identity card with no software version passes a null version string.
                ModelInfo info = new ModelInfo(this.HardwareModel,
                                               this.DeviceSettings?.IdentityCard?.FirmwareVersion,
                                               this.DeviceSettings?.IdentityCard?.SoftwareVersion?.RossVersionNumber?.ToString());

                // The factory receives the derived hardware model plus the identity card's
                // firmware and software versions; either version may be null when the identity
                // card or its fields are absent.
                HardwareFirmwareSpecification hardwareFirmwareSpecification = SpecificationFactory.Get(info);
                return hardwareFirmwareSpecification;
            }
        }

        /// <summary>
        /// Typed as the common reader interface rather than TR, so code outside subclasses sees
        /// only ICommonSettingsReader members.
        /// </summary>
        public ICommonSettingsReader SettingsReader { get; }

        protected TP SettingPaths { get; }
        protected string SerialNumber => DeviceSettings?.IdentityCard?.SerialNumber;
        protected DeviceInfoAndSettings DeviceSettings { get; }
        protected Instant NowInUtc { get; }


        /// <summary>
        /// Writes at a dotted path relative to the patch root. For example, "v2.site.x" becomes
        /// {"v2":{"site":{"x":value}}}, creating missing objects on the way and overwriting an
        /// existing leaf.
        /// </summary>
        public ICommonSettingsBuilder PatchAbitrarySetting(string settingPath, JToken value)
        {
            AddValue(this.DesiredPatch, settingPath, value);
            return this;
        }

        public ICommonSettingsBuilder AddPatch(JToken patch)
        {
            // Union keeps the existing array and appends only those items from the incoming patch
            // that are not already present. Merge copies explicit null values from the incoming
            // patch instead of skipping them.
            this.DesiredPatch.Merge(patch,
                                    new JsonMergeSettings
                                    {
                                        MergeArrayHandling = MergeArrayHandling.Union,
                                        MergeNullValueHandling = MergeNullValueHandling.Merge,
                                    });
            return this;
        }

        public (JToken patch, DeviceSettingsIntent intent) ToPatch()
        {
            // Deep clone, so later calls on this builder do not alter a patch already handed out;
            // only the patch is cloned, not the intent.
            JToken patch = this.DesiredPatch.DeepClone();
            return (patch, this.DeviceSettings.Intent);
        }

        public (string patch, DeviceSettingsIntent intent) ToPatchString()
        {
            JToken patch = this.DesiredPatch.DeepClone();
            // Serialises the copy produced by ToPatch using the project's formatted JSON settings.
            string json = JsonConvert.SerializeObject(ToPatch().patch, Serialization.QuanotiaFormattedJsonSettings);
            return (json, this.DeviceSettings.Intent);
        }

        public ICommonSettingsBuilder AddSiteCoordinator(SiteSettingsChangeRequestDto siteCoordinator, SettingChangeRequestDto request)
        {
            // The site coordinator goes to the intent, while the request DTO is converted with
            // JToken.FromObject and stored whole at the subclass-supplied SiteSetting path.
            this.DeviceSettings.Intent.Site = siteCoordinator;

            JToken value = JToken.FromObject(request);

            AddValue(this.DesiredPatch, SettingPaths.SiteSetting, value);
            return this;
        }

        public ICommonSettingsBuilder AddSiteLimits(Watt? softExportLimit, Watt? hardExportLimit, VoltAmps? generationLimit)
        {
            // Export limits are written before the generation limit, which only affects the
            // outcome if a subclass maps both to the same path.
            AddSoftAndHardSiteExportLimit(softExportLimit, hardExportLimit);
            AddSoftSiteGenerationLimit(generationLimit);
            return this;
        }

        public ICommonSettingsBuilder AddSoftSiteLimits(Watt? exportLimit, VoltAmps? generationLimit)
        {
            AddSoftSiteExportLimit(exportLimit);
            AddSoftSiteGenerationLimit(generationLimit);
            return this;
        }

        public ICommonSettingsBuilder AddExportSiteLimits(Watt? softExportLimit, Watt? hardExportLimit)
        {
            AddSoftAndHardSiteExportLimit(softExportLimit, hardExportLimit);
            return this;
        }

        public ICommonSettingsBuilder AddDataTestSettings(bool? haveDataTest)
        {
            // Only the intent changes here; nothing is added to the patch, so this call shows up
            // in ToPatch only through the returned intent.
            this.DeviceSettings.Intent.DataTestModifiedUtc = NowInUtc;
            this.DeviceSettings.Intent.HaveDataTest = haveDataTest;
            return this;
        }

        /// <summary>
        /// Builds "v2.&lt;section&gt;.&lt;key&gt;"; for example, section Meter with key "x" gives
        /// "v2.meter.x". A BatteryStack section throws NotSupportedException before anything is
        /// written.
        /// </summary>
        protected static void AddValue(JToken subsection, V2Setting setting, JToken value) => AddValue(subsection, "v2." + ToString(setting.Section) + "." + setting.Key, value);
        protected static void AddValue(JToken subsection, V2Section section, string settingName, JToken value) => AddValue(subsection, "v2." + ToString(section) + "." + settingName, value);

        public static void AddValue(JToken subsection, string settingPath, JToken value) => SettingsBuilderHelper.AddValue(subsection, settingPath, value);

        /// <summary>
        /// Checks the value already stored in the device settings (desired when isDesired is true,
        /// otherwise reported), not this builder's pending patch. The write happens only when that
        /// read returns null.
        /// </summary>
        protected static void AddValueIfNotSet(DeviceInfoAndSettings deviceSettings,
                                               bool isDesired,
                                               JToken subsection,
                                               V2Setting setting,
                                               JToken value)
        {
            var checkValue = Readers.SettingsReader.ReadObject(deviceSettings, isDesired, setting.Section, setting.Key);

            if (checkValue == null)
            {
                AddValue(subsection, setting, value);
            }
        }

        /// <summary>
        /// Same rule as the V2Setting overload, with the existing value looked up by dotted path
        /// instead of by section and key.
        /// </summary>
        protected static void AddValueIfNotSet(DeviceInfoAndSettings deviceSettings,
                                               bool isDesired,
                                               JToken subsection,
                                               string settingPath,
                                               JToken value)
        {
            var checkValue = Readers.SettingsReader.ReadObjectByPath<JToken>(deviceSettings, isDesired, settingPath);

            if (checkValue == null)
            {
                AddValue(subsection, settingPath, value);
            }
        }

        /// <summary>
        /// The null check runs before any field changes, so a missing argument leaves the intent
        /// untouched; all four generation fields are copied as given.
        /// </summary>
        protected void UpdateGenerationLimitIntent(ISetAS4777_2_2020_GenerationLimitSettingsDto limits)
        {
            if (limits == null)
            {
                throw new SettingValidationException("Missing data");
            }

            this.DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;
            this.DeviceSettings.Intent.GenerationHardLimitEnable = limits.GenerationHardLimitEnable;
            this.DeviceSettings.Intent.GenerationHardLimitVA = limits.GenerationHardLimitVA;
            this.DeviceSettings.Intent.GenerationSoftLimitEnable = limits.GenerationSoftLimitEnable;
            this.DeviceSettings.Intent.GenerationSoftLimitVA = limits.GenerationSoftLimitVA;
        }

        protected void UpdateExportLimitIntent(ISetAS4777_2_2020_ExportLimitSettingsDto limits)
        {
            if (limits == null)
            {
                throw new SettingValidationException("Missing data");
            }

            // Both export timestamps are stamped first. The soft limit maps onto the site export
            // fields, and a null ExportSoftLimitW stays null rather than becoming a number.
            UpdateIntentExportLimitTimestamps();

            this.DeviceSettings.Intent.ExportHardLimitEnable = limits.ExportHardLimitEnable;
            this.DeviceSettings.Intent.ExportHardLimitW = limits.ExportHardLimitW;
            this.DeviceSettings.Intent.EnableSiteExportLimit = limits.ExportSoftLimitEnable;
            this.DeviceSettings.Intent.SiteExportLimitInWatts = limits.ExportSoftLimitW?.AsInt();
        }

        /// <summary>
        /// The export-limit and site-export timestamps are always set together to the builder's
        /// single instant.
        /// </summary>
        protected void UpdateIntentExportLimitTimestamps()
        {
            this.DeviceSettings.Intent.ExportLimitsModifiedDateUtc = NowInUtc;

            this.DeviceSettings.Intent.SiteExportModifiedDateUtc = NowInUtc;
        }

        /// <summary>
        /// Maps a section to its JSON key; BatteryStack and any unlisted value throw, so the V2
        /// AddValue overloads cannot write them.
        /// </summary>
        private static string ToString(V2Section section)
        {
            switch (section)
            {
                case V2Section.Inverter:
                    return "inverter";
                case V2Section.Meter:
                    return "meter";
                case V2Section.BatteryManager:
                    return "batteryManager";
                case V2Section.BatteryStack:
                    // No definition on JSONPath for V5L0 battery_stacks section.
                    throw new NotSupportedException("Writing battery stack settings is not supported");
                case V2Section.InverterControl:
                    return "inverterControl";
                case V2Section.Site:
                    return "site";
                case V2Section.Constraints:
                    return "constraints";
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
