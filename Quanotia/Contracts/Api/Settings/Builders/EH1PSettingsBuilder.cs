/*
 * Builds a patch of desired device settings for one inverter family and, for most requests, also
 * records the requested change with a NowInUtc timestamp on the device's Intent. The constructor
 * hands the base builder a reader over the device settings and the EH1P path set. Most Add methods
 * then write through AddValue into DesiredPatch at a path from EH1PSettingPaths. Schedule methods
 * serialise a ScheduleV2Dto into JSON under v2.schedules.schedules.{id} and bump
 * v2.schedules.version from the stored desired version. Some choices depend on values the device
 * has already reported, such as the AC coupled CT and the battery defaults, and several limit
 * formats are rejected with NotSupportedException.
 */
namespace Quanotia.Contracts.Api.Settings.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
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
    using Quanotia.Public.Api.Relays;
    using Quanotia.Units;
    using Quanotia.Utils;

    /// <inheritdoc/>
    public class EH1PSettingsBuilder : 
        SettingsBuilder<EH1PSettingsReader, EH1PSettingPaths>
    {
        /// <summary>
        /// Written to the shadow scan setting when AddShadowScan enables it; TurnShadowScanOFF is
        /// written when it disables it.
        /// </summary>
        public const int TurnShadowScanON = 4097;

        public const int TurnShadowScanOFF = 1;

        /// <inheritdoc cref="SettingsBuilder{TSettingsReader, TSettings}.SettingsBuilder(DeviceInfoAndSettings, Instant)"/>
        public EH1PSettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc)
            : base(deviceSettings, nowInUtc, new EH1PSettingsReader(deviceSettings), new EH1PSettingPaths())
        {
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder PatchManagedInverterSetting(
            string settingName,
            Newtonsoft.Json.Linq.JToken value,
            string settingIndex = null,
            InverterSettingValueType settingType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting,
            string uniqueId = null)
        {
            // Only the name and value reach the patch, under the inverter section. The index,
            // value type, execution type, source and unique id parameters are accepted but take no
            // part in the result.
            AddValue(this.DesiredPatch, V2Section.Inverter, settingName, value);

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder BuildInverterPatch(RossDesiredSettings desired, IEnumerable<ManagedInverterSettingDesired> expectedSettings, Dictionary<string, object> toPatch)
        {
            // Writes into the caller's toPatch dictionary at v2.inverter, not into DesiredPatch,
            // creating both levels when they are missing so existing entries are kept.
            var v2Section = toPatch.EnsureSubtree("v2");
            var patchInverterSettings = v2Section.EnsureSubtree("inverter");

            foreach (var newSetting in expectedSettings)
            {
                // Keyed by setting name, so a later expected setting with the same name replaces
                // an earlier one in the patch.
                patchInverterSettings[newSetting.Name] = ToInverterPatchValue(newSetting);
            }

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
        {
            // The intent keeps the plain boolean, while the patch receives one of the two class
            // constants chosen below.
            this.DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
            this.DeviceSettings.Intent.EnableShadowScanModifiedUtc = this.NowInUtc;

            var bandIndex = enableShadowScan ? TurnShadowScanON : TurnShadowScanOFF;

            AddValue(this.DesiredPatch, EH1PSettingPaths.ShadowScan, bandIndex);

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
        {
            this.DeviceSettings.Intent.DredSubscribed = dredSubscribed;
            this.DeviceSettings.Intent.DredSubscribedModifiedUtc = this.NowInUtc;

            int? val = null;

            // Tri-state mapping: true writes 1, false writes 2, and null leaves val null, so the
            // patch receives a null at the DRED path.
            if (dredSubscribed != null)
            {
                val = dredSubscribed.GetValueOrDefault() ? 1 : 2;
            }

            AddValue(this.DesiredPatch, EH1PSettingPaths.DredSubscribed, val);

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode)
        {
            this.DeviceSettings.Intent.EnableACCoupledMode = enableACCoupledMode;
            this.DeviceSettings.Intent.EnableACCoupledModeModifiedUtc = this.NowInUtc;

            // The on/off flag is written first. Turning the mode off writes only this flag and
            // leaves any CT election untouched.
            AddValue(this.DesiredPatch, EH1PSettingPaths.ACCoupledOnOff, enableACCoupledMode);

            if (enableACCoupledMode)
            {
                // Reads the reported value (isDesired false), not the pending desired one. A CT
                // number the device already reports is therefore kept, and only an unreported one
                // triggers the default below.
                int? currentAlignment = Readers.SettingsReader.ReadInt(this.DeviceSettings, isDesired: false, EH1PSettingPaths.ACCoupledCtNumber);

                if (currentAlignment == null)
                {
                    // Defaults the third-party export alignment to CT1 and routes it through
                    // Add(ThirdPartyCtElectionRequestDto), which writes the enum's integer value
                    // to the same ACCoupledCtNumber path.
                    var ctElectionRequest = new ThirdPartyCtElectionRequestDto
                    {
                        CtAlignedWithThirdPartyExport = ThirdPartyExportCt.Ct1
                    };

                    this.Add(ctElectionRequest);
                }
            }

            return this;
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
        {
            this.DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
            this.DeviceSettings.Intent.PowerFactorModifiedUtc = this.NowInUtc;

            // The value is passed through unchanged, so a null power factor writes null rather
            // than removing the key.
            AddValue(this.DesiredPatch, EH1PSettingPaths.PowerFactorMinus1To1, powerFactorMinus1To1);

            return this;
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
        {
            // The intent's limit is converted to whole watts here, and
            // AddGoodWeAS4777SiteExportLimit below sets SiteExportLimitInWatts and the
            // export-limit timestamps again from the DTO.
            this.DeviceSettings.Intent.EnableSiteExportLimit = limit != null;
            this.DeviceSettings.Intent.SiteExportLimitInWatts = limit?.AsInt(Watt.Unit);

            this.UpdateIntentExportLimitTimestamps();

            // A null limit maps to NoLimit, which writes the "Off" type with a soft maximum of 0;
            // a value maps to SoftLimit with that value as the soft maximum.
            this.AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                limit != null ? GoodWeSiteExportLimitType.SoftLimit : GoodWeSiteExportLimitType.NoLimit,
                limit));

            return this;
        }

        /// <inheritdoc/>
        public ICommonSettingsBuilder AddHardSiteExportLimit(Watt? limit)
        {
            this.DeviceSettings.Intent.ExportHardLimitEnable = limit != null;
            this.DeviceSettings.Intent.ExportHardLimitW = limit.HasValue ? (Watt)limit.Value.AsInt(Watt.Unit) : (Watt?)null;

            this.UpdateIntentExportLimitTimestamps();

            this.AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                limit != null ? GoodWeSiteExportLimitType.HardLimit : GoodWeSiteExportLimitType.NoLimit,
                limit));

            return this;
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
        {
            // The two limits are mutually exclusive: both set throws, only hard goes down the hard
            // path, and every other case, including both null, goes down the soft path.
            if (soft != null && hard != null)
            {
                throw new NotSupportedException("This inverter does not support both hard and soft site export limits at the same time");
            }
            else if (hard != null)
            {
                // Clears the soft-limit intent before taking the hard path, so the intent does not
                // keep a stale soft limit next to the hard one.
                this.DeviceSettings.Intent.EnableSiteExportLimit = false;
                this.DeviceSettings.Intent.SiteExportLimitInWatts = null;

                this.AddHardSiteExportLimit(hard);
            }
            else
            {
                // Clears the hard-limit intent first. With soft also null, AddSoftSiteExportLimit
                // then records no limit and writes the "Off" export type.
                this.DeviceSettings.Intent.ExportHardLimitEnable = false;
                this.DeviceSettings.Intent.ExportHardLimitW = null;

                this.AddSoftSiteExportLimit(soft);
            }

            return this;
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power)
        {
            // This method and the three below reject formats this builder does not map to device
            // paths. They throw before touching the intent or the patch.
            throw new NotSupportedException("GEN3 inverters do not support export limit in this format");
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support generation limits");
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support this format of export limits");
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits)
        {
            throw new NotSupportedException("GEN3 inverters do not support this format of export limits");
        }

        /// <inheritdoc/>
        public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits)
        {
            // A null LimitType becomes the enum's default value for the switch, but it does not
            // equal NoLimit in the check just below, so the intent takes the else branch.
            var limitType = limits.LimitType.GetValueOrDefault();

            if (limits.LimitType == GoodWeSiteExportLimitType.NoLimit)
            {
                this.DeviceSettings.Intent.SiteExportLimitInWatts = null;
            }
            else
            {
                // Any limit type other than NoLimit stores the limit, or 0 when LimitInWatts is
                // missing. For example, SoftLimit with no value stores 0 and later writes a soft
                // maximum of 0.
                this.DeviceSettings.Intent.SiteExportLimitInWatts = limits.LimitInWatts.HasValue ? limits.LimitInWatts.GetValueOrDefault().AsInt() : 0;
            }

            this.UpdateIntentExportLimitTimestamps();

            // The value sent to the device is read back from the intent just set, so NoLimit sends
            // 0 (null intent) and a soft limit of 5000 W sends 5000.
            return this.AddGoodWeAS4777SiteExportLimit(limitType, this.DeviceSettings.Intent.SiteExportLimitInWatts.GetValueOrDefault());
        }

        /// <inheritdoc/>
        public ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(GoodWeSiteExportLimitType limitType, int limitValue)
        {
            // Enum values without a case here write nothing and still return the builder.
            switch (limitType)
            {
                case GoodWeSiteExportLimitType.NoLimit:
                    // Off is still paired with an explicit soft maximum, so the device's stored
                    // maximum is overwritten, usually with 0 from the NoLimit path above.
                    AddValue(this.DesiredPatch, EH1PSettingPaths.ExportLimitType, "Off");
                    AddValue(this.DesiredPatch, EH1PSettingPaths.ExportLimitSoftMax, limitValue);
                    break;
                case GoodWeSiteExportLimitType.SoftLimit:
                case GoodWeSiteExportLimitType.FlexibleSoftLimit:
                    AddValue(this.DesiredPatch, EH1PSettingPaths.ExportLimitType, "SoftLimit");
                    AddValue(this.DesiredPatch, EH1PSettingPaths.ExportLimitSoftMax, limitValue);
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
            // The enum is cast to its underlying integer, so the patch stores a number rather than
            // the enum's name.
            AddValue(
                this.DesiredPatch,
                EH1PSettingPaths.ACCoupledCtNumber,
                (int)thirdPartyCtElectionRequest.CtAlignedWithThirdPartyExport);
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(global::Quanotia.Units.VoltAmps? limit)
        {
            // limit is not supported on GEN3, but the intent shouldn't be blocked by not supporting the feature
            this.DeviceSettings.Intent.GenerationSoftLimitEnable = limit != null;
            this.DeviceSettings.Intent.GenerationSoftLimitVA = limit;
            this.DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = this.NowInUtc;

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
            // The manufacturer written to the intent can differ from the one sent to the device
            // settings. The patch below always uses the caller's unmapped manufacturer.
            Manufacturer? batteryManufacturer = null;

            // A Quanotia battery is driven through the Pylon manufacturer setting, while the
            // intent's BatteryType keeps "Quanotia". Every other value, including null, is used as
            // given for both fields.
            switch (manufacturer)
            {
                case Manufacturer.Pylon:
                    batteryManufacturer = Manufacturer.Pylon;
                    this.DeviceSettings.Intent.BatteryType = Manufacturer.Pylon.ToString();
                    break;
                case Manufacturer.Quanotia:
                    batteryManufacturer = Manufacturer.Pylon;
                    this.DeviceSettings.Intent.BatteryType = Manufacturer.Quanotia.ToString();
                    break;
                default:
                    batteryManufacturer = manufacturer;
                    this.DeviceSettings.Intent.BatteryType = batteryManufacturer?.ToString();
                    break;
            }

            // For a Quanotia battery this records Pylon, while BatteryType above records Quanotia.
            this.DeviceSettings.Intent.BatteryManufacturer = batteryManufacturer?.ToString();
            this.DeviceSettings.Intent.BatteryCount = batteryCount;

            this.DeviceSettings.Intent.BatteryMaxChargeCurrent = maxChargeCurrent;
            this.DeviceSettings.Intent.BatteryMaxDischargeCurrent = maxDischargeCurrent;

            this.DeviceSettings.Intent.BatteryMinSoc = minSoc0to100;
            this.DeviceSettings.Intent.BatteryMinOffgridSoc = minOffgridSoc0to100;

            this.DeviceSettings.Intent.BatterySettingsModifiedUtc = this.NowInUtc;

            (string protocol, string architecture) = EH1PSettingsReader.FromManufacturer(manufacturer);

            // Protocol and architecture come from the reader's mapping of the unmapped
            // manufacturer, so mapping changes belong in EH1PSettingsReader.FromManufacturer.
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryProtocol, protocol);
            // Uses the caller's manufacturer, not batteryManufacturer, so a Quanotia battery is
            // written as Quanotia here even though the intent's manufacturer is Pylon.
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryType, manufacturer.ToString());
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryArchitecture, architecture);

            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryCount, batteryCount);
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryMaxChargeCurrent, maxChargeCurrent);
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryMaxDischargeCurrent, maxDischargeCurrent);
            // Converts a 0–100 percentage into the 0–1 fraction the paths expect, using decimal
            // division: 20 becomes 0.2. A null input stays null through the lifted division.
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryMinSoc0to1, (decimal?)minSoc0to100 / 100);
            AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryMinOffgridSoc0to1, (decimal?)minOffgridSoc0to100 / 100);

            // Runs after the caller's values are written, so defaults and rated voltages for the
            // same manufacturer go into the same patch.
            this.AddAdditionalRequiredGen3BatterySettings(manufacturer);

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddDualPathBatterySettings(DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto)
        {
            // Not relevant to GEN3, just return the builder
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
        {
            // At most one relay is accepted; two or more throw before the intent or the patch is
            // changed.
            if (relaySettings?.Count() > 1)
            {
                throw new ArgumentException($"Relay settings exceeds the supported number of relays.");
            }

            // Store the original relay settings in an intent
            this.DeviceSettings.Intent.RelaySettings = relaySettings.ToList();
            this.DeviceSettings.Intent.RelaySettingsModifiedUtc = this.NowInUtc;

            // Write the relay settings as desired
            var numberOfRelays = relaySettings.Count();
            // Relay numbers in the setting paths are 1-based. Relay i is read with Skip(i - 1), so
            // the first item fills the paths formatted with 1.
            for (int i = 1; i <= numberOfRelays; i++)
            {
                var relay = relaySettings.Skip(i - 1).FirstOrDefault();
                if (relay == null)
                {
                    break;
                }

                // Each template is formatted with the invariant culture, so the relay number is
                // inserted without culture-specific digits.
                var relayNameSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayNameSettingTemplate, i);
                AddValue(this.DesiredPatch, relayNameSetting, relay.Name);

                var relayInstalledSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayInstalledSettingTemplate, i);
                AddValue(this.DesiredPatch, relayInstalledSetting, relay.Installed);

                var relayActiveSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayActiveSettingTemplate, i);
                // Active is sent as the string "1" only when the relay is both installed and
                // active. An uninstalled relay that is marked active sends "0".
                AddValue(this.DesiredPatch, relayActiveSetting, relay.Installed && relay.Active ? "1" : "0");
            }

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings, LoadTypeDefinitionDto loadDefinition, string timeZoneId)
        {
            // A null request returns null instead of the builder and records nothing, so a fluent
            // chain must check the result.
            if (smartRelaySettings == null)
            {
                return null;
            }

            // Store the smart relay settings in an intent.
            this.DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
            this.DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = this.NowInUtc;

            // A missing Installed flag counts as not installed in the rules below.
            var installed = smartRelaySettings.Installed.GetValueOrDefault();
            var mode = smartRelaySettings.Mode;
            var onDelay = smartRelaySettings.OnDelay;
            var offDelay = smartRelaySettings.OffDelay;
            var minRunTime = smartRelaySettings.MinRunTime;
            var minOffTime = smartRelaySettings.MinOffTime;
            var timeZoneAlias = smartRelaySettings.TimeZoneAlias;

            // An enabled, installed relay is forced to Manual mode and falls back to the caller's
            // time zone id when it has no alias of its own.
            if (smartRelaySettings.Enabled.GetValueOrDefault() && installed)
            {
                if (timeZoneAlias == null)
                {
                    timeZoneAlias = timeZoneId;
                }

                mode = SmartRelayMode.Manual;
            }

            // Forces Disabled when a mode is given for an uninstalled relay, when an installed
            // relay has no mode, or when the request explicitly disables a relay whose requested
            // mode is Auto. For example, Installed false with Mode Auto becomes Disabled.
            if ((!installed && mode != null)
                || (installed && mode == null)
                || ((smartRelaySettings.Enabled == false)
                    && (smartRelaySettings.Mode == SmartRelayMode.Auto)))
            {
                mode = SmartRelayMode.Disabled;
            }

            // With a load definition, on delay, off delay and minimum run time take the
            // definition's values, and minimum off time is raised to at least the definition's
            // value. Without one, only minimum off time is raised to the fallback constant.
            if (loadDefinition != null)
            {
                SetMinValue(ref onDelay, loadDefinition.OnDelay);
                SetMinValue(ref offDelay, loadDefinition.OffDelay);
                SetMinValue(ref minRunTime, loadDefinition.MinRunTime);
                SetMaxValueOrDefault(ref minOffTime, loadDefinition.MinOffTime);
            }
            else
            {
                SetMaxValueOrDefault(
                    ref minOffTime,
                    SettingsConstants.SmartRelayFallbackMinimumMinOffTime);
            }

            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayName, smartRelaySettings.Name);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayInstalled, smartRelaySettings.Installed);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayLoadType,
                smartRelaySettings.LoadType.HasValue ? (ushort?)smartRelaySettings.LoadType.Value : null);
            // The mode is sent by its description text rather than its numeric value, and a null
            // mode writes null.
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayControlMode,
                mode?.GetDescription());
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayEnabled, smartRelaySettings.Enabled);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelaySource,
                smartRelaySettings.Source.HasValue ? (ushort?)smartRelaySettings.Source.Value : null);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayOnTrigger, smartRelaySettings.OnTrigger);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayOnDelay, onDelay);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayOffTrigger, smartRelaySettings.OffTrigger);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayOffDelay, offDelay);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayMinRunTime, minRunTime);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayMinOffTime, minOffTime);
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayRunTimeTarget, smartRelaySettings.DailyRunTimeTarget);

            AddValue(
                this.DesiredPatch,
                EH1PSettingPaths.SmartRelayRunTimeCompletionTime,
                smartRelaySettings.DailyRunTimeCompletionTime);

            AddValue(
                this.DesiredPatch,
                EH1PSettingPaths.SmartRelayRunTimeUseExcessPower,
                smartRelaySettings.DailyRunTimeUseExcessPower);

            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayActiveHigh, smartRelaySettings.RelayActiveHigh);
            // Uses the possibly substituted alias, so an enabled and installed relay without an
            // alias carries the caller's time zone id.
            AddValue(this.DesiredPatch, EH1PSettingPaths.SmartRelayTimeZone, timeZoneAlias);
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings)
        {
            // A null request or one with no mappings returns null instead of the builder and
            // leaves the intent and the patch unchanged.
            if (timeZoneAliasSettings == null || !timeZoneAliasSettings.AliasMappings.Any())
            {
                return null;
            }

            // Store the timezone alias settings in an intent.
            this.DeviceSettings.Intent.TimeZoneAliasSettings = timeZoneAliasSettings;
            this.DeviceSettings.Intent.TimeZoneAliasSettingsModifiedUtc = this.NowInUtc;

            // Each alias becomes its own key, appended after a dot to the TimeZoneAlias path, so
            // aliases not listed in the request are left as they are in the patch.
            var timeZonePath = $"{EH1PSettingPaths.TimeZoneAlias}";
            var mappings = timeZoneAliasSettings.AliasMappings.Select(
                kvp => (Alias: kvp.Key, Identifier: kvp.Value));

            foreach ((string alias, string timeZoneIdentifier) in mappings)
            {
                AddValue(this.DesiredPatch, $"{timeZonePath}.{alias}", timeZoneIdentifier);
            }

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
        {
            // Starts from the reported CT flip value and falls back to the desired value only when
            // nothing has been reported.
            var ctFlipCurrentValue = Readers.SettingsReader.ReadIntByPath(this.DeviceSettings, isDesired: false, EH1PSettingPaths.CtFlipSettingPath)
                                     ?? Readers.SettingsReader.ReadIntByPath(
                                         this.DeviceSettings, isDesired: true,
                                         EH1PSettingPaths.CtFlipSettingPath);

            // Only the CT1 and CT2 positions carry the caller's flags; the first and last
            // positions are passed as null.
            var decodedCtFlipAttributes =
                new CtFlipStatusEncoder.CtFlipThreeCtNeutralDecoded(null, flipCt1, flipCt2, null);

            var newCtFlipValue =
                CtFlipStatusEncoder.EncodeThreeCtNeutral(ctFlipCurrentValue ?? 0, decodedCtFlipAttributes);

            // The value is written only when it differs from the current one. When neither
            // reported nor desired holds a value, the current value is null, so the encoded value
            // (built from 0) is always written.
            if (newCtFlipValue != ctFlipCurrentValue)
            {
                AddValue(this.DesiredPatch, EH1PSettingPaths.CtFlipSettingPath, newCtFlipValue);
            }

            // The intent is filled from decoding the encoded value rather than from the raw
            // arguments, so it records the flags the device will receive.
            var ctFlipSettingsFromCtFlipValue = CtFlipStatusEncoder.DecodeThreeCtNeutral(newCtFlipValue);

            // Store the ctflip settings in an intent.
            this.DeviceSettings.Intent.IsCt1Flipped = ctFlipSettingsFromCtFlipValue.IsCt1Flipped;
            this.DeviceSettings.Intent.IsCt2Flipped = ctFlipSettingsFromCtFlipValue.IsCt2Flipped;
            this.DeviceSettings.Intent.CtFlippedModifiedUtc = this.NowInUtc;
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
        {
            // Both the OS version and its binary path are needed. If either is null, nothing is
            // written and the builder is returned unchanged.
            if (newVersions.OsVersion != null && newVersions.OsVersionBinPath != null)
            {
                AddValue(this.DesiredPatch, "v2.emsFirmware.version", newVersions.OsVersion.RossVersionNumber.ToString());
                AddValue(this.DesiredPatch, "v2.emsFirmware.url", newVersions.OsVersionBinPath);
                // The device is told to try the update at most 4 times, with 15 as the attempt
                // interval.
                AddValue(this.DesiredPatch, "v2.emsFirmware.maxAttempts", 4);
                AddValue(this.DesiredPatch, "v2.emsFirmware.attemptInterval", 15);
            }

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
        {
            // Writing null to every band rate and to the end time resets them, rather than writing
            // a chosen default number.
            foreach (string settingName in EH1PSettingPaths.BandUpdateRates)
            {
                AddValue(this.DesiredPatch, settingName, null);
            }

            AddValue(this.DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", null);
            this.DeviceSettings.Intent.TelemetryPeriodModifiedUtc = this.NowInUtc;
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc)
        {
            foreach (string settingname in EH1PSettingPaths.BandUpdateRates)
            {
                // The cast truncates fractional seconds: a 90.9-second period is written as 90 to
                // every band rate.
                AddValue(this.DesiredPatch, settingname, (int)period.TotalSeconds);
            }

            // The end time is sent as Unix seconds, and a null end date writes null.
            AddValue(this.DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", endDateUtc?.ToUnixTimeSeconds());

            this.DeviceSettings.Intent.TelemetryPeriodModifiedUtc = this.NowInUtc;
            return this;
        }

        /// <inheritdoc />
        /// <exception cref="KeyNotFoundException">Thrown when the InverterSettings has not yet been initialised.</exception>
        public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId)
        {
            var desired = this.DeviceSettings?.Desired?.SettingsV2?.InverterSettings
                          ?? throw new KeyNotFoundException($"Unable to locate existing {nameof(this.DeviceSettings.Desired.SettingsV2.InverterSettings)} to add PowerRampRateLimit to.");

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 90.5 seconds
            // becomes 90 and 91.5 becomes 92. The throw above stops the write when the inverter
            // settings are missing.
            AddValue(
                this.DesiredPatch,
                EH1PSettingPaths.PowerRampGeneratePath,
                Convert.ToInt32(rampTime.TotalSeconds));

            return this;
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException">If <paramref name="scheduleId"/> is null.</exception>
        public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            // Writing null at the schedule id removes that schedule from the desired settings, and
            // the version bump below marks the schedule set as changed.
            AddValue(this.DesiredPatch, $"v2.schedules.schedules.{scheduleId}", null);
            this.UpdateScheduleVersion();

            return this;
        }

        /// <inheritdoc />
        /// <exception cref="KeyNotFoundException">
        /// If <see cref="DeviceInfoAndSettings"/> is null.<br/>
        /// If 'DeviceInfoAndSettings.Desired' is null.<br/>
        /// If 'DeviceInfoAndSettings.Desired.SettingsV2' is null.<br/>
        /// If 'DeviceInfoAndSettings.Desired.SettingsV2.ScheduleSettings' is null.<br/>
        /// If ' DeviceInfoAndSettings.Desired.SettingsV2.ScheduleSettings.Schedules' is null.<br/>
        /// If the Id <paramref name="scheduleId"/> is not found in the above.
        /// </exception>
        public override ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc)
        {
            var schedule = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules
                               ?.FirstOrDefault(x => x.Key == scheduleId)
                           ?? throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");

            var scheduleSettings = schedule.Value
                                   ?? throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");

            // The new duration runs from the stored start to the new end. For example, a start at
            // 10:00 and a new end at 12:30 give 2 h 30 min.
            var newDuration = endTimeUtc - scheduleSettings.StartAtUtc;

            AddValue(this.DesiredPatch, $"v2.schedules.schedules.{scheduleId}.endAtUtc", endTimeUtc);
            AddValue(this.DesiredPatch, $"v2.schedules.schedules.{scheduleId}.duration", newDuration);
            this.UpdateScheduleVersion();

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
        {
            // The schedule carries only inverter control settings: the work mode, converted to the
            // value stored on the device, and its power in watts.
            var patch = new Dictionary<string, object>
            {
                {
                    EH1PSettingPaths.InverterModeSettingName,
                    EH1PSettingsReader.ToTwinWorkMode(s.Mode.Mode)
                },
                { EH1PSettingPaths.InverterModePowerSettingName, s.Mode.PowerW }
            };

            var desired = new SettingsV2DesiredBase(
                emsSettings: null,
                inverterSettings: null,
                smartRelaySettings: null,
                inverterControlSettings: patch,
                siteSettings: null,
                batteryManagerSettings: null,
                constraints: null,
                battery1ManagerSettings: null,
                battery2ManagerSettings: null);

            // Priority 20 matches the second value of GetSchedulePriority. The end is the start
            // plus the duration, and no separate duration or daily window is set.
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

            // Serialises with the project's JSON settings so the stored schedule uses the same
            // shape as the other settings documents.
            var scheduleJson = Newtonsoft.Json.Linq.JToken.FromObject(schedule, JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings));

            AddValue(this.DesiredPatch, $"v2.schedules.schedules.{s.Id}", scheduleJson);
            this.UpdateScheduleVersion();

            // Removes old schedules after the new one is added. A negative removeOlderThan skips
            // the cleanup.
            this.RemoveSchedulesOlderThen(removeOlderThan);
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
            // Passing 0 clears every schedule that has already ended.
            this.RemoveSchedulesOlderThen(0);

            // Only the default and relay-active telemetry rates are set, both to the minimum rate
            // the path set supports; the other telemetry fields stay null.
            var desiredEmsSettings = new EmsSettingsV2Desired(
                                        staticIp: null,
                                        staticSubnetMask: null,
                                        staticGatewayIp: null,
                                        staticDnsServer: null,
                                        dhcp: null,
                                        roleCapabilities: null,
                                        telemetryBand1Seconds: null,
                                        telemetryBand2Seconds: null,
                                        telemetryBand3Seconds: null,
                                        telemetryBand4Seconds: null,
                                        telemetryBand5Seconds: null,
                                        telemetryBand6Seconds: null,
                                        telemetryBandCommissioningSeconds: null,
                                        telemetryRateDefaultSeconds: EH1PSettingPaths.TelemetryRateMinSupported,
                                        telemetryRateRelayActiveSeconds: EH1PSettingPaths.TelemetryRateMinSupported);

            // Sets the disable-all-power-curves setting to 1 for the duration of the schedule.
            var notDesiredInverterPower = new Dictionary<string, object>()
                                          {
                                              { EH1PSettingPaths.InverterAllPowerCurveDisableName, 1 },
                                          };

            // The constraints turn the export limit type to "Off" and use the test power, in whole
            // watts, as the soft maximum.
            var exportLimit = new Dictionary<string, object>
                              {
                                  {
                                      EH1PSettingPaths.ExportLimitType.Key, "Off"
                                  },
                                  {
                                      EH1PSettingPaths.ExportLimitSoftMax.Key, maxTestPower.AsInt(Watt.Unit)
                                  }
                              };

            var desired = new SettingsV2DesiredBase(
                emsSettings: desiredEmsSettings,
                inverterControlSettings: notDesiredInverterPower,
                siteSettings: null,
                batteryManagerSettings: null,
                constraints: exportLimit,
                inverterSettings: null,
                smartRelaySettings: null,
                battery1ManagerSettings: null,
                battery2ManagerSettings: null);

            // Priority 21 sits above the power mode schedule's 20, and the duration is stored as
            // well as the end time.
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

            var scheduleJson = Newtonsoft.Json.Linq.JToken.FromObject(schedule, JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings));

            AddValue(this.DesiredPatch, $"v2.schedules.schedules.{id}", scheduleJson);
            this.UpdateScheduleVersion();
            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder DisableAgeingMode()
        {
            AddValue(this.DesiredPatch, EH1PSettingPaths.DisableAgeingModePath, true);

            return this;
        }

        /// <inheritdoc />
        public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> patch)
            => ScheduleBuilderHelper.SetRelayMode_GEN3(relayNumber1Based, setMode, patch);

        /// <inheritdoc />
        public override void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object> patch)
        {
            // The stored desired schedule version is passed on, with 0 when no schedule settings
            // exist.
            var currentVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            ScheduleBuilderHelper.DeleteRelaySchedule_GEN3(relayNumber1Based, id, patch, currentVersion);
        }

        /// <inheritdoc />
        public override void AddRelaySchedule(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, Duration schedulesRemoveOlderThan)
        {
            var currentVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            // Truncates the retention period to whole hours, so 36.5 h looks for schedules that
            // ended more than 36 hours ago.
            var scheduleIds = this.GetSchedulesOlderThan((int)schedulesRemoveOlderThan.TotalHours);
            ScheduleBuilderHelper.AddRelaySchedule_GEN3(relayNumber1Based, schedule, iANATimeZone, patch, currentVersion, scheduleIds);
        }

        /// <summary>
        /// Converts a managed setting's string value by its declared type. TimeSpan values become
        /// seconds as a double ("00:01:30" is 900,000,000 ticks, so 90.0), Boolean goes through
        /// AsBool, Numeric through ToLongOrDouble, and every other type stays a string.
        /// </summary>
        private static object ToInverterPatchValue(ManagedInverterSettingDesired newSetting)
        {
            return newSetting.ValueType switch
            {
                InverterSettingValueType.RawString => (object)newSetting.Value,
                InverterSettingValueType.TimeSpan => TimeSpan.Parse(newSetting.Value, CultureInfo.InvariantCulture)
                                                             .Ticks / 10_000_000.0,
                InverterSettingValueType.Boolean => StringExtensions.AsBool(newSetting.Value),
                InverterSettingValueType.Enum => newSetting.Value,
                InverterSettingValueType.Numeric => ToLongOrDouble(newSetting.Value),
                _ => newSetting.Value
            };
        }

        /// <summary>
        /// Raises a missing or smaller value to the given floor; a larger value is kept. For
        /// example, a 5 min value with a 10 min floor becomes 10 min, and a 15 min value stays 15
        /// min.
        /// </summary>
        private static void SetMaxValueOrDefault(ref TimeSpan? value, TimeSpan minimum)
        {
            if (value == null || value < minimum)
            {
                value = minimum;
            }
        }

        private static void SetMinValue(ref TimeSpan? value, TimeSpan minimum)
        {
            value = minimum;
        }

        /// <summary>
        /// Each matching schedule goes through RemoveSchedule, which writes null for it and writes
        /// the schedule version again.
        /// </summary>
        private void RemoveSchedulesOlderThen(int hoursOld)
        {
            if (hoursOld < 0)
            {
                return;
            }

            // The list is built from the stored desired settings before any removal is written, so
            // it is not affected by the removals in the loop.
            var olderThen = this.GetSchedulesOlderThan(hoursOld);

            foreach (string id in olderThen)
            {
                this.RemoveSchedule(id);
            }
        }

        private List<string> GetSchedulesOlderThan(int hoursOld)
        {
            var scheduleIds = new List<string>();

            var schedules = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules;
            if (schedules != null && schedules.Any())
            {
                foreach (var schedule in schedules)
                {
                    var endAtUtc = schedule.Value.EndAtUtc;
                    // The cut-off is now minus the given hours, and only schedules that end
                    // strictly before it are listed. For example, at 12:00 with 24 hours, a
                    // schedule ending at 11:59 the previous day is listed, and one ending at 12:00
                    // that day is not.
                    if (endAtUtc < NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld))
                    {
                        scheduleIds.Add(schedule.Key);
                    }
                }
            }

            return scheduleIds;
        }

        private void UpdateScheduleVersion()
        {
            // The version comes from the stored desired settings, not from the patch. A stored
            // version of 7 writes 8, and a missing one writes 1.
            int existingVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            AddValue(this.DesiredPatch, "v2.schedules.version", existingVersion + 1);
        }

        /// <summary>
        /// Current and SOC defaults are added only when the device has not reported a value. The
        /// rated voltages are overwritten every time, with a Quanotia-specific set or the general
        /// set, keyed on the unmapped manufacturer.
        /// </summary>
        private void AddAdditionalRequiredGen3BatterySettings(Manufacturer? batteryManufacturer)
        {
            // This method ensures that no missing battery settings are preventing the inverter from starting.

            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMaxChargeCurrent, EH1PSettingPaths.BatteryModuleRatedMaxChargeCurrentDefault.AsDecimal());
            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMaxDischargeCurrent, EH1PSettingPaths.BatteryModuleRatedMaxDischargeCurrentDefault.AsDecimal());

            switch (batteryManufacturer)
            {
                case Manufacturer.Quanotia:
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMaxChargeVoltage, EH1PSettingPaths.BatteryModuleRatedMaxChargeVoltageForQuanotiaDefault.AsDecimal());
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltage, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageForQuanotiaDefault.AsDecimal());
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridForQuanotiaDefault.AsDecimal());
                    break;
                default:
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMaxChargeVoltage, EH1PSettingPaths.BatteryModuleRatedMaxChargeVoltageDefault.AsDecimal());
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltage, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageDefault.AsDecimal());
                    AddValue(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid, EH1PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridDefault.AsDecimal());
                    break;
            }

            // The SOC defaults, like the current defaults, are added only when the device has
            // reported no value for them.
            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinSOC, EH1PSettingPaths.BatteryModuleRatedMinSOCDefault);
            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryModuleRatedMinSOCOffgrid, EH1PSettingPaths.BatteryModuleRatedMinSOCOffgridDefault);

            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryInverterRatedMaxChargeCurrent, EH1PSettingPaths.BatteryInverterRatedMaxChargeCurrentDefault.AsDecimal());
            this.AddValueIfNotSet(this.DesiredPatch, EH1PSettingPaths.BatteryInverterRatedMaxDischargeCurrent, EH1PSettingPaths.BatteryInverterRatedMaxDischargeCurrentDefault.AsDecimal());
        }

        /// <summary>
        /// Only reported settings (isDesired false) are checked, so a value already pending in the
        /// desired settings does not stop the default from being written.
        /// </summary>
        private void AddValueIfNotSet(JToken subsection, V2Setting setting, JToken value)
        {
            var update = Readers.SettingsReader.ReadObject(this.DeviceSettings, isDesired: false, section: setting.Section, key: setting.Key) == null;

            if (update)
            {
                AddValue(subsection, setting, value);
            }
        }

        private static object ToLongOrDouble(string value)
        {
            // A string with no dot that parses as a long is returned as a long ("42" gives 42).
            // Anything else is tried as a double ("42.5" gives 42.5).
            if (value.IndexOf('.') == -1
                && long.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out long asLong))
            {
                return asLong;
            }

            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double asDouble))
            {
                return asDouble;
            }

            // A string that parses as neither number yields an int 0 rather than an error.
            return 0;
        }

        private static int GetExportLimitValue(bool soft, bool hard)
        {
            var limitValue = (soft ? 1 : 0) | (hard ? 2 : 0);
            return limitValue;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
        {
            AddValue(
               this.DesiredPatch,
               $"v2.inverterControl.{EH1PSettingPaths.InverterModeSettingName}",
                mode);

            // Mode 1 always writes a power of 0, whatever powerInWatts is passed; any other mode
            // writes the given power.
            AddValue(
               this.DesiredPatch,
               $"v2.inverterControl.{EH1PSettingPaths.InverterModePowerSettingName}",
               mode == 1 ? 0 : powerInWatts);

            return this;
        }

        /// <inheritdoc />
        public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
        {
            // Only the intent is updated; nothing is added to the desired patch.
            this.DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
            this.DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = this.NowInUtc;

            return this;
        }
    }
}
