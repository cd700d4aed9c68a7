/*
 * Declares the contracts for reading a device's logical settings and for building a settings
 * patch. ICommonSettingsReader returns typed views of settings from a chosen
 * UniveralSettingSource. ICommonSettingsBuilder exposes such a reader plus Add, Patch, Remove and
 * Update methods that return the builder interface, so calls chain. ToPatch and ToPatchString
 * close a chain by returning the patch, as a JToken or a string, paired with a
 * DeviceSettingsIntent.
 */
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Public.Api.Relays;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using Quanotia.Contracts.Api.Settings.Builders;
using NodaTime;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.Api.Settings.ChangeRequests;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.HardwareConfigurations;

namespace Quanotia.Contracts.Api.Settings
{
    /// <summary>
    /// Many getters take a UniveralSettingSource that chooses desired, reported or intent values,
    /// and most default to Desired.
    /// </summary>
    public interface ICommonSettingsReader
    {
        /// <summary>
        /// The optional version defaults to null, in which case no version is passed.
        /// </summary>
        IEnumerable<UniversalSettingId> GetSupportedUniveralSettings(int? version = null);
        HardwareModel HardwareModel { get;}
        HardwareFirmwareSpecification ProductModelDefaults { get;}

        ShadowScanSettingsDto GetShadowScanSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        ACCoupledSettingsDto GetACCoupledSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        PowerFactorSettingsDto GetPowerFactor(UniveralSettingSource source = UniveralSettingSource.Desired);
        /// <summary>
        /// Takes no source argument, unlike the neighbouring getters.
        /// </summary>
        SiteLimits GetSiteLimits();
        SiteExportSettingsDto GetSiteExportLimitSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        GetAS4777_2_2020_GenerationAndExportLimitsSettingsDto GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        GetAS4777_2_2020_ExportLimitsSettingsDto GetAS4777SiteExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        GetAS4777_2_2020_GenerationLimitsSettingsDto GetAS4777GenerationExportLimitsSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        /// <summary>
        /// Unlike the other AS4777 getters, this one and the next take the source with no default,
        /// so callers must name it.
        /// </summary>
        GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto GetAS4777GoodWeSiteExportLimitSettings(UniveralSettingSource source);
        GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto GetAS4777GoodWeSiteGenerationLimitSettings(UniveralSettingSource source);
        GridProfileSettingsDto GetGridProfileSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        BatterySettingsDto GetBatterySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        DualPathBatterySettingsDto GetDualPathBatterySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        List<RelaySettingsDto> GetRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        SmartRelaySettingsDto GetSmartRelaySettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        TimeZoneAliasSettingsDto GetTimeZoneAliasSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        CtFlipStatusDto GetCtFlipSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        IEnumerable<string> GetGridSafetyDifferences(IEnumerable<ManagedInverterSetting> expectedSettings);
        /// <summary>
        /// The long? return type lets callers receive no version at all.
        /// </summary>
        long? GetVersionOfCorrespondingDesiredFromReported();
        bool IsBatteryMismatchProtectionEnabled();
        bool? GetDredSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        TimeSpan? GetPowerRampRateLimit();
        GetInverterModeSettingsDto GetDesiredPowerModeSchedulesForPortal();
        (IList<PowerModeSchedule>, IList<DailyPowerModeSchedule>) GetDesiredPowerModeSchedules();
        MeterCommunicationInfoDto GetReportedGridMeterCommunicationInfo();
        MeterTestSettingsDto GetMeterTestSettings(UniveralSettingSource source = UniveralSettingSource.Desired);
        string GetSerialNumberActual();
        /// <summary>
        /// Defaults to Reported, unlike every other getter here whose source has a default of
        /// Desired.
        /// </summary>
        string GetFirmwareVersion(FirmwareType firmwareType, UniveralSettingSource source = UniveralSettingSource.Reported);
    }
    /// <summary>
    /// These methods are methods on the CommonSettingsBuilder which require a reader.
    /// </summary>
    public interface ICommonSettingsBuilder2
    {
        /// <summary>
        /// Takes the desired settings as a raw string, not as a parsed object.
        /// </summary>
        List<string> GetExistingOperatingEnvelopeScheduleIds(string desired);
        /// <summary>
        /// Returns a function rather than a result: callers invoke it with a ConstraintInfoDto and
        /// a bool to get a JObject.
        /// </summary>
        Func<ConstraintInfoDto, bool, JObject> GetFromConstraintToSchedule();
    }
    /// <summary>
    /// Fluent contract: methods returning ICommonSettingsBuilder can be chained, while
    /// SetRelayMode, DeleteRelaySchedule and AddRelaySchedule return void and take a caller-owned
    /// patch dictionary instead.
    /// </summary>
    public interface ICommonSettingsBuilder
    {
        /// <summary>
        /// Exposes a reader so callers can read settings while building changes.
        /// </summary>
        ICommonSettingsReader SettingsReader { get;}

