/*
 * Builds a patch of desired settings for ESGen2 devices and keeps a matching record of each
 * request on DeviceSettings.Intent. Most public methods write the request and a NowInUtc timestamp
 * onto the intent, then call AddValue to put device values into DesiredPatch at paths from
 * ESGen2SettingPaths. Existing values are read from the stored desired settings (and for CT flips,
 * the reported settings) through Readers or DeviceSettings.Desired, never from the patch being
 * built. Schedule changes write under v2.schedules.schedules and add one to the stored schedule
 * version. Most methods return this for chaining, but the smart relay and time zone alias methods
 * can return null, and several formats throw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NodaTime;
using NodaTime.Extensions;
using Quanotia.Contracts.Api.Settings.ChangeRequests;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.ViewModels;
using Quanotia.Public.Api.Relays;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Builders;

/// <summary>
/// Data class to construct changes to a Gen2 device's settings configuration.
/// These settings can then be serialised and written into Iot Hub, which forms the desired config for such devices.
/// 
/// Note that the source Iot Hub Device twin for the device is NOT loaded here. The application only works with the desired settings.
///
/// Filling this in means carefully working through the various settings fields where devices are configured. On Rumba these were
/// split among a number of different request objects for Site, Inverter configs, relay configs etc.
/// Moving close to what the device expects means reading in the various requests as needed then applying the corresponding
/// settings to the relevant part of the class
/// </summary>
[SuppressMessage("Warning Category", "SA1202:Elements should be ordered by access", Justification = "This class will be updated heavily and given the ordering makes it easier to compare with other devices we'll keep the ordering semantically similar rather than by accessibility.")]
#pragma warning disable S2094 // Classes should not be empty
public class ESGen2SettingsBuilder : SettingsBuilder<ESGen2SettingsReader, ESGen2SettingPaths>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ESGen2SettingsBuilder"/> class.
    /// </summary>
    /// <param name="deviceSettings">Existing device settings configuration that may be altered.</param>
    /// <param name="nowInUtc">System clock representing the current time in UTC.</param>
    public ESGen2SettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc)
        : base(
            deviceSettings,
            nowInUtc,
            new ESGen2SettingsReader(deviceSettings),
            new ESGen2SettingPaths())
    {
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder PatchManagedInverterSetting(
        string settingName,
        JToken value,
        string settingIndex = null,
        InverterSettingValueType settingType = InverterSettingValueType.Numeric,
        InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
        InverterSettingSource source = InverterSettingSource.CustomSetting,
        string uniqueId = null)
    {
        // Only the name and value are used. The value goes into the Inverter section under
        // settingName as given, with no type conversion.
        AddValue(DesiredPatch, V2Section.Inverter, settingName, value);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder BuildInverterPatch(
        RossDesiredSettings desired,
        IEnumerable<ManagedInverterSettingDesired> expectedSettings,
        Dictionary<string, object> toPatch)
    {
        // Settings are added to the caller's dictionary under v2, then inverter, not to
        // DesiredPatch.
        var v2 = toPatch.EnsureSubtree("v2").EnsureSubtree("inverter");
        foreach (var setting in expectedSettings)
        {
            // ToPatchValue turns the stored string into the JSON type for its value type, so
            // "00:01:30" of type TimeSpan becomes 90.0 seconds.
            var value = ToPatchValue(setting);
            // Keyed by name, so a later setting with the same name replaces an earlier one.
            v2[setting.Name] = value;
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
    {
        // The intent flag and its timestamp are written before the patch value, the same order the
        // other simple toggles below use.
        DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
        DeviceSettings.Intent.EnableShadowScanModifiedUtc = NowInUtc;

        AddValue(DesiredPatch, ESGen2SettingPaths.ShadowScan, enableShadowScan);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
    {
        // A null subscription is written to both intent and patch, so null clears the value.
        DeviceSettings.Intent.DredSubscribed = dredSubscribed;
        DeviceSettings.Intent.DredSubscribedModifiedUtc = NowInUtc;

        AddValue(DesiredPatch, ESGen2SettingPaths.DredSubscribed, dredSubscribed);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
    {
        // Null is passed through to the patch as well as to the intent.
        DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
        DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = NowInUtc;

        AddValue(DesiredPatch, ESGen2SettingPaths.MeterConnectCheckFlagPath, meterConnectCheckFlag);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode)
    {
        DeviceSettings.Intent.EnableACCoupledMode = enableACCoupledMode;
        DeviceSettings.Intent.EnableACCoupledModeModifiedUtc = NowInUtc;
        // The on/off value is always written; the CT number is only touched when enabling.
        AddValue(DesiredPatch, ESGen2SettingPaths.ACCoupledOnOff, enableACCoupledMode);
        if (enableACCoupledMode)
        {
            // Reads the CT number already in the stored desired settings, not in the current
            // patch.
            var selectedCt = Readers.SettingsReader.ReadInt(DeviceSettings, isDesired: true, ESGen2SettingPaths.ACCoupledCtNumber);
            // When AC coupling is turned on with no CT chosen, CT1 is picked by default through
            // Add. A CT already set is left alone, and turning the mode off leaves the CT number
            // as it is.
            if (!selectedCt.HasValue)
            {
                var ctSelection = new ThirdPartyCtElectionRequestDto
                {
                    CtAlignedWithThirdPartyExport = ThirdPartyExportCt.Ct1,
                };
                Add(ctSelection);
            }
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
    {
        DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
        DeviceSettings.Intent.PowerFactorModifiedUtc = NowInUtc;
        // The value in the range -1 to 1 is written unchanged. A null goes into the patch as null.
        AddValue(DesiredPatch, ESGen2SettingPaths.PowerFactorMinus1To1, powerFactorMinus1To1);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
    {
        // Null means no limit: the enable flag becomes false and the watt value null.
        DeviceSettings.Intent.EnableSiteExportLimit = limit.HasValue;
        DeviceSettings.Intent.SiteExportLimitInWatts = limit?.AsInt(Watt.Unit);

        // The DTO path below sets SiteExportLimitInWatts again from the same limit, so the two
        // writes agree.
        UpdateIntentExportLimitTimestamps();
        // A value maps to SoftLimit and null to NoLimit. For example, 5000 W writes type
        // "SoftLimit" with soft max 5000, and null writes "Off" with soft max 0.
        AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
            limit != null ? GoodWeSiteExportLimitType.SoftLimit : GoodWeSiteExportLimitType.NoLimit,
            limit));
        return this;
    }

    /// <inheritdoc />
    public ICommonSettingsBuilder AddHardSiteExportLimit(Watt? limit)
    {
        DeviceSettings.Intent.ExportHardLimitEnable = limit.HasValue;
        // Stored on the intent as a whole number of watts.
        DeviceSettings.Intent.ExportHardLimitW = (Watt?)limit?.AsInt(Watt.Unit);

        UpdateIntentExportLimitTimestamps();
        // A non-null limit maps to HardLimit, and the two-argument AddGoodWeAS4777SiteExportLimit
        // throws NotImplementedException for that type. Only a null limit gets through and writes
        // "Off".
        AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
            limit != null ? GoodWeSiteExportLimitType.HardLimit : GoodWeSiteExportLimitType.NoLimit,
            limit));
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
    {
        // Only one kind of limit may be given per call. Giving both throws before anything
        // changes.
        if (soft.HasValue && hard.HasValue)
        {
            throw new NotSupportedException(
                "This inverter does not support both hard and soft site export limits at the same time");
        }

        // The intent fields of the unused kind are cleared first, then the matching method sets
        // the other kind. When both are null the soft branch runs and writes "Off".
        if (hard.HasValue)
        {
            DeviceSettings.Intent.EnableSiteExportLimit = false;
            DeviceSettings.Intent.SiteExportLimitInWatts = default;
            AddHardSiteExportLimit(hard);
        }
        else
        {
            DeviceSettings.Intent.ExportHardLimitEnable = false;
            DeviceSettings.Intent.ExportHardLimitW = default;
            AddSoftSiteExportLimit(soft);
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power) =>
        throw new NotSupportedException("GEN3 inverters do not support export limit in this format");

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits) =>
        throw new NotSupportedException("GEN3 inverters do not support generation limits");

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits) =>
        throw new NotSupportedException("GEN3 inverters do not support this format of export limits");

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddGenerationAndExportLimits(
        SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits) => throw new NotSupportedException(
        "GEN3 inverters do not support this format of export limits");

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(
        SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits)
    {
        // A null type is treated as NoLimit for the patch.
        var limitType = limits.LimitType ?? GoodWeSiteExportLimitType.NoLimit;
        // This check uses the raw type, so a null type stores the given watts, or 0 if none.
        // NoLimit stores null on the intent, and the patch then gets 0 through the ?? below.
        DeviceSettings.Intent.SiteExportLimitInWatts =
            limits.LimitType == GoodWeSiteExportLimitType.NoLimit ? null : limits.LimitInWatts?.AsInt() ?? 0;
        UpdateIntentExportLimitTimestamps();
        // The watt value sent to the patch comes from the intent just set, so NoLimit always
        // writes soft max 0.
        return AddGoodWeAS4777SiteExportLimit(limitType, DeviceSettings.Intent.SiteExportLimitInWatts ?? 0);
    }

    /// <inheritdoc />
    public ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(
        GoodWeSiteExportLimitType limitType,
        int limitValue)
    {
        // Enum values not listed here write nothing and still return this.
        switch (limitType)
        {
            case GoodWeSiteExportLimitType.NoLimit:
                // NoLimit writes "Off" and still writes the soft max, so the soft max value is
                // always replaced.
                AddValue(DesiredPatch, ESGen2SettingPaths.ExportLimitType, "Off");
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.ExportLimitSoftMax,
                    limitValue);
                break;
            // SoftLimit falls through to FlexibleSoftLimit, so both write "SoftLimit".
            case GoodWeSiteExportLimitType.SoftLimit:
            
            case GoodWeSiteExportLimitType.FlexibleSoftLimit:
                AddValue(DesiredPatch, ESGen2SettingPaths.ExportLimitType, "SoftLimit");
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.ExportLimitSoftMax,
                    limitValue);
                break;
            case GoodWeSiteExportLimitType.HardLimit:
                throw new NotImplementedException("Hard export limits are not supported for GEN3");
            case GoodWeSiteExportLimitType.GoodWeSpecial:
                throw new NotImplementedException("Hard export limits are not supported for GEN3");
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest)
    {
        // NEM12 data aligns with CT1 and this value feeds
        // gen 2 and gen 3 portal pages for whether see reading
        // solar or grid as negative on the site details cards.
        // Gen2: bit offset 5 (32) - Grid data CT 1 = false, CT2 = true see Enum: ThirdPartyCtMappingSiteSelection
        // Gen3: settings setting 1362 (SR_ACCOUPLED_CT) SHOULD be 1 for CT1
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.ACCoupledCtNumber,
            (int)thirdPartyCtElectionRequest.CtAlignedWithThirdPartyExport.Value);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? limit)
    {
        DeviceSettings.Intent.GenerationSoftLimitEnable = limit != null;
        DeviceSettings.Intent.GenerationSoftLimitVA = limit;
        DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;
        throw new Exception("Setting generation limits for GEN3 inverters is not supported yet");
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddBatterySettings(
        Manufacturer? manufacturer,
        int? batteryCount,
        int? maxChargeCurrent,
        int? maxDischargeCurrent,
        int? minSoc0to100,
        int? minOffgridSoc0to100)
    {
        // AS4777 list different battery protocol for Pylon and Quanotia, but the only difference is supply voltage
        // We will handle separately to reduce number of protocols
        Manufacturer? mappedManufacturer = Manufacturer.None;
        // Pylon and Quanotia packs are both reported to the intent as Pylon. BatteryType keeps the
        // manufacturer that was actually requested.
        switch (manufacturer)
        {
            // Pylon and Quanotia both end up as Pylon in BatteryManufacturer, while BatteryType
            // keeps the requested name.
            case Manufacturer.Pylon:
                mappedManufacturer = Manufacturer.Pylon;
                DeviceSettings.Intent.BatteryType = manufacturer.ToString();
                break;
            case Manufacturer.Quanotia:
                // On GoodWe, Quanotia mapped as Pylon with a different supply voltage
                mappedManufacturer = Manufacturer.Pylon;
                DeviceSettings.Intent.BatteryType = manufacturer.ToString();
                break;
            // Any other manufacturer, or null, is stored unchanged. Null leaves both intent fields
            // null.
            default:
                mappedManufacturer = manufacturer;
                DeviceSettings.Intent.BatteryType = mappedManufacturer.HasValue ? mappedManufacturer.ToString() : null;
                break;
        }

        DeviceSettings.Intent.BatteryManufacturer = mappedManufacturer.HasValue ? mappedManufacturer.ToString() : null;
        DeviceSettings.Intent.BatteryCount = batteryCount;
        DeviceSettings.Intent.BatteryMaxChargeCurrent = maxChargeCurrent;
        DeviceSettings.Intent.BatteryMaxDischargeCurrent = maxDischargeCurrent;
        DeviceSettings.Intent.BatteryMinSoc = minSoc0to100;
        DeviceSettings.Intent.BatteryMinOffgridSoc = minOffgridSoc0to100;
        DeviceSettings.Intent.BatterySettingsModifiedUtc = NowInUtc;

        // Protocol and architecture come from the requested manufacturer, not the mapped one, so
        // Quanotia is looked up as itself here.
        var (protocol, architecture) = ESGen2SettingsReader.FromManufacturer(manufacturer);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.BatteryProtocol,
            protocol);
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.BatteryType,
            manufacturer.ToString());

        // AS4777 lists battery architecture, but it's only important for Pylon
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.BatteryArchitecture,
            architecture);

        // Count and current limits are written as given, null included, so a null clears the
        // device value.
        AddValue(DesiredPatch, ESGen2SettingPaths.BatteryCount, batteryCount);

        AddValue(DesiredPatch, ESGen2SettingPaths.BatteryMaxChargeCurrent, maxChargeCurrent);
        AddValue(DesiredPatch, ESGen2SettingPaths.BatteryMaxDischargeCurrent, maxDischargeCurrent);

        // The intent keeps state of charge as 0 to 100, but the device path takes 0 to 1. For
        // example, 20 becomes 0.2 and null stays null.
        AddValue(DesiredPatch, ESGen2SettingPaths.BatteryMinSoc0to1, minSoc0to100 == null ? (decimal?)null : (decimal)minSoc0to100 / 100);

        AddValue(DesiredPatch, ESGen2SettingPaths.BatteryMinOffgridSoc0to1, minOffgridSoc0to100 == null ? (decimal?)null : (decimal)minOffgridSoc0to100 / 100);

        // Runs last so the module defaults are added after the requested battery values are in the
        // patch.
        AddAdditionalRequiredGen3BatterySettings(manufacturer);

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddDualPathBatterySettings(
        DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto) => this;

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
    {
        // At most four relays map onto the four fixed relay paths below. A fifth throws before the
        // intent changes.
        if (relaySettings?.Count() > 4)
        {
            throw new ArgumentException("Relay settings exceeds the supported number of relays.");
        }

        // The whole list is kept on the intent, including any null entries.
        DeviceSettings.Intent.RelaySettings = relaySettings.ToList();
        DeviceSettings.Intent.RelaySettingsModifiedUtc = NowInUtc;

        // Index runs from 1 so it matches the relay numbers in the switch. Skip picks the item at
        // that position.
        for (var index = 1; index <= relaySettings.Count(); index++)
        {
            var settings = relaySettings.Skip(index - 1).FirstOrDefault();
            // A null entry stops the loop, so relays after it get no patch values. For example,
            // [r1, null, r3] writes only relay 1.
            if (settings == null)
            {
                break;
            }

            switch (index)
            {
                case 1:
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay1ActiveHigh,
                        settings.Active);
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay1Installed,
                        settings.Installed);
                    break;
                case 2:
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay2ActiveHigh,
                        settings.Active);
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay2Installed,
                        settings.Installed);
                    break;
                case 3:
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay3ActiveHigh,
                        settings.Active);
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay3Installed,
                        settings.Installed);
                    break;
                case 4:
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay4ActiveHigh,
                        settings.Active);
                    AddValue(
                        DesiredPatch,
                        ESGen2SettingPaths.SmartRelayRelay4Installed,
                        settings.Installed);
                    break;
            }
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddSmartRelaySettings(
        SmartRelaySettingsDto smartRelaySettings,
        LoadTypeDefinitionDto loadDefinition,
        string timeZoneId)
    {
        // A null request returns null, not this, so a chained call made after it would fail.
        if (smartRelaySettings == null)
        {
            return null;
        }

        DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
        DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = NowInUtc;

        // A missing Installed value counts as not installed.
        var relayInstalled = smartRelaySettings.Installed ?? false;
        var relayControlMode = smartRelaySettings.Mode;
        var onDelay = smartRelaySettings.OnDelay;
        var offDelay = smartRelaySettings.OffDelay;
        var minRunTime = smartRelaySettings.MinRunTime;
        var minOffTime = smartRelaySettings.MinOffTime;
        var timeZoneAlias = smartRelaySettings.TimeZoneAlias;

        // We should always be in Schedule mode when a zone has relay installed and enabled
        if ((smartRelaySettings.Enabled ?? false) && relayInstalled)
        {
            timeZoneAlias ??= timeZoneId;
            relayControlMode = SmartRelayMode.Schedule;
        }

        // Manual is forced when a mode is given for an uninstalled relay, when an installed relay
        // has no mode, or when the request turns the relay off with its original Mode set to Auto.
        // For example, installed with no mode and not enabled becomes Manual, and installed and
        // enabled stays Schedule.
        if ((!relayInstalled && relayControlMode.HasValue)
            || (relayInstalled && !relayControlMode.HasValue)
            || (smartRelaySettings.Enabled == false && smartRelaySettings.Mode == SmartRelayMode.Auto))
        {
            relayControlMode = SmartRelayMode.Manual;
        }

        // If load definition exists we'll take its timings (load definition has compliance checking among rest of implications)
        if (loadDefinition != null)
        {
            SetDefault(ref onDelay, loadDefinition.OnDelay);
            SetDefault(ref offDelay, loadDefinition.OffDelay);
            SetDefault(ref minRunTime, loadDefinition.MinRunTime);
            SetMinOrDefault(ref minOffTime, loadDefinition.MinOffTime);
        }
        else
        {
            // Without a load definition keep the minimum off time at least at the fallback value
            SetMinOrDefault(ref minOffTime, SettingsConstants.SmartRelayFallbackMinimumMinOffTime);
        }

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayName,
            smartRelaySettings.Name);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayInstalled,
            smartRelaySettings.Installed);

        // Load type and source are written as unsigned 16-bit numbers, and null stays null.
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayLoadType,
            (ushort?)smartRelaySettings.LoadType);

        // The mode is written as its description text, after the Schedule and Manual rules above.
        // Null writes null.
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayControlMode,
            relayControlMode?.GetDescription());

        // We shouldn't in theory need to check for !relayInstalled and set relay to status none, as the relay should be already checked before processing smart relay request
        // It also makes the current unit tests fail as they are not reading device using boost / divert web request
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayEnabled,
            smartRelaySettings.Enabled);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelaySource,
            (ushort?)smartRelaySettings.Source);
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayOnTrigger,
            smartRelaySettings.OnTrigger);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayOnDelay,
            onDelay);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayOffTrigger,
            smartRelaySettings.OffTrigger);
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayOffDelay,
            offDelay);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayMinRunTime,
            minRunTime);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayMinOffTime,
            minOffTime);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayRunTimeTarget,
            smartRelaySettings.DailyRunTimeTarget);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayRunTimeCompletionTime,
            smartRelaySettings.DailyRunTimeCompletionTime);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayRunTimeUseExcessPower,
            smartRelaySettings.DailyRunTimeUseExcessPower);

        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayActiveHigh,
            smartRelaySettings.RelayActiveHigh);

        // This is the alias after the fallback above, which may be the time zone id passed in.
        AddValue(
            DesiredPatch,
            ESGen2SettingPaths.SmartRelayTimeZone,
            timeZoneAlias);

        // The name picks which of the four relays runs in Auto. The other three are set to Off and
        // the nominated relay number is set to match. Any name other than "Relay 1" to "Relay 4"
        // turns all four Off and clears the nominated relay.
        switch (smartRelaySettings.Name)
        {
            case "Relay 1":
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay1ControlMode,
                    "Auto");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay2ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay3ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay4ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayLoadControlNominatedRelay,
                    1);
                break;
            case "Relay 2":
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay1ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay2ControlMode,
                    "Auto");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay3ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay4ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayLoadControlNominatedRelay,
                    2);
                break;
            case "Relay 3":
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay1ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay2ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay3ControlMode,
                    "Auto");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay4ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayLoadControlNominatedRelay,
                    3);
                break;
            case "Relay 4":
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay1ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay2ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay3ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay4ControlMode,
                    "Auto");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayLoadControlNominatedRelay,
                    4);
                break;
            default:
                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay1ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay2ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay3ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayRelay4ControlMode,
                    "Off");

                AddValue(
                    DesiredPatch,
                    ESGen2SettingPaths.SmartRelayLoadControlNominatedRelay,
                    null);
                break;
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings)
    {
        // A null or empty mapping set returns null and leaves both the intent and the patch
        // unchanged.
        if (timeZoneAliasSettings == null || !timeZoneAliasSettings.AliasMappings.Any())
        {
            return null;
        }

        DeviceSettings.Intent.TimeZoneAliasSettings = timeZoneAliasSettings;
        DeviceSettings.Intent.TimeZoneAliasSettingsModifiedUtc = NowInUtc;

        // The anonymous object and the tuple below only rename the key and value, so each mapping
        // is still alias to time zone.
        var aliasMappings = timeZoneAliasSettings.AliasMappings.Select(
            kvp => new
            {
                alias = kvp.Key,
                timeZone = kvp.Value,
            });

        foreach (var (alias, timeZone) in aliasMappings.Select(a => (AliasName: a.alias, TimeZone: a.timeZone)))
        {
            // Each alias becomes one more dotted segment under the time zone alias path. Aliases
            // missing from the request are not removed from the device.
            AddValue(DesiredPatch, $"{ESGen2SettingPaths.TimeZoneAlias}.{alias}", timeZone);
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
    {
        // The stored desired word is used first, and the reported one if there is no desired
        // value. With neither, encoding starts from 0.
        var existing = Readers.SettingsReader.ReadIntByPath(DeviceSettings, isDesired: true, ESGen2SettingPaths.CtFlipSettingPath)
            ?? Readers.SettingsReader.ReadIntByPath(DeviceSettings, isDesired: false, ESGen2SettingPaths.CtFlipSettingPath);
        // Only CT1 and CT2 are requested. Neutral and CT3 are passed as null to the encoder.
        var request = new CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded(
            isNeutralFlipped: null,
            isCt1Flipped: flipCt1,
            isCt2Flipped: flipCt2,
            isCt3Flipped: null);

        var encoded = CtFlipStatusEncoder.EncodeThreeCtNeutral(existing ?? 0, request);

        // The patch is written only when the encoded word differs from the stored one, so asking
        // for the current state adds nothing to the patch.
        if (encoded != existing)
        {
            AddValue(DesiredPatch, ESGen2SettingPaths.CtFlipSettingPath, encoded);
        }

        // The intent flags are taken from the encoded word, not from the arguments, so they show
        // the combined result even when an argument was null.
        var decoded = CtFlipStatusEncoder.DecodeThreeCtNeutral(encoded);
        DeviceSettings.Intent.IsCt1Flipped = decoded.IsCt1Flipped;
        DeviceSettings.Intent.IsCt2Flipped = decoded.IsCt2Flipped;
        DeviceSettings.Intent.CtFlippedModifiedUtc = NowInUtc;

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
    {
        // GEN3 uses Symphony's SingleText Json format, where values are saved as strings
        if (newVersions.OsVersion != null && newVersions.OsVersionBinPath != null)
        {
            AddValue(DesiredPatch, "v2.emsFirmware.version", newVersions.OsVersion.RossVersionNumber.ToString());
            AddValue(DesiredPatch, "v2.emsFirmware.url", newVersions.OsVersionBinPath);
            // The retry count and interval are fixed values, not taken from the request.
            AddValue(DesiredPatch, "v2.emsFirmware.maxAttempts", 4);
            AddValue(DesiredPatch, "v2.emsFirmware.attemptInterval", 15);
        }

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
    {
        // Nulling every band rate and the end time sends the device back to its own default
        // period.
        foreach (var rateField in ESGen2SettingPaths.BandUpdateRates)
        {
            AddValue(DesiredPatch, rateField, null);
        }

        AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", null);
        DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc)
    {
        foreach (var rateField in ESGen2SettingPaths.BandUpdateRates)
        {
            // The period is cut to whole seconds, so 90.7 s becomes 90 and the same rate goes to
            // every band.
            AddValue(DesiredPatch, rateField, (int)period.TotalSeconds);
        }

        // A null end date writes null, so the period has no end time.
        AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", endDateUtc?.ToUnixTimeSeconds());

        DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId)
    {
        // The override needs desired inverter settings that already exist, or it throws
        // KeyNotFoundException before writing.
        var inverterSettings = DeviceSettings?.Desired?.SettingsV2?.InverterSettings;
        if (inverterSettings == null)
        {
            throw new KeyNotFoundException("Unable to locate existing InverterSettings to add PowerRampRateLimit to.");
        }

        // Convert.ToInt32 rounds to the nearest second, with halves going to the even number, so
        // 90.6 s gives 91 and 2.5 s gives 2.
        AddValue(DesiredPatch, ESGen2SettingPaths.PowerRampGeneratePath, Convert.ToInt32(rampTime.TotalSeconds));

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
    {
        if (scheduleId == null)
        {
            throw new ArgumentNullException(nameof(scheduleId));
        }

        // Setting the schedule's key to null in the patch removes it. The version is bumped so the
        // change is picked up.
        AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}".ToString(), null);
        UpdateScheduleVersion();
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc)
    {
        // If any step of the chain is null the result is null and the ?? throws. A missing key
        // gives a default pair with a null Value, which the next check catches.
        var schedule = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings.Schedules
                           .FirstOrDefault(x => x.Key == scheduleId)
                       ?? throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");
        if (schedule.Value == null)
        {
            throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");
        }

        var start = schedule.Value.StartAtUtc;
        // The duration is the new end minus the stored start. For example, a start of 10:00 and an
        // end of 12:30 give 2:30. With no start, the duration is written as null.
        var duration = start == null ? (TimeSpan?)null : endTimeUtc - start.Value;

        AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}.endAtUtc", endTimeUtc);
        AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}.duration", duration);
        UpdateScheduleVersion();
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
    {
        // intentionally do not send in mode name otherwise it loads deviceStatus
        var settings = new Dictionary<string, object>
        {
            [ESGen2SettingPaths.InverterModeSettingName] =
                ESGen2SettingsReader.ToTwinWorkMode(s.Mode.Mode),
            [ESGen2SettingPaths.InverterModePowerSettingName] = s.Mode.PowerW,
        };

        // Only the fourth constructor argument is filled, with the work mode (converted by
        // ToTwinWorkMode) and the power.
        var desired = new SettingsV2DesiredBase(null, null, null, settings, null, null, null, null, null);

        // Priority 20 is the upper value from GetSchedulePriority. A fixed start and end are used,
        // with no daily times or weekdays.
        var schedule = new ScheduleV2Dto(
            priority: 20,
            tzAlias: null,
            startAtUtc: s.StartTimeUtc,
            endAtUtc: s.StartTimeUtc.Add(s.Duration),
            daysOfWeekActive: null,
            startTimeOfDay: null,
            endTimeOfDay: null,
            duration: null,
            settings: desired);

        // The schedule is turned into a JToken with the project's JSON settings so it goes into
        // the patch as one nested object.
        var serializer = JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings);
        var jTokenSchedule = JToken.FromObject(schedule, serializer);

        AddValue(DesiredPatch, $"v2.schedules.schedules.{s.Id}", jTokenSchedule);

        UpdateScheduleVersion();
        // Runs after the new schedule is added. Candidates come from the stored desired schedules
        // only, and a negative age removes nothing.
        RemoveSchedulesOlderThen(removeOlderThan);
        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
    {
        // Mode and power are written straight to inverter control, not as a schedule.
        AddValue(DesiredPatch, $"v2.inverterControl.{ESGen2SettingPaths.InverterModeSettingName}", mode);
        // The Stop mode always sends 0 W whatever power is passed.
        AddValue(
            DesiredPatch,
            $"v2.inverterControl.{ESGen2SettingPaths.InverterModePowerSettingName}",
            mode == (int)InverterModeValue.Stop ? 0m : powerInWatts);

        return this;
    }

    /// <inheritdoc />
    public override (int, int) GetSchedulePriority() => (10, 20);

    /// <inheritdoc />
    public override ICommonSettingsBuilder AddMeterCheckModeSchedule(
               string id,
               DateTime startTimeUtc,
               TimeSpan duration,
               Watt maxTestPower)
    {
        // Remove any stale schedules
        RemoveSchedulesOlderThen(0);

        // Only the last two telemetry rates are set, both to the lowest rate the device supports,
        // so the check is sampled at the fastest rate.
        var ems = new EmsSettingsV2Desired(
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
            null,
            null,
            ESGen2SettingPaths.TelemetryRateMinSupported,
            ESGen2SettingPaths.TelemetryRateMinSupported);

        // intentionally do not send power or mode name otherwise it loads deviceStatus and changes mode
        var desired = new SettingsV2DesiredBase(
            ems,
            null,
            null,
            new Dictionary<string, object>
            {
                [ESGen2SettingPaths.InverterAllPowerCurveDisableName] = 1,
            },
            null,
            null,
            null,
            null,
            new Dictionary<string, object>
            {
                [ESGen2SettingPaths.ExportLimitType.Key] =
                    "Off",
                [ESGen2SettingPaths.ExportLimitSoftMax.Key] =
                    maxTestPower.AsInt(Watt.Unit),
            });

        // Priority 21 puts this schedule above power mode schedules. Unlike those, the duration is
        // written along with the end time.
        var schedule = new ScheduleV2Dto(
            priority: 21,
            tzAlias: null,
            startAtUtc: startTimeUtc,
            endAtUtc: startTimeUtc.Add(duration),
            daysOfWeekActive: null,
            startTimeOfDay: null,
            endTimeOfDay: null,
            duration: duration,
            settings: desired);

        var serializer = JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings);
        var jTokenSchedule = JToken.FromObject(schedule, serializer);

        // The schedule goes in under the caller's id, replacing any schedule with the same id.
        AddValue(DesiredPatch, $"v2.schedules.schedules.{id}", jTokenSchedule);
        UpdateScheduleVersion();

        return this;
    }

    /// <inheritdoc />
    public override ICommonSettingsBuilder DisableAgeingMode()
    {
        // Written as true, with nothing recorded on the intent.
        AddValue(DesiredPatch, ESGen2SettingPaths.DisableAgeingModePath, true);

        return this;
    }

    /// <inheritdoc />
    public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> patch) =>
        ScheduleBuilderHelper.SetRelayMode_GEN3(relayNumber1Based, setMode, patch);
        
    /// <inheritdoc />
    public override void DeleteRelaySchedule(
        int relayNumber1Based,
        string id,
        Dictionary<string, object> patch)
    {
        // With no stored schedule section the helper is given version 0.
        var existingScheduleVersion = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
        ScheduleBuilderHelper.DeleteRelaySchedule_GEN3(relayNumber1Based, id, patch, existingScheduleVersion);
    }

    /// <inheritdoc />
    public override void AddRelaySchedule(
        int relayNumber1Based,
        SetRelayScheduleDto schedule,
        string iANATimeZone,
        Dictionary<string, object> patch,
        Duration schedulesRemoveOlderThan)
    {
        var existingScheduleVersion = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
        // The age is cut to whole hours, so 36.5 hours becomes 36. The matching ids go to the
        // helper, which decides how to remove them.
        var scheduleToRemove = GetSchedulesOlderThan((int)schedulesRemoveOlderThan.TotalHours);
        ScheduleBuilderHelper.AddRelaySchedule_GEN3(
            relayNumber1Based,
            schedule,
            iANATimeZone,
            patch,
            existingScheduleVersion,
            scheduleToRemove);
    }

    private void RemoveSchedulesOlderThen(int hoursOld)
    {
        // A negative age turns removal off. Zero removes schedules that ended before now.
        if (hoursOld < 0)
        {
            return;
        }

        var toRemove = GetSchedulesOlderThan(hoursOld);
        foreach (var schedule in toRemove)
        {
            // Each removal goes through RemoveSchedule and bumps the version again, but every bump
            // writes the same stored version plus one.
            RemoveSchedule(schedule);
        }
    }

    private List<string> GetSchedulesOlderThan(int hoursOld)
    {
        var toRemove = new List<string>();
        // Only schedules in the stored desired settings are checked, so schedules added to this
        // patch are never candidates.
        var schedules = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules;
        if (schedules != null && schedules.Any())
        {
            foreach (var kvp in schedules)
            {
                var value = kvp.Value;
                // The cutoff is now minus hoursOld. For example, at 12:00 with 24 hours, schedules
                // that ended before 12:00 the day before are picked.
                if (value.EndAtUtc < NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld))
                {
                    toRemove.Add(kvp.Key.ToString());
                }
            }
        }

        return toRemove;
    }

    private void UpdateScheduleVersion()
    {
        // Based on the stored version, not the patch. However many schedule changes this builder
        // makes, the result is the stored version plus one, and 1 when none is stored.
        var scheduleVersion = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
        AddValue(DesiredPatch, "v2.schedules.version", scheduleVersion + 1);
    }

    private void AddAdditionalRequiredGen3BatterySettings(
        Manufacturer? batteryManufacturer)
    {
        // Rated module and inverter currents and SOC limits are only defaults, written when the
        // stored desired settings have no value.
        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryModuleRatedMaxChargeCurrent,
            ESGen2SettingPaths.BatteryModuleRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));

        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryModuleRatedMaxDischargeCurrent,
            ESGen2SettingPaths.BatteryModuleRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));

        // Unlike the rated currents and SOC limits, the module voltages are always overwritten.
        // Quanotia packs get their own voltage defaults, and every other manufacturer gets the
        // general ones.
        if (batteryManufacturer is Manufacturer.Quanotia)
        {
            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMaxChargeVoltage,
                ESGen2SettingPaths.BatteryModuleRatedMaxChargeVoltageForQuanotiaDefault.AsDecimal((Volt)1m));

            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltage,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageForQuanotiaDefault.AsDecimal((Volt)1m));

            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridForQuanotiaDefault.AsDecimal((Volt)1m));
        }
        else
        {
            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMaxChargeVoltage,
                ESGen2SettingPaths.BatteryModuleRatedMaxChargeVoltageDefault.AsDecimal((Volt)1m));

            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltage,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageDefault.AsDecimal((Volt)1m));

            AddValue(
                DesiredPatch,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid,
                ESGen2SettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridDefault.AsDecimal((Volt)1m));
        }

        // The SOC defaults are written through Percentage.AsDecimal with 1, the same conversion
        // the rated currents and voltages use with 1 A and 1 V.
        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryModuleRatedMinSOC,
            Percentage.AsDecimal(ESGen2SettingPaths.BatteryModuleRatedMinSOCDefault, 1m));

        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryModuleRatedMinSOCOffgrid,
            Percentage.AsDecimal(ESGen2SettingPaths.BatteryModuleRatedMinSOCOffgridDefault, 1m));

        // GEN3 has dedicated battery current protections - these add internal protection to stop current going to battery
        // Ideally we shouldn't set it to the same as Pylon Module, but use actual Pylon BMS; while being protected internally by GEN3
        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryInverterRatedMaxChargeCurrent,
            ESGen2SettingPaths.BatteryInverterRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));

        AddValueIfNotSet(
            DesiredPatch,
            ESGen2SettingPaths.BatteryInverterRatedMaxDischargeCurrent,
            ESGen2SettingPaths.BatteryInverterRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
    }

    private void AddValueIfNotSet(
        JToken subsection,
        V2Setting setting,
        JToken value)
    {
        // Read existing values
        var existingValue = Readers.SettingsReader.ReadObject(DeviceSettings, isDesired: true, setting.Section, setting.Key);
        if (existingValue == null)
        {
            // Values haven't been set. Set default values
            // This is to prevent overwriting settings defined in earlier API calls
            AddValue(subsection, setting, value);
        }
    }

    /// <summary>
    /// Whole numbers come back as long and anything with a dot as double, so "12" gives 12L and
    /// "12.5" gives 12.5.
    /// </summary>
    private static object ToLongOrDouble(string value)
    {
        // Return as Long if required, otherwise Double
        if (value.IndexOf('.') == -1 && long.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var asLong))
        {
            return asLong;
        }

        // Text that does not parse becomes the integer 0 and raises no error.
        return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var asDouble) ? asDouble : (object)0;
    }

    private static int GetExportLimitValue(bool soft, bool hard)
    {
        // GEN3 portal (Symphony) expects one of enum values to express the combination of hard and soft values when reading the limit
        // Type = enum(0:None, 1:Soft, 2:Hard, 3:SoftHard)
        var exportLimitValues = (soft ? 1 : 0) | (hard ? 2 : 0);
        return exportLimitValues;
    }

    internal static object ToPatchValue(ManagedInverterSettingDesired newSetting)
        => newSetting.ValueType switch
        {
            InverterSettingValueType.RawString => newSetting.Value,
            InverterSettingValueType.TimeSpan =>
            TimeSpan.Parse(newSetting.Value, CultureInfo.InvariantCulture).Ticks / 1e7,
            InverterSettingValueType.Boolean => newSetting.Value.AsBool(),
            InverterSettingValueType.Enum => newSetting.Value,
            InverterSettingValueType.Numeric => ToLongOrDouble(newSetting.Value),
            _ => newSetting.Value,
        };

    internal static void SetMinOrDefault(ref TimeSpan? x, TimeSpan xMin)
    {
        // A null value or one below the floor is raised to the floor. A larger value is kept.
        if (x == null || x < xMin)
        {
            x = xMin;
        }
    }

    internal static void SetDefault(ref TimeSpan? x, TimeSpan xMin)
    {
        // The value is always replaced, whatever it was, null included.
        x = xMin;
    }
}
#pragma warning restore S2094 // Classes should not be empty
