/*
 * Turns settings change requests for one device into a desired-state patch and a matching record
 * of intent. Most Add and Update methods write values under V2 setting paths into DesiredPatch
 * through the base AddValue. Many also copy the request into DeviceSettings.Intent, stamped with
 * the builder's single NowInUtc instant, so every change made through one builder shares one
 * timestamp. Existing desired values are read back to choose defaults, such as electing CT1 or
 * filling rated battery limits only when absent. Schedules are stored as serialized ScheduleV2Dto
 * objects under v2.schedules.schedules.<id>, and each schedule change also writes a new schedule
 * version. Several limit formats are rejected with NotSupportedException, and most methods return
 * the builder so calls can be chained.
 */
namespace Quanotia.Contracts.Api.Settings.Builders
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.Linq;
    using global::System.Text;
    using Microsoft.Extensions.Logging.Abstractions;
    using global::Newtonsoft.Json;
    using global::Newtonsoft.Json.Linq;

    using NodaTime;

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
    using Quanotia.Extensions;
    using Quanotia.Public.Api.Relays;
    using Quanotia.Utils;
    using static Quanotia.Utils.Serialization;
    using Quanotia.Units;

    using Watt = Quanotia.Units.Watt;

    /// <summary>
    /// Settings builder bound to ESGSettingsReader and ESGSettingPaths, so every path written here
    /// comes from ESGSettingPaths or from literal v2 keys.
    /// </summary>
    public class ESGSettingsBuilder : SettingsBuilder<ESGSettingsReader, ESGSettingPaths>
    {
        /// <summary>
        /// Builds a reader over the same DeviceInfoAndSettings instance it is given, so reads made
        /// during building see the device state as it was when the builder was constructed, not the
        /// patch being assembled.
        /// </summary>
        public ESGSettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc)
            : base(deviceSettings, nowInUtc, new ESGSettingsReader(deviceSettings), new ESGSettingPaths())
        {
        }

        public override ICommonSettingsBuilder PatchManagedInverterSetting(
            string settingName,
            JToken value,
            string settingIndex = null,
            InverterSettingValueType settingType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting,
            string uniqueId = null)
        {
            // Only the name and value are used; the value is written under the V2 inverter section
            // keyed by settingName.
            AddValue(DesiredPatch, V2Section.Inverter, settingName, value);
            return this;
        }

        /// <summary>
        /// Writes into the caller's toPatch dictionary rather than DesiredPatch, creating the
        /// nested "v2" then "inverter" maps when they are missing.
        /// </summary>
        public override ICommonSettingsBuilder BuildInverterPatch(RossDesiredSettings desired,
            IEnumerable<ManagedInverterSettingDesired> expectedSettings,
            Dictionary<string, object> toPatch)
        {
            var v2Patch = toPatch.EnsureSubtree("v2");
            var inverter = v2Patch.EnsureSubtree("inverter");
            foreach (var newSetting in expectedSettings)
            {
                // Each setting is converted by its value type, and a later setting with the same
                // Name overwrites an earlier one in the inverter map.
                var val = ToInverterPatchValue(newSetting);
                inverter[newSetting.Name] = val;
            }

            return this;
        }

        public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
        {
            // Intent records the requested value and when it was requested, alongside the patch
            // written below.
            this.DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
            this.DeviceSettings.Intent.EnableShadowScanModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, ESGSettingPaths.ShadowScan, enableShadowScan);
            return this;
        }

        public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
        {
            this.DeviceSettings.Intent.DredSubscribed = dredSubscribed;
            this.DeviceSettings.Intent.DredSubscribedModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, ESGSettingPaths.DredSubscribed, dredSubscribed);
            return this;
        }

        public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode)
        {
            this.DeviceSettings.Intent.EnableACCoupledMode = enableACCoupledMode;
            this.DeviceSettings.Intent.EnableACCoupledModeModifiedUtc = NowInUtc;
            // The on/off flag is written first; the CT election below only happens when turning
            // the mode on.
            AddValue(DesiredPatch, ESGSettingPaths.ACCoupledOnOff, enableACCoupledMode);

            if (enableACCoupledMode)
            {
                // Reads the CT number from the desired settings (flag true); when none is stored
                // yet, CT1 is elected by default so AC coupled mode has a CT to use.
                var ctNumber = Readers.SettingsReader.ReadInt(this.DeviceSettings,
                    true,
                    ESGSettingPaths.ACCoupledCtNumber);
                if (!ctNumber.HasValue)
                {
                    var request = new ThirdPartyCtElectionRequestDto
                    {
                        CtAlignedWithThirdPartyExport = ThirdPartyExportCt.Ct1
                    };
                    // Routed through Add so the CT number is written the same way as an explicit
                    // election request.
                    this.Add(request);
                }
            }

            return this;
        }

        public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
        {
            this.DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
            this.DeviceSettings.Intent.PowerFactorModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, ESGSettingPaths.PowerFactorMinus1To1, powerFactorMinus1To1);
            return this;
        }

        public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
        {
            this.DeviceSettings.Intent.EnableSiteExportLimit = limit.HasValue;
            // The limit is stored in intent as whole watts; a null limit disables the soft limit
            // and clears the watt value.
            this.DeviceSettings.Intent.SiteExportLimitInWatts = limit == null ? null : (int?)limit.Value.AsInt(Watt.Unit);
            // Refreshes the export limit timestamps on intent after both fields are set.
            UpdateIntentExportLimitTimestamps();

            // A value maps to SoftLimit and null maps to NoLimit, which the two-argument overload
            // writes as "Off".
            AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                limit.HasValue
                   ? GoodWeSiteExportLimitType.SoftLimit
                   : GoodWeSiteExportLimitType.NoLimit,
                limit));
            return this;
        }

        public ICommonSettingsBuilder AddHardSiteExportLimit(Watt? limit)
        {
            this.DeviceSettings.Intent.ExportHardLimitEnable = limit.HasValue;
            // Converted to whole watts and back to Watt for the hard limit intent field.
            this.DeviceSettings.Intent.ExportHardLimitW = limit == null ? null : (Watt?)(Watt)limit.Value.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                limit.HasValue
                   ? GoodWeSiteExportLimitType.HardLimit
                   : GoodWeSiteExportLimitType.NoLimit,
                limit));
            return this;
        }

        /// <summary>
        /// The soft and hard limits are mutually exclusive here; only one may be given.
        /// </summary>
        public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
        {
            if (soft.HasValue && hard.HasValue)
            {
                throw new NotSupportedException("This inverter does not support both hard and soft site export limits at the same time");
            }

            // When a hard limit is chosen, the soft limit intent fields are cleared first, and the
            // reverse holds for the soft path, so intent never shows both as enabled after this
            // call.
            if (hard.HasValue)
            {
                this.DeviceSettings.Intent.EnableSiteExportLimit = false;
                this.DeviceSettings.Intent.SiteExportLimitInWatts = null;
                AddHardSiteExportLimit(hard);
            }
            else
            {
                this.DeviceSettings.Intent.ExportHardLimitEnable = false;
                this.DeviceSettings.Intent.ExportHardLimitW = null;
                // Reached with a soft value or with both null; both null ends as NoLimit with soft
                // limit disabled in intent.
                AddSoftSiteExportLimit(soft);
            }
            return this;
        }

        public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power)
        {
            throw new NotSupportedException("GEN3 inverters do not support export limit in this format");
        }

        public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support generation limits");
        }

        public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support this format of export limits");
        }

        public override ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support this format of export limits");
        }

        public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits)
        {
            // A missing LimitType is treated as NoLimit when choosing what to write.
            var limitType = limits.LimitType ?? GoodWeSiteExportLimitType.NoLimit;

            // For NoLimit the intent watt value is cleared; otherwise it takes the requested
            // watts, or 0 when none are given.
            if (limits.LimitType == GoodWeSiteExportLimitType.NoLimit)
            {
                this.DeviceSettings.Intent.SiteExportLimitInWatts = null;
            }
            else
            {
                this.DeviceSettings.Intent.SiteExportLimitInWatts = limits.LimitInWatts?.AsInt() ?? 0;
            }

            UpdateIntentExportLimitTimestamps();

            // The value passed on is read back from intent, so NoLimit writes 0 as the soft
            // maximum, because GetValueOrDefault turns null into 0.
            return AddGoodWeAS4777SiteExportLimit(limitType, this.DeviceSettings.Intent.SiteExportLimitInWatts.GetValueOrDefault());
        }

        /// <summary>
        /// Writes the export limit type and soft maximum pair. For example SoftLimit with 5000
        /// writes "SoftLimit" and 5000, while NoLimit writes "Off" with the given value.
        /// </summary>
        public ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(
            GoodWeSiteExportLimitType limitType,
            int limitValue)
        {
            switch (limitType)
            {
                case GoodWeSiteExportLimitType.NoLimit:
                    AddValue(DesiredPatch, ESGSettingPaths.ExportLimitType, "Off");
                    AddValue(DesiredPatch, ESGSettingPaths.ExportLimitSoftMax, limitValue);
                    break;

                case GoodWeSiteExportLimitType.SoftLimit:
                // FlexibleSoftLimit is written exactly like SoftLimit.
                case GoodWeSiteExportLimitType.FlexibleSoftLimit:
                    AddValue(DesiredPatch, ESGSettingPaths.ExportLimitType, "SoftLimit");
                    AddValue(DesiredPatch, ESGSettingPaths.ExportLimitSoftMax, limitValue);
                    break;

                case GoodWeSiteExportLimitType.HardLimit:
                    throw new NotImplementedException("Hard export limits are not supported for GEN3");

                case GoodWeSiteExportLimitType.GoodWeSpecial:
                    throw new NotImplementedException("Hard export limits are not supported for GEN3");
            }

            return this;
        }

        public override ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest)
        {
            // Stores the CT number as the enum's integer value; CtAlignedWithThirdPartyExport must
            // have a value or .Value throws.
            AddValue(this.DesiredPatch, ESGSettingPaths.ACCoupledCtNumber, (int)thirdPartyCtElectionRequest.CtAlignedWithThirdPartyExport.Value);
            return this;
        }

        public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? limit)
        {
            // Intent is updated with the generation limit before the exception below is raised.
            this.DeviceSettings.Intent.GenerationSoftLimitEnable = limit != null;
            this.DeviceSettings.Intent.GenerationSoftLimitVA = limit;
            this.DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;
            throw new Exception("Setting generation limits for GEN3 inverters is not supported yet");
        }

        public override ICommonSettingsBuilder AddBatterySettings(
            Manufacturer? manufacturer,
            int? batteryCount,
            int? maxChargeCurrent,
            int? maxDischargeCurrent,
            int? minSoc0to100,
            int? minOffgridSoc0to100
        )
        {
            // The manufacturer is kept in intent as its enum name, or null when none is given.
            this.DeviceSettings.Intent.BatteryManufacturer = manufacturer?.ToString();
            this.DeviceSettings.Intent.BatteryCount = batteryCount;
            this.DeviceSettings.Intent.BatteryMaxChargeCurrent = maxChargeCurrent;
            this.DeviceSettings.Intent.BatteryMaxDischargeCurrent = maxDischargeCurrent;
            this.DeviceSettings.Intent.BatteryMinSoc = minSoc0to100;
            this.DeviceSettings.Intent.BatteryMinOffgridSoc = minOffgridSoc0to100;
            this.DeviceSettings.Intent.BatterySettingsModifiedUtc = NowInUtc;

            // The manufacturer is mapped to the protocol and architecture pair that the device
            // expects.
            var (protocol, architecture) = ESGSettingsReader.FromManufacturer(manufacturer);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryProtocol, protocol);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryArchitecture, architecture);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryCount, batteryCount);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryMaxChargeCurrent, maxChargeCurrent);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryMaxDischargeCurrent, maxDischargeCurrent);
            // State of charge arrives as 0 to 100 and is written as a 0 to 1 fraction, for example
            // 20 becomes 0.2; null stays null.
            AddValue(DesiredPatch, ESGSettingPaths.BatteryMinSoc0to1, minSoc0to100 is { } minSocNotNull ? (decimal?)((decimal)minSocNotNull / 100) : null);
            AddValue(DesiredPatch, ESGSettingPaths.BatteryMinOffgridSoc0to1, minOffgridSoc0to100 is { } minOffgridNotNull ? (decimal?)((decimal)minOffgridNotNull / 100) : null);

            // Rated module and inverter limits are added afterwards, only for those not already
            // present in the desired settings.
            AddAdditionalRequiredGen3BatterySettings();
            return this;
        }

        public override ICommonSettingsBuilder AddDualPathBatterySettings(
            DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto)
        {
            return this;
        }

        public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
        {
            // At most one relay is accepted; two or more raise ArgumentException before anything
            // is changed.
            if (relaySettings?.Count() > 1)
            {
                throw new ArgumentException("Relay settings exceeds the supported number of relays.");
            }

            this.DeviceSettings.Intent.RelaySettings = relaySettings.ToList();
            this.DeviceSettings.Intent.RelaySettingsModifiedUtc = NowInUtc;

            // Relay numbers are 1-based; for i = 1 each template is formatted with 1 to build that
            // relay's name, installed and active paths.
            for (var i = 1; i <= relaySettings.Count(); i++)
            {
                var relaySetting = relaySettings.Skip(i - 1)
                    .FirstOrDefault();

                if (relaySetting == null)
                {
                    break;
                }

                var nameSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayNameSettingTemplate, i);
                AddValue(DesiredPatch, nameSetting, relaySetting.Name);

                var installedSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayInstalledSettingTemplate, i);
                AddValue(DesiredPatch, installedSetting, relaySetting.Installed);

                var activeSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayActiveSettingTemplate, i);
                // Active is written as the string "1" only when the relay is both installed and
                // active, otherwise "0".
                AddValue(DesiredPatch, activeSetting, relaySetting.Installed && relaySetting.Active ? "1" : "0");
            }

            return this;
        }

        public override ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings, LoadTypeDefinitionDto loadDefinition, string timeZoneId)
        {
            // A null request leaves everything unchanged and returns null instead of the builder,
            // so chained calls cannot continue on it.
            if (smartRelaySettings == null)
            {
                return null;
            }

            this.DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
            this.DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = NowInUtc;

            // A missing Installed flag counts as not installed for the mode decision.
            var installed = smartRelaySettings.Installed ?? false;
            var mode = smartRelaySettings.Mode;
            var onDelay = smartRelaySettings.OnDelay;
            var offDelay = smartRelaySettings.OffDelay;
            var minRunTime = smartRelaySettings.MinRunTime;
            var minOffTime = smartRelaySettings.MinOffTime;
            var timeZoneAlias = smartRelaySettings.TimeZoneAlias;

            // cleanup: if mode is to be updated
            // switch to auto
            if (smartRelaySettings.Enabled == true && installed)
            {
                // An enabled, installed relay is forced to Auto and falls back to the caller's
                // time zone when no alias was supplied.
                timeZoneAlias ??= timeZoneId;
                mode = SmartRelayMode.Auto;
            }
            // switch to manual if disabled or disabled/not installed combo
            else if (!installed && mode != null || (installed && mode == null) || (smartRelaySettings.Enabled == false && smartRelaySettings.Mode == SmartRelayMode.Auto))
            {
                mode = SmartRelayMode.Manual;
            }

            // save the available load settings even if not provided
            if (loadDefinition != null)
            {
                // Timing values are taken from the load type definition when one is known.
                ReplaceWithMin(ref onDelay, loadDefinition.OnDelay);
                ReplaceWithMin(ref offDelay, loadDefinition.OffDelay);
                ReplaceWithMin(ref minRunTime, loadDefinition.MinRunTime);


                // min off is defaulted with fallback
                ReplaceIfBelowMinElsUseDefault(ref minOffTime, loadDefinition.MinOffTime);
            }
            else
            {
                // Without a load definition, min off time is still raised to the fallback minimum;
                // for example a null or too short value becomes that minimum, while a longer one
                // is kept.
                ReplaceIfBelowMinElsUseDefault(ref minOffTime, SettingsConstants.SmartRelayFallbackMinimumMinOffTime);
            }

            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayName, smartRelaySettings.Name);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayInstalled, smartRelaySettings.Installed);
            // Enum fields are written as their ushort codes, and null stays null.
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayLoadType, (ushort?)smartRelaySettings.LoadType);
            // If not supplied mode gets defaulted in device api to Manual
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayControlMode, mode?.GetDescription());
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayEnabled, smartRelaySettings.Enabled);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelaySource, (ushort?)smartRelaySettings.Source);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayOnTrigger, smartRelaySettings.OnTrigger);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayOnDelay, onDelay);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayOffTrigger, smartRelaySettings.OffTrigger);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayOffDelay, offDelay);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayMinRunTime, minRunTime);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayMinOffTime, minOffTime);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayRunTimeTarget, smartRelaySettings.DailyRunTimeTarget);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayRunTimeCompletionTime, smartRelaySettings.DailyRunTimeCompletionTime);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayRunTimeUseExcessPower, smartRelaySettings.DailyRunTimeUseExcessPower);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayActiveHigh, smartRelaySettings.RelayActiveHigh);
            AddValue(DesiredPatch, ESGSettingPaths.SmartRelayTimeZone, timeZoneAlias);
            return this;
        }

        public override ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings)
        {
            // A null request or one with no alias mappings returns null and writes nothing.
            if (timeZoneAliasSettings == null || !timeZoneAliasSettings.AliasMappings.Any())
            {
                return null;
            }

            this.DeviceSettings.Intent.TimeZoneAliasSettings = timeZoneAliasSettings;
            this.DeviceSettings.Intent.TimeZoneAliasSettingsModifiedUtc = NowInUtc;

            // Each alias becomes its own key under the alias path, for example alias "home" is
            // written at TimeZoneAlias + ".home" with its IANA id as the value.
            foreach (var (alias, iana) in timeZoneAliasSettings.AliasMappings.Select(kvp => (kvp.Key, kvp.Value)))
            {
                AddValue(DesiredPatch, $"{ESGSettingPaths.TimeZoneAlias}.{alias}",
                    iana);
            }

            return this;
        }

        public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
        {
            // Prefers the value read with the desired flag true and falls back to the read with
            // false; when both are missing, GetValueOrDefault makes 0 the starting value for
            // encoding.
            var existingCtFlipSettingPath = Readers.SettingsReader.ReadIntByPath(
                    this.DeviceSettings,
                    true,
                    ESGSettingPaths.CtFlipSettingPath) ??
                Readers.SettingsReader.ReadIntByPath(
                    this.DeviceSettings,
                    false,
                    ESGSettingPaths.CtFlipSettingPath);

            // Only CT1 and CT2 flags are supplied; the first and last components are passed as
            // null.
            var existingComponentModel = new CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded(
                null,
                flipCt1,
                flipCt2,
                null);
            var newCtFlipSetting = CtFlipStatusEncoder.EncodeThreeCtNeutral(existingCtFlipSettingPath.GetValueOrDefault(), existingComponentModel);
            // The setting is patched only when the encoded value differs from what was read, so an
            // unchanged request adds no patch entry.
            if (newCtFlipSetting != existingCtFlipSettingPath)
            {
                AddValue(DesiredPatch, ESGSettingPaths.CtFlipSettingPath, newCtFlipSetting);
            }

            // Intent is filled from decoding the new encoded value, so it reflects the combined
            // result rather than the raw request flags, and it is stamped even when nothing was
            // patched.
            var decodedFlipSettings = CtFlipStatusEncoder.DecodeThreeCtNeutral(newCtFlipSetting);
            this.DeviceSettings.Intent.IsCt1Flipped = decodedFlipSettings.IsCt1Flipped;
            this.DeviceSettings.Intent.IsCt2Flipped = decodedFlipSettings.IsCt2Flipped;
            this.DeviceSettings.Intent.CtFlippedModifiedUtc = NowInUtc;
            return this;
        }

        public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
        {
            // The firmware update is requested only when both the version and the binary path are
            // present; otherwise nothing is written.
            if (newVersions.OsVersion != null &&
                newVersions.OsVersionBinPath != null)
            {
                AddValue(
                    DesiredPatch,
                    "v2.emsFirmware.version",
                    newVersions.OsVersion.RossVersionNumber.ToString());
                AddValue(
                    DesiredPatch,
                    "v2.emsFirmware.url",
                    newVersions.OsVersionBinPath);
                // Fixed retry settings: 4 attempts with an attempt interval of 15 are sent with
                // every firmware update.
                AddValue(DesiredPatch, "v2.emsFirmware.maxAttempts", 4);
                AddValue(DesiredPatch, "v2.emsFirmware.attemptInterval", 15);
            }

            return this;
        }

        public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
        {
            // Writes null to every band update rate path, which moves them off the reduced rate
            // set by AddTelemetryPeriod.
            foreach (var setting in ESGSettingPaths.BandUpdateRates)
            {
                AddValue(DesiredPatch, setting, null);
            }

            // also try to migrate it back out to allow redo of use cases
            AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", null);
            this.DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period,
            Instant? endDateUtc)
        {
            // inverter awkwardly needs these to be reset so they use the reduced update rate
            foreach (var setting in ESGSettingPaths.BandUpdateRates)
            {
                // The period is truncated to whole seconds, for example 90.7 s is written as 90.
                AddValue(DesiredPatch, setting, (int)period.TotalSeconds);
            }

            // The end is written as Unix seconds; a null end date writes null.
            AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", endDateUtc?.ToUnixTimeSeconds());

            this.DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId)
        {
            // Requires existing desired inverter settings and throws KeyNotFoundException when
            // they are missing, even though the value goes to PowerChangeRatePath.
            var existingDictionary = this.DeviceSettings?.Desired?.SettingsV2?.InverterSettings;
            if (existingDictionary == null)
            {
                throw new KeyNotFoundException("Unable to locate existing InverterSettings to add PowerRampRateLimit to.");
            }

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 s becomes 2
            // and 3.5 s becomes 4.
            AddValue(this.DesiredPatch, ESGSettingPaths.PowerChangeRatePath, Convert.ToInt32(rampTime.TotalSeconds));

            return this;
        }

        public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            // Removal writes null at the schedule's key and then bumps the schedule version.
            AddValue(this.DesiredPatch, "v2.schedules.schedules." + scheduleId, null);
            UpdateScheduleVersion();
            return this;
        }

        public override ICommonSettingsBuilder UpdateScheduleEndTime(
            string scheduleId,
            DateTime endTimeUtc)
        {
            // The chain yields a nullable pair; a missing id gives a default pair whose Value is
            // null, which the check below turns into KeyNotFoundException.
            var existingSchedule = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings.Schedules
                .FirstOrDefault(x => x.Key == scheduleId);
            if (existingSchedule == null || existingSchedule.Value.Value == null)
                throw new KeyNotFoundException("Unable to find schedule '" + scheduleId + "'");
            var value = existingSchedule.Value.Value;
            // Duration is recomputed from the stored start, for example start 10:00 with a new end
            // of 12:30 gives 2:30.
            var duration = endTimeUtc - value.StartAtUtc;
            AddValue(this.DesiredPatch, "v2.schedules.schedules." + scheduleId + ".endAtUtc", endTimeUtc);
            AddValue(this.DesiredPatch, "v2.schedules.schedules." + scheduleId + ".duration", duration);
            UpdateScheduleVersion();
            return this;
        }

        public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
        {
            // The schedule carries the inverter mode, translated to the device work mode, and its
            // power in watts.
            var powerModeDictionary = new Dictionary<string, object>
            {
                {ESGSettingPaths.InverterModeSettingName, ESGSettingsReader.ToTwinWorkMode(s.Mode.Mode)},
                // must be legacy setting for mode
                {ESGSettingPaths.InverterModePowerSettingName, s.Mode.PowerW}
            };
            var builder = new SettingsV2DesiredBase(null, null, null, powerModeDictionary, null, null, null, null, null);
            // Priority 20, running from StartTimeUtc for Duration.
            var value = new ScheduleV2Dto(
                20,
                null,
                s.StartTimeUtc,
                s.StartTimeUtc.Add(s.Duration),
                null,
                null,
                null,
                null,
                builder);
            // Serialized with the project's formatted JSON settings so the stored schedule matches
            // the device's expected field format.
            var jobj = JToken.FromObject(value, JsonSerializer.CreateDefault(QuanotiaFormattedJsonSettings));
            AddValue(DesiredPatch, "v2.schedules.schedules." + s.Id, jobj);
            UpdateScheduleVersion();
            // Clean-up runs after the new schedule is written; a negative removeOlderThan skips
            // it.
            RemoveSchedulesOlderThen(removeOlderThan);
            return this;
        }

        public override (int, int) GetSchedulePriority()
        {
            // The two schedule priorities reported for this device type.
            return (10, 20);
        }

        public override ICommonSettingsBuilder AddMeterCheckModeSchedule(string id,
            DateTime startTimeUtc,
            TimeSpan duration,
            Units.Watt maxTestPower)
        {
            // Removes all ended schedules before adding the meter check schedule.
            RemoveSchedulesOlderThen(0);

            // Only the two telemetry rates are set, both to the minimum supported value; every
            // other EMS setting is left null.
            var emsBuilder = new EmsSettingsV2Desired(null,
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
                // ensure maxes back to best values when exiting MCM
                telemetryRateDefaultSeconds: ESGSettingPaths.TelemetryRateMinSupported,
                telemetryRateRelayActiveSeconds: ESGSettingPaths.TelemetryRateMinSupported
            );

            // During the check the export limit type is Off with the soft maximum set to the test
            // power in whole watts.
            var exportLimitDictionary = new Dictionary<string, object>
            {
                { ESGSettingPaths.ExportLimitType.Key, "Off" },
                { ESGSettingPaths.ExportLimitSoftMax.Key, maxTestPower.AsInt(Units.Watt.Unit) }
            };
            var mcmSettingsDictionary = new Dictionary<string, object>
            {
                // ensure limit level params are in key
                { ESGSettingPaths.InverterAllPowerCurveDisableName, 1 }
            };
            var builder = new SettingsV2DesiredBase(
                emsBuilder,
                null,
                null,
                mcmSettingsDictionary,
                null,
                null,
                null,
                null,
                exportLimitDictionary);
            // Priority 21, with both an end time and an explicit duration.
            var value = new ScheduleV2Dto(
                21,
                null,
                startTimeUtc,
                startTimeUtc.Add(duration),
                null,
                null,
                null,
                duration,
                builder);
            var jobj = JToken.FromObject(value, JsonSerializer.CreateDefault(QuanotiaFormattedJsonSettings));
            AddValue(DesiredPatch, "v2.schedules.schedules." + id, jobj);
            UpdateScheduleVersion();
            return this;
        }

        public override ICommonSettingsBuilder DisableAgeingMode()
        {
            AddValue(DesiredPatch, ESGSettingPaths.DisableAgeingModePath, true);
            return this;
        }

        public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> patch)
        {
            ScheduleBuilderHelper.SetRelayMode_GEN3(relayNumber1Based, setMode, patch);
        }

        public override void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object> patch)
        {
            // A device with no desired schedule settings passes version 0 to the helper.
            int scheduleVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            ScheduleBuilderHelper.DeleteRelaySchedule_GEN3(relayNumber1Based, id, patch, scheduleVersion);
        }

        public override void AddRelaySchedule(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, Duration schedulesRemoveOlderThan)
        {
            int scheduleVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            // TotalHours is truncated to whole hours, for example 36.9 hours becomes 36.
            var schedulesToRemove = GetSchedulesOlderThan((int)schedulesRemoveOlderThan.TotalHours);
            ScheduleBuilderHelper.AddRelaySchedule_GEN3(relayNumber1Based, schedule, iANATimeZone, patch, scheduleVersion, schedulesToRemove);
        }

        private void RemoveSchedulesOlderThen(int hoursOld)
        {
            // A negative age disables removal entirely.
            if (hoursOld < 0)
            {
                return;
            }

            var removeScheduleIds = GetSchedulesOlderThan(hoursOld);

            foreach (var scheduleId in removeScheduleIds)
            {
                RemoveSchedule(scheduleId);
            }
        }

        /// <summary>
        /// Collects ids whose EndAtUtc is earlier than now minus hoursOld hours; with now at 12:00
        /// and hoursOld 24, schedules that ended before 12:00 a day earlier are returned.
        /// </summary>
        private List<string> GetSchedulesOlderThan(int hoursOld)
        {
            var ret = new List<string>();
            var existingSchedule = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules;
            if (existingSchedule != null && existingSchedule.Any())
            {
                foreach (var kvp in existingSchedule)
                {
                    var scheduleV1Dto = kvp.Value;
                    if (scheduleV1Dto.EndAtUtc < this.NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld))
                    {
                        ret.Add(kvp.Key.ToString());
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// The version is always the stored desired version plus one, read from DeviceSettings
        /// rather than from the patch. Several schedule changes in one builder therefore all write
        /// the same value, for example 5 for a stored 4, or 1 when none is stored.
        /// </summary>
        private void UpdateScheduleVersion()
        {
            var existingVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            AddValue(this.DesiredPatch, "v2.schedules.version", existingVersion + 1);
        }

        /// <summary>
        /// Converts a managed setting's string value into the JSON type the device expects,
        /// choosing by ValueType.
        /// </summary>
        internal static object ToInverterPatchValue(ManagedInverterSettingDesired newSetting)
        {
            switch (newSetting.ValueType)
            {
                case InverterSettingValueType.RawString:
                    return newSetting.Value;
                case InverterSettingValueType.TimeSpan:
                    // Time spans are sent as total seconds, for example "00:01:30" becomes 90.
                    return TimeSpan.Parse(newSetting.Value, CultureInfo.InvariantCulture).TotalSeconds;
                case InverterSettingValueType.Boolean:
                    return newSetting.Value.AsBool();
                case InverterSettingValueType.Enum:
                    // ess will try to convert these
                    return newSetting.Value;
                case InverterSettingValueType.Numeric:
                    // Numbers become long when they have no decimal point and parse, else double.
                    return ToLongOrDouble(newSetting.Value);
                default:
                    return newSetting.Value;
            }
        }

        /// <summary>
        /// Raises a missing or too small value to the minimum: null or 2 minutes against a 5 minute
        /// minimum becomes 5 minutes, while 10 minutes is kept.
        /// </summary>
        internal static void ReplaceIfBelowMinElsUseDefault(ref TimeSpan? x, TimeSpan xMin)
        {
            if (!x.HasValue || x < xMin)
            {
                x = xMin;
            }
        }

        internal static void ReplaceWithMin(ref TimeSpan? x, TimeSpan xMin)
        {
            x = xMin;
        }

        /// <summary>
        /// Each rated limit default is converted to a plain decimal in its base unit (amperes,
        /// volts, or percent) and written only when the desired settings lack that key.
        /// </summary>
        private void AddAdditionalRequiredGen3BatterySettings()
        {
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMaxChargeCurrent, ESGSettingPaths.BatteryModuleRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMaxDischargeCurrent, ESGSettingPaths.BatteryModuleRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMaxChargeVoltage, ESGSettingPaths.BatteryModuleRatedMaxChargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMinDischargeVoltage, ESGSettingPaths.BatteryModuleRatedMinDischargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid, ESGSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMinSOC, Percentage.AsDecimal(ESGSettingPaths.BatteryModuleRatedMinSOCDefault, 1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryModuleRatedMinSOCOffgrid, Percentage.AsDecimal(ESGSettingPaths.BatteryModuleRatedMinSOCOffgridDefault, 1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryInverterRatedMaxChargeCurrent, ESGSettingPaths.BatteryInverterRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(DesiredPatch, ESGSettingPaths.BatteryInverterRatedMaxDischargeCurrent, ESGSettingPaths.BatteryInverterRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
        }

        private void AddValueIfNotSet(JToken subsection, V2Setting setting, JToken value)
        {
            // differentiate between desired not set as achieved and achieved not set
            var desiredValue = Readers.SettingsReader.ReadObject(this.DeviceSettings, true, setting.Section, setting.Key);
            if (desiredValue == null)
            {
                AddValue(subsection, setting, value);
            }
        }

        private static object ToLongOrDouble(string value)
        {
            // Values without a dot try long first: "42" gives 42 as a long, "1.5" gives 1.5 as a
            // double, and text that fails both gives 0 as an int.
            if (value.IndexOf('.') == -1 &&
                long.TryParse(value,
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out var longResult))
            {
                return longResult;
            }

            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleResult))
            {
                return doubleResult;
            }

            return 0;
        }

        public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
        {
            // Both values go under the inverterControl section, using the legacy mode and power
            // setting names.
            AddValue(DesiredPatch, "v2.inverterControl." + ESGSettingPaths.InverterModeSettingName, mode);
            AddValue(DesiredPatch,
                "v2.inverterControl." + ESGSettingPaths.InverterModePowerSettingName,
                // According to GoodWe power mode 1 Auto has no command power parameter
                mode == 1 ? decimal.Zero : powerInWatts);

            return this;
        }

        public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
        {
            // Only intent is updated here; no value is added to the desired patch.
            this.DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
            this.DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = NowInUtc;

            return this;
        }
    }
}