        /// <summary>
        /// Only settingName and value are required; the rest default to a numeric, synchronised
        /// custom setting with no index or unique id.
        /// </summary>
        ICommonSettingsBuilder PatchManagedInverterSetting(string settingName, JToken value, string settingIndex = null,
            InverterSettingValueType settingType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting,
            string uniqueId = null);

        /// <summary>
        /// Takes the desired settings, the expected inverter settings and a dictionary of values to
        /// patch in a single call.
        /// </summary>
        ICommonSettingsBuilder BuildInverterPatch(RossDesiredSettings desired, IEnumerable<ManagedInverterSettingDesired> expectedSettings, Dictionary<string, object> toPatch);

        ICommonSettingsBuilder AddShadowScan(bool enableShadowScan);
        ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power);
        ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode);
        /// <summary>
        /// The parameter name states a -1 to 1 range; the nullable type also accepts null.
        /// </summary>
        ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1);
        ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits);
        ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits);
        ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits);
        ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits);
        /// <summary>
        /// Every argument is nullable; the two Soc values are named as 0 to 100 figures.
        /// </summary>
        ICommonSettingsBuilder AddBatterySettings(Manufacturer? manufacturer, int? batteryCount, int? maxChargeCurrent, int? maxDischargeCurrent, int? minSoc0to100, int? minOffgridSoc0to100);
        ICommonSettingsBuilder AddDualPathBatterySettings(DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto);
        ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings);
        ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings, LoadTypeDefinitionDto loadTypeDefinition, string timeZoneId);
        ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings);
        /// <summary>
        /// The period is a NodaTime Duration and the end an optional Instant;
        /// AddDefaultTelemetryPeriod below takes no arguments at all.
        /// </summary>
        ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc);
        ICommonSettingsBuilder AddDefaultTelemetryPeriod();
        /// <summary>
        /// Both flip flags are nullable and passed independently.
        /// </summary>
        ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2);
        ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions);
        /// <summary>
        /// Takes a setting path and one JToken value, whereas AddPatch takes a whole JToken patch.
        /// </summary>
        ICommonSettingsBuilder PatchAbitrarySetting(string settingPath, JToken value);
        ICommonSettingsBuilder AddPatch(JToken patch);
        (JToken patch, DeviceSettingsIntent intent) ToPatch();
        (string patch, DeviceSettingsIntent intent) ToPatchString();
        /// <summary>
        /// Overload named just Add; its argument type selects the third-party CT election change.
        /// </summary>
        ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest);
        ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit);
        ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? limit);
        ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed);
        /// <summary>
        /// Takes both the site change and the change request it belongs to.
        /// </summary>
        ICommonSettingsBuilder AddSiteCoordinator(SiteSettingsChangeRequestDto siteCoordinator,
            SettingChangeRequestDto request);


        /// <summary>
        /// Three site limit variants: this one takes soft export, hard export and generation;
        /// AddSoftSiteLimits drops the hard limit; AddExportSiteLimits drops generation.
        /// </summary>
        ICommonSettingsBuilder AddSiteLimits(Watt? softExportLimit, Watt? hardExportLimit,
            VoltAmps? generationLimit);

        ICommonSettingsBuilder AddSoftSiteLimits(Watt? exportLimit,
            VoltAmps? generationLimit);

        ICommonSettingsBuilder AddExportSiteLimits(Watt? softExportLimit, Watt? hardExportLimit);
        
        /// <summary>
        /// Takes a settingId along with the ramp time, whereas the reader's GetPowerRampRateLimit
        /// returns a nullable TimeSpan.
        /// </summary>
        ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId);

        /// <summary>
        /// Note that this requires the deviceId to be set on the settings patch builder.
        /// </summary>
        ICommonSettingsBuilder RemoveSchedule(string scheduleId);

        /// <summary>
        /// Note that this requires the deviceId to be set on the settings patch builder.
        /// </summary>
        ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc);

        /// <summary>
        /// Note that this requires the deviceId to be set on the settings patch builder.
        /// </summary>
        ICommonSettingsBuilder AddPowerModeSchedule(Contracts.Api.Settings.PowerModeSchedule s, int removeOlderThan);

        /// <summary>
        /// Note that this requires the deviceId to be set on the settings patch builder.
        /// </summary>
        ICommonSettingsBuilder AddMeterCheckModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration, Watt maxTestPower);

        ICommonSettingsBuilder DisableAgeingMode();
        (int, int) GetSchedulePriority();

        /// <summary>
        /// Relay numbers count from 1, here and in the two methods below.
        /// </summary>
        void SetRelayMode(int relayNumber1Based, Builders.RelayMode setMode, Dictionary<string, object> patch);
        void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object> patch);
        /// <summary>
        /// Takes the IANA time zone name as a string and schedulesRemoveOlderThan as a Duration,
        /// whereas AddPowerModeSchedule takes removeOlderThan as an int.
        /// </summary>
        void AddRelaySchedule(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, Duration schedulesRemoveOlderThan);
        /// <summary>
        /// Mode is a plain int and power a decimal in watts, not a typed enum or a Watt value.
        /// </summary>
        ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts);
        ICommonSettingsBuilder AddDataTestSettings(bool? haveDataTest);
        ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag);
    }
}
