/*
 * Builds the desired-settings patch for Ross devices, one feature at a time, through chained calls
 * that each return the builder. Most methods first record the request on DeviceSettings.Intent,
 * stamped with NowInUtc, and then write dotted-path values into DesiredPatch through the base
 * class's AddValue. BuildInverterPatch and the relay schedule methods instead write into a
 * dictionary that the caller passes in. Export and generation limits branch on
 * SupportsAS477722020SiteLimits, which is read from the device's identity card. Schedule methods
 * prune already-ended entries found in DeviceSettings.Desired before they add new ones. Features
 * the device lacks either do nothing or throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NodaTime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.ChangeRequests;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Extensions;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Utils;
using Quanotia.Contracts.ViewModels;
using Quanotia.Units;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class RossSettingsBuilder : SettingsBuilder<RossSettingsReader, RossSettingPaths>
    {
        /// <summary>
        /// The reader and the path set are both created here and handed to the base class, so every
        /// path used below comes from this RossSettingPaths instance or from its static members.
        /// </summary>
        public RossSettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc)
            : base(deviceSettings, nowInUtc, new RossSettingsReader(deviceSettings), new RossSettingPaths())
        {
        }

        /// <summary>
        /// The flag is re-read from the identity card on every access, and a null DeviceSettings is
        /// passed through as a null card. It chooses between the typed export-limit paths and the
        /// plain enable/limit pair.
        /// </summary>
        private bool SupportsAS477722020SiteLimits =>
            RossSettingsReader.GetSupportsAS477722020SiteLimits(DeviceSettings?.IdentityCard);

        public override ICommonSettingsBuilder PatchManagedInverterSetting(string settingName, JToken value,
    string? settingIndex = null, InverterSettingValueType settingType = InverterSettingValueType.Numeric,
    InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
    InverterSettingSource source = InverterSettingSource.CustomSetting,
    string? uniqueId = null)
        {
            // The JToken value is stored in its string form, so numeric and boolean values reach
            // the device as text, tagged with settingType.
            var setting = new ManagedInverterSettingDesired(settingName, value.ToString(), settingType, executionType, source, uniqueId);

            // The object is serialised with the project's formatted JSON settings, so the property
            // names in the patch follow those settings rather than the C# names.
            var settingJson = JObject.FromObject(setting, JsonSerializer.Create(Serialization.QuanotiaFormattedJsonSettings));
            // Calls without an index always target slot "1", so two such calls in one build
            // overwrite each other.
            var index = settingIndex ?? "1";
            var pathToAdd = "inverter.managedSettings." + index;

            AddValue(DesiredPatch, pathToAdd, settingJson);
            return this;
        }

        public override ICommonSettingsBuilder BuildInverterPatch(
            RossDesiredSettings desired,
            IEnumerable<ManagedInverterSettingDesired> expectedSettings,
            Dictionary<string, object?> toPatch)
        {
            // Only entries whose Source is GridSafetySetting are collected. Custom settings and
            // other sources are left as they are.
            var externalVisibleExistingKeys =
                    desired.InverterSettings?.ManagedSettings?
                        .Where(x => x.Value?.Source == InverterSettingSource.GridSafetySetting)
                        .Select(x => x.Key)
                        .ToList()
                    ?? new List<string>();

            var inversterKey = "inverter";
            var patchInverter = toPatch.EnsureSubtree(inversterKey); //Add or update 'inverter'

            // Managed settings are keyed by numeric strings. The cleared grid-safety keys and the
            // newly appended settings share this one dictionary.
            var patchManagedSettings = patchInverter.ValOrDefault("managedSettings", new Dictionary<string, ManagedInverterSettingDesired?>());

            foreach (var key in externalVisibleExistingKeys)
            {
                // A null entry in the patch marks the old grid-safety slot for removal rather than
                // reusing it.
                patchManagedSettings[key] = null; //Clear existing managed settings
            }

            // New entries go after the highest existing numeric key. Keys that do not parse count
            // as 0, and an empty or missing collection gives 0. For example, keys "1", "3" and "x"
            // give 3, so the next two settings land at "4" and "5".
            var maxManagedIndex = desired.InverterSettings?.ManagedSettings?
                .Select(x => int.TryParse(x.Key, out int parsedIndex) ? parsedIndex : 0)
                .DefaultIfEmpty(0)
                .Max() ?? 0;

            foreach (var setting in expectedSettings)
            {
                // The pre-increment means the first appended setting takes max+1, never the
                // current maximum.
                patchManagedSettings[(++maxManagedIndex).ToString(CultureInfo.InvariantCulture)] = setting;
            }
            // Both top-level inverter values are nulled in the same patch, so an explicit power
            // factor or safety country does not sit alongside the managed grid-safety settings.
            patchInverter["PowerFactor"] = null;
            patchInverter["SafetyCountry"] = null;

            return this;
        }

        public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
        {
            DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
            DeviceSettings.Intent.EnableShadowScanModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, "inverter.IsShadowScanEnabled", enableShadowScan);
            return this;
        }

        public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
        {
            DeviceSettings.Intent.DredSubscribed = dredSubscribed;
            DeviceSettings.Intent.DredSubscribedModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, "dredSubscribed", dredSubscribed);
            return this;
        }

        public override ICommonSettingsBuilder AddBatterySettings(Manufacturer? manufacturer, int? batteryCount, int? maxChargeCurrent,
            int? maxDischargeCurrent, int? minSoc0to100, int? minOffgridSoc0to100)
        {
            // The manufacturer enum is stored by name. The patch below reads it back from Intent
            // so that the two always agree.
            DeviceSettings.Intent.BatteryManufacturer = manufacturer?.ToString();
            DeviceSettings.Intent.BatteryCount = batteryCount;
            DeviceSettings.Intent.BatteryMaxChargeCurrent = maxChargeCurrent;
            DeviceSettings.Intent.BatteryMaxDischargeCurrent = maxDischargeCurrent;
            DeviceSettings.Intent.BatteryMinSoc = minSoc0to100;
            DeviceSettings.Intent.BatteryMinOffgridSoc = minOffgridSoc0to100;
            DeviceSettings.Intent.BatterySettingsModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, SettingPaths.BatteryManufacturerSetting, DeviceSettings.Intent.BatteryManufacturer);
            AddValue(DesiredPatch, SettingPaths.BatteryCountSetting, batteryCount);
            AddValue(DesiredPatch, SettingPaths.BatteryMaxChargeCurrentSetting, maxChargeCurrent);
            AddValue(DesiredPatch, SettingPaths.BatteryMaxDischargeCurrentSetting, maxDischargeCurrent);
            AddValue(DesiredPatch, SettingPaths.BatteryMinSocSetting, minSoc0to100);
            AddValue(DesiredPatch, SettingPaths.BatteryMinOffgridSocSetting, minOffgridSoc0to100);
            return this;
        }

        /// <summary>
        /// This method is not supported for Ross inverters.
        /// </summary>
        /// <param name="dualPathBatterySettingsChangeRequestDto">The dual-path battery settings change request DTO.</param>
        /// <returns>This method always returns the builder without making changes.</returns>
        public override ICommonSettingsBuilder AddDualPathBatterySettings(DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto)
        {
            return this;
        }

        public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
        {
            // More than four entries are rejected before any Intent field is changed.
            if (relaySettings?.Count() > 4)
            {
                throw new ArgumentException("Relay settings exceeds the supported number of relays.");
            }

            // This flag decides whether request entry i maps to relay i or to relay i+1. For
            // example, with the flag false, two entries configure relays 2 and 3 and relay 1 is
            // left untouched.
            var firstRelayConfigurable = ProductModelDefaults.FirstRelayConfigurable;
            DeviceSettings.Intent.RelaySettings = relaySettings.ToList();
            DeviceSettings.Intent.RelaySettingsModifiedUtc = NowInUtc;
            for (int i = 1; i <= relaySettings.Count(); i++)
            {
                // Entries are taken by position from the enumerable, so the order the caller gives
                // sets which relay each entry configures.
                var relaySetting = relaySettings.Skip(i - 1).FirstOrDefault();
                if (relaySetting == null)
                {
                    break;
                }
                var index = firstRelayConfigurable ? i : i + 1;

                // Add the name of the relay device to the settings
                var nameSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayNameSettingTemplate, index);
                AddValue(DesiredPatch, nameSetting, relaySetting.Name);

                // Install the device onto the relay settings in the inverter
                var installSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayInstalledSettingTemplate, index);
                AddValue(DesiredPatch, installSetting, relaySetting.Installed);

                var activeSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayActiveSettingTemplate, index);
                // If the target is not installed it cannot be made active
                AddValue(DesiredPatch, activeSetting, relaySetting.Installed && relaySetting.Active);
            }

            return this;
        }

        public override ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings, LoadTypeDefinitionDto loadDefinition, string timeZoneId)
        {
            // The whole DTO is stored on Intent as received. The adjusted mode, delays and time
            // zone below change only the patch.
            DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
            DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = NowInUtc;

            bool installed = smartRelaySettings.Installed ?? false;
            SmartRelayMode? mode = smartRelaySettings.Mode;
            TimeSpan? onDelay = smartRelaySettings.OnDelay;
            TimeSpan? offDelay = smartRelaySettings.OffDelay;
            TimeSpan? minRunTime = smartRelaySettings.MinRunTime;
            TimeSpan? minOffTime = smartRelaySettings.MinOffTime;
            string? timeZoneAlias = smartRelaySettings.TimeZoneAlias;
            int? nominatedRelay = smartRelaySettings.NominatedRelay;
            // The flag is true only when a daily run-time target is set and non-zero. Otherwise it
            // is null rather than false.
            bool? runTimeUseExcessPower = (smartRelaySettings.DailyRunTimeTarget is not null && smartRelaySettings.DailyRunTimeTarget != TimeSpan.FromTicks(0)) ? true : null;

            // An enable request for an installed relay falls back to the caller's time zone when
            // the DTO has no alias, and provisionally takes MeterCheck mode.
            if (smartRelaySettings.Enabled == true && installed)
            {
                timeZoneAlias ??= timeZoneId;
                mode = SmartRelayMode.MeterCheck;
            }
            // Three cases force Manual: an uninstalled relay with no mode, an installed relay with
            // a mode (this includes the MeterCheck assigned just above), and a disable request
            // that arrives in Auto mode.
            if ((!installed && mode == null)  // Not installing, but also not sending a new mode
                || (installed && mode != null) // Installing, but also sending a mode to set
                || (smartRelaySettings.Enabled == false && smartRelaySettings.Mode == SmartRelayMode.Auto)) // Disabling with Auto mode
            {
                mode = SmartRelayMode.Manual;
            }

            // When a load definition is supplied, its on, off and minimum-run durations replace
            // the caller's values outright. The minimum off time is only raised, never lowered.
            // For example, a request of 2 min against a definition of 5 min gives 5 min, while 10
            // min stays 10 min.
            if (loadDefinition != null)
            {
                ReplaceWith(ref onDelay, loadDefinition.OnDelay);
                ReplaceWith(ref offDelay, loadDefinition.OffDelay);
                ReplaceWith(ref minRunTime, loadDefinition.MinRunTime);
                EnsureAtLeast(ref minOffTime, loadDefinition.MinOffTime);
            }
            else
            {
                // Without a load definition, the minimum off time is still raised to the fallback
                // constant, and a null value becomes that constant.
                EnsureAtLeast(ref minOffTime, SettingsConstants.SmartRelayFallbackMinimumMinOffTime);
            }

            AddValue(DesiredPatch, SettingPaths.SmartRelayName, smartRelaySettings.Name);
            AddValue(DesiredPatch, SettingPaths.SmartRelayInstalled, smartRelaySettings.Installed);
            // Load type and source are sent as their unsigned numeric enum values. A null enum
            // stays null.
            AddValue(DesiredPatch, SettingPaths.SmartRelayLoadType, smartRelaySettings.LoadType != null ? (ushort?)smartRelaySettings.LoadType : null);
            // The mode is sent as its description text rather than its enum name or number.
            AddValue(DesiredPatch, SettingPaths.SmartRelayControlMode, 
                mode != null
                    ? mode.Value.GetDescription() 
                    : null);
            AddValue(DesiredPatch, SettingPaths.SmartRelayEnabled, smartRelaySettings.Enabled);
            AddValue(DesiredPatch, SettingPaths.SmartRelaySource, smartRelaySettings.Source != null ? (ushort?)smartRelaySettings.Source : null);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOnTrigger, smartRelaySettings.OnTrigger);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOnDelay, onDelay);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOffTrigger, smartRelaySettings.OffTrigger);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOffDelay, offDelay);
            AddValue(DesiredPatch, SettingPaths.SmartRelayMinRunTime, minRunTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayMinOffTime, minOffTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeTarget, smartRelaySettings.DailyRunTimeTarget);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeCompletionTime, smartRelaySettings.DailyRunTimeCompletionTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeUseExcessPower, runTimeUseExcessPower);
            AddValue(DesiredPatch, SettingPaths.SmartRelayActiveHigh, smartRelaySettings.RelayActiveHigh);
            AddValue(DesiredPatch, SettingPaths.SmartRelayTimeZone, timeZoneAlias);
            AddValue(DesiredPatch, SettingPaths.SmartRelayNominatedRelay, nominatedRelay);

            var deviceSettings = this.DeviceSettings;
            var patch = new { SmartRelaySettings = smartRelaySettings };
            var builder = this;
            // The old nominated relay has its override cleared only when both the stored and the
            // requested relay numbers are present and they differ. Moving from relay 1 to relay 2,
            // for example, writes false for relay 1.
            if (deviceSettings.Desired?.SmartRelaySettings?.NominatedRelay != patch?.SmartRelaySettings?.NominatedRelay
                && deviceSettings.Desired?.SmartRelaySettings?.NominatedRelay is not null
                && patch?.SmartRelaySettings?.NominatedRelay is not null)
            {
                builder.AddOverrideRelaySettings(deviceSettings.Desired.SmartRelaySettings.NominatedRelay.Value, false);
            }
            // The newly nominated relay gets a null override in Auto mode and false in every other
            // mode. This runs even when the relay number has not changed.
            if (patch.SmartRelaySettings.NominatedRelay is not null)
            {
                builder.AddOverrideRelaySettings(patch.SmartRelaySettings.NominatedRelay.Value, mode == SmartRelayMode.Auto ? (bool?)null : false);
            }

            return this;
        }

        public override ICommonSettingsBuilder AddTimeZoneAliasSettings(
            TimeZoneAliasSettingsDto timeZoneAliasSettings)
        {
            return this;
        }

        public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
        {
            throw new NotSupportedException("Ross Inverter models do not support CtFlip settings.");
        }

        public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
        {
            throw new NotSupportedException("Ross Inverter models are not currently supported.");
        }

        public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
        {
            // Each band's update rate is set to null in the patch, and only the Intent timestamp
            // records the change.
            foreach (var band in RossSettingPaths.BandUpdateRates)
            {
                AddValue(DesiredPatch, band, null);
            }

            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc)
        {
            foreach (var band in RossSettingPaths.BandUpdateRates)
            {
                // Every band gets the same period in whole seconds, truncated. For example, 90.5 s
                // is written as 90.
                AddValue(DesiredPatch, band, (int)period.TotalSeconds);
            }

            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode)
        {
            DeviceSettings.Intent.EnableACCoupledMode = enableACCoupledMode;
            DeviceSettings.Intent.EnableACCoupledModeModifiedUtc = NowInUtc;

            AddValue(DesiredPatch, "measuringThirdPartyInverter", enableACCoupledMode);
            return this;
        }

        public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
        {
            DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
            DeviceSettings.Intent.PowerFactorModifiedUtc = NowInUtc;

            AddValue(DesiredPatch, "inverter.PowerFactor", powerFactorMinus1To1);
            return this;
        }

        public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
        {
            // Intent is set here, but on supporting devices AddGoodWeAS4777SiteExportLimit then
            // overwrites SiteExportLimitInWatts and sets EnableSiteExportLimit to null.
            DeviceSettings.Intent.EnableSiteExportLimit = limit != null;
            DeviceSettings.Intent.SiteExportLimitInWatts = limit?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            if (SupportsAS477722020SiteLimits)
            {
                // A supplied limit is sent as the apparent-power limit type. A null limit selects
                // NoLimit.
                AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limit != null ? GoodWeSiteExportLimitType.ApparentPower_VA : GoodWeSiteExportLimitType.NoLimit,
                    limit));
            }
            else
            {
                // Devices without typed limits use the plain enable/limit pair, enabled exactly
                // when a limit is given.
                AddSiteExportLimit(limit != null, limit);
            }
            return this;
        }

        /// <summary>
        /// This method is public but not an override. AddSoftAndHardSiteExportLimit calls it after
        /// clearing the soft-limit Intent fields.
        /// </summary>
        public ICommonSettingsBuilder AddHardSiteExportLimit(Watt? limit)
        {
            DeviceSettings.Intent.ExportHardLimitEnable = limit != null;
            DeviceSettings.Intent.ExportHardLimitW = (Watt?)limit?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            if (SupportsAS477722020SiteLimits)
            {
                AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limit != null ? GoodWeSiteExportLimitType.HardLimit : GoodWeSiteExportLimitType.NoLimit,
                    limit));
            }
            else
            {
                // On a device without typed limits, a null hard limit is accepted and changes only
                // Intent. A non-null limit throws.
                if (limit != null)
                {
                    throw new InvalidOperationException("The device does not support HardSiteExportLimit");
                }
            }
            return this;
        }

        public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
        {
            // The two limits are mutually exclusive. When both are null, the soft branch runs with
            // null, which clears the soft limit.
            if (soft != null && hard != null)
            {
                throw new NotSupportedException("This inverter does not support both hard and soft site export limits at the same time");
            }

            if (hard != null)
            {
                // Setting hard limit means clearing the soft limit
                DeviceSettings.Intent.EnableSiteExportLimit = false;
                DeviceSettings.Intent.SiteExportLimitInWatts = null;
                AddHardSiteExportLimit(hard);
            }
            else
            {
                // Setting the soft limit means clearing the hard limit
                DeviceSettings.Intent.ExportHardLimitEnable = false;
                DeviceSettings.Intent.ExportHardLimitW = null;
                AddSoftSiteExportLimit(soft);
            }
            return this;
        }

        public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power)
        {
            // Disabling while a power value is given is allowed, and that power is still stored
            // and sent.
            if (enabled && !power.HasValue)
            {
                throw new SettingValidationException("Site export power must be provided when enabling site export limit.");
            }

            DeviceSettings.Intent.EnableSiteExportLimit = enabled;
            DeviceSettings.Intent.SiteExportLimitInWatts = power?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            AddValue(DesiredPatch, SettingPaths.EnableSiteExportLimitSetting, DeviceSettings.Intent.EnableSiteExportLimit);
            AddValue(DesiredPatch, SettingPaths.SiteExportLimitSetting, DeviceSettings.Intent.SiteExportLimitInWatts);

            return this;
        }

        public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits) => throw new NotSupportedException("GoodWe inverters do not support generation limits");

        public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits) => throw new NotSupportedException("GoodWe inverters do not support this format of export limits");

        public override ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits) => throw new NotSupportedException("GoodWe inverters do not support this format of export limits");


        public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits)
        {

            // When no limit value is given, NoLimit stores 30000 and every other limit type stores
            // 0.
            if (limits.LimitType == GoodWeSiteExportLimitType.NoLimit)
            {
                DeviceSettings.Intent.SiteExportLimitInWatts = limits.LimitInWatts?.AsInt() ?? 30000;
            }
            else
            {
                DeviceSettings.Intent.SiteExportLimitInWatts = limits.LimitInWatts?.AsInt() ?? 0;
            }

            DeviceSettings.Intent.SiteExportLimitType = limits.LimitType;
            // Enable is nulled because the limit type carries the on/off state for these devices.
            // The null is also written to the patch below.
            DeviceSettings.Intent.EnableSiteExportLimit = null;
            UpdateIntentExportLimitTimestamps();

            AddValue(DesiredPatch, SettingPaths.SiteExportLimitSetting, DeviceSettings.Intent.SiteExportLimitInWatts);
            AddValue(DesiredPatch, SettingPaths.SiteExportLimitTypeSetting, DeviceSettings.Intent.SiteExportLimitType?.ToString());
            AddValue(DesiredPatch, SettingPaths.EnableSiteExportLimitSetting, DeviceSettings.Intent.EnableSiteExportLimit);
            return this;
        }

        public override ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest)
        {
            // The CT election is sent as the enum's integer value.
            AddValue(this.DesiredPatch, SettingPaths.ThirdPartyExportCt, (int)thirdPartyCtElectionRequest.CtAlignedWithThirdPartyExport);
            return this;
        }

        /// <summary>
        /// Enables or disables soft generation limiting by setting the generation soft limit in volt-amperes (VA).
        /// </summary>
        /// <param name="limit">Soft generation limit in volt-amperes, or null to clear the limit.</param>
        /// <returns>The builder for method chaining.</returns>
        public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? limit)
        {
            // Intent is updated before the support check, so an unsupported request that throws
            // has already recorded its values.
            DeviceSettings.Intent.GenerationSoftLimitEnable = limit != null;
            DeviceSettings.Intent.GenerationSoftLimitVA = limit;
            DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;

            if (!SupportsAS477722020SiteLimits)
            {
                // Clearing a limit on a device without typed limits is a quiet no-op beyond
                // Intent, while setting one throws.
                if (limit == null)
                    return this;

                throw new InvalidOperationException("The device does not support SoftSiteGenerationLimit");
            }

            // A cleared limit is written as 0 together with the NoLimit type, not as null.
            AddValue(DesiredPatch, SettingPaths.GenLimitControlSoftLimPath, limit?.AsInt() ?? 0);
            var group = limit == null ? GoodWeSiteGenerationLimitType.NoLimit : GoodWeSiteGenerationLimitType.SoftLimit;
            AddValue(DesiredPatch, SettingPaths.GenerationLimitTypePath, group.ToString());
            return this;
        }

        public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string? settingId)
        {
            // A null result means Desired has no managed settings at all. An empty list means some
            // exist but none are ramp-rate settings, which is caught by the flag check below.
            var desiredPowerRateSettings = DeviceSettings?.Desired?.InverterSettings?.ManagedSettings?.Where(
                x => RossSettingPaths.IsPowerRateChangeSetting(x.Value)).ToList();

            if (desiredPowerRateSettings == null)
            {
                throw new KeyNotFoundException("Unable to locate existing desired entry for ManagedSettings.");
            }

            bool settingsFound = false;
            foreach (var setting in desiredPowerRateSettings)
            {
                if (RossSettingPaths.IsPowerRateChangeSetting(setting.Value))
                {
                    // Each matching entry is rewritten in place under its existing key, keeping
                    // its execution type and source. Its value becomes the TimeSpan's default
                    // text, for example 5 minutes gives "00:05:00".
                    PatchManagedInverterSetting(
                        setting.Value.Name,
                        rampTime.ToString(),
                        setting.Key,
                        InverterSettingValueType.TimeSpan,
                        setting.Value.ExecutionType,
                        setting.Value.Source,
                        settingId);
                    settingsFound = true;
                }

            }
            if (!settingsFound)
            {
                throw new KeyNotFoundException("Unable to locate existing desired entry for PowerRateLimitGenerate.");
            }

            return this;
        }

        public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
        {
            if (scheduleId is null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }
            // Nulling the schedule's path in the patch removes that schedule. The id is not
            // checked against the current schedules.
            AddValue(DesiredPatch, $"schedules.Schedules.{scheduleId}", null);
            return this;
        }

        public override ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc)
        {
            // Schedule keys are compared by their string form, so the id must match that format
            // exactly. A miss throws before anything is written.
            var schedule = DeviceSettings?.Desired?.ScheduleSettings.Schedules.FirstOrDefault(x => x.Key.ToString() == scheduleId)
                ?? throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");

            // Only the schedule's "e" field is patched with the new end time, and the other fields
            // are left as they are.
            AddValue(DesiredPatch, $"schedules.Schedules.{scheduleId}.e", endTimeUtc);

            return this;
        }

        public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
        {
            // The id must parse as a GUID. The patch key below uses the parsed value's standard
            // lowercase hyphenated form, so "{ABC…}" and "abc…" address the same entry.
            if (!Guid.TryParse(s.Id, out Guid id))
            {
                throw new Exception($"Ross v2 based systems accept only schedules with guid ids. Rejecting schedule with id: {s.Id}");
            }
            // Pruning runs before the new entry is added. A negative age skips pruning.
            RemoveSchedulesOlderThen(removeOlderThan);

            // The end time is start plus duration. The mode is mapped to its schedule text, which
            // throws for unsupported modes.
            var scheduleInfo = new ScheduleInfoDto(
                3,
                s.StartTimeUtc,
                s.StartTimeUtc + s.Duration,
                null,
                null,
                null,
                MapInverterToSchedule(s.Mode.Mode),
                s.Mode.PowerW
            );

            var patchRequest = JToken.FromObject(scheduleInfo, JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings));

            AddValue(DesiredPatch, $"schedules.Schedules.{id}", patchRequest);
            return this;
        }

        public override (int, int) GetSchedulePriority() => (2, 3);

        public override ICommonSettingsBuilder AddMeterCheckModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration, Watt maxTestPower)
        {
            // The id is validated, but no schedule entry is written here. The call only prunes
            // schedules that have already ended.
            if (!Guid.TryParse(id, out Guid scheduleId))
            {
                throw new Exception($"Ross v2 based systems accept only schedules with guid ids. Rejecting schedule with id: {id}");
            }

            // Avoid the sum of schedules getting to big on the device with limited memory
            RemoveSchedulesOlderThen(0);

            return this;
        }

        public override ICommonSettingsBuilder DisableAgeingMode()
        {
            //NOT SUPPORTED ON ROSS INVERTER
            return this;
        }

        /// <summary>
        /// Any mode not listed, including values added to the enum later, throws ArgumentException,
        /// so the caller's patch is never given an unmapped mode.
        /// </summary>
        public static string MapInverterToSchedule(InverterModeValue val)
            => val switch
            {
                InverterModeValue.ChargeBattery => "ChargeB",
                InverterModeValue.DischargeBattery => "DischargeB",
                InverterModeValue.Auto => "Auto",
                InverterModeValue.ImportPower => "Import",
                InverterModeValue.ExportPower => "Export",
                InverterModeValue.Conserve => "Conserve",
                InverterModeValue.Offgrid => "Offgrid",
                InverterModeValue.Hibernate => "Hibernate",
                InverterModeValue.BuyPower => "BuyPower",
                InverterModeValue.SellPower => "SellPower",
                InverterModeValue.ForceChargeBattery => "ForceChargeBattery",
                InverterModeValue.ForceDischargeBattery => "ForceDischargeBattery",
                _ => throw new ArgumentException("Invalid powermode for schedules. Supported modes: " +
                    " Auto, BuyPower, ChargeBattery, Conserve, DischargeBattery, ExportPower," +
                    " ForceChargeBattery, ForceDischargeBattery, Hibernate, ImportPower, Offgrid, SellPower.")
            };

        public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object?> patch)
        {
            // Get device specific reference
            (List<RelayDto> relays, SmartRelayDto? smartRelay, List<string> unusedIntentions) = RelaySettingsHelper.GetSplitModel(DeviceSettings, NowInUtc.ToDateTimeUtc());
            List<UnifiedRelayDto> unifiedRelays = RelaySettingsHelper.GetRelays(DeviceSettings, NowInUtc.ToDateTimeUtc()).Item1;

            // The split model numbers relays from 0 and the unified model from 1. This is why one
            // comparison adds 1 and the other does not.
            var relay = relays.FirstOrDefault(x => x.RelayNumber0Based + 1 == relayNumber1Based);
            var unifiedRelay = unifiedRelays.FirstOrDefault(x => x.RelayNumber1Based == relayNumber1Based);

            if (relay is null || unifiedRelay is null)
            {
                throw new Exception("Unknown relay");
            }

            ScheduleBuilderHelper.SetRelayMode_ROSS(relay, unifiedRelay.IsSmartEnabled, relayNumber1Based, setMode, patch);
        }

        public override void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object?> patch)
        {
            ScheduleBuilderHelper.DeleteRelaySchedule_ROSS(relayNumber1Based, id, patch);
        }

        public override void AddRelaySchedule(int relayNumber1Based, Quanotia.Public.Api.Relays.SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object?> patch, Duration schedulesRemoveOlderThan)
        {
            // The age is truncated to whole hours, so 36.5 h becomes 36. The ids are only
            // collected here, and the helper decides how to remove them within the caller's patch.
            var toRemove = GetOlderThan((int)schedulesRemoveOlderThan.TotalHours);

            ScheduleBuilderHelper.AddRelaySchedule_ROSS(relayNumber1Based, schedule, iANATimeZone, patch, toRemove);
        }

        private void RemoveSchedulesOlderThen(int hoursOld)
        {
            // Negative ages skip pruning. An age of 0 removes every schedule that ended before
            // now.
            if (hoursOld >= 0)
            {
                // Each removal is a separate null write into DesiredPatch, and ids come from
                // Desired, not from the live device state.
                var uuids = GetOlderThan(hoursOld);

                foreach (var uuid in uuids)
                {
                    RemoveSchedule(uuid);
                }
            }
        }

        /// <summary>
        /// Returns the id of schedules in the inverter that ended more than the given number of hours ago.
        /// </summary>
        /// <param name="hoursOld"></param>
        /// <returns></returns>
        private List<string> GetOlderThan(int hoursOld)
        {
            var uuidsOldThan24Hours = new List<string>();
            var schedules = DeviceSettings?.Desired?.ScheduleSettings?.Schedules;

            if (schedules != null && schedules.Any())
            {
                foreach (var schedule in schedules)
                {
                    var scheduleInformation = schedule.Value;

                    // The comparison is strict. With now at 12:00 and 24 hours, a schedule ending
                    // at 11:59 the day before is collected, while one ending exactly at 12:00 is
                    // kept. Any hoursOld value is honoured, not just 24.
                    if (scheduleInformation.EndAtUtc < NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld))
                    {
                        uuidsOldThan24Hours.Add(schedule.Key.ToString());
                    }
                }
            }
            return uuidsOldThan24Hours;
        }


        private ICommonSettingsBuilder AddOverrideRelaySettings(int relayNumber, bool? overrideVal)
        {
            // The relay number is inserted into the template as given, so callers pass the
            // nominated-relay value directly.
            string overridePath =
                string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayOverrideSettingTemplate, relayNumber);

            AddValue(DesiredPatch, overridePath, overrideVal);
            return this;
        }

        /// <summary>
        /// Power-mode requests are accepted and ignored.
        /// </summary>
        public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
        {
            return this;
        }

        /// <summary>
        /// Updates the settings JSON with the meter test settings.
        /// </summary>
        /// <param name="meterConnectCheckFlag">Optional input value for the meter connect check flag. Null means the user switched off this feature.</param>
        /// <returns>The settings builder with updated settings.</returns>
        public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
        {
            // Only Intent is updated. No patch value is written for the meter check flag.
            DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
            DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = NowInUtc;

            return this;
        }

        private static void EnsureAtLeast(ref TimeSpan? value, TimeSpan minimum)
        {
            // A null value is treated as below the minimum and so becomes the minimum.
            if (value == null || value < minimum)
            {
                value = minimum;
            }
        }

        private static void ReplaceWith(ref TimeSpan? value, TimeSpan replacement)
        {
            // The replacement always wins, even over a caller value that is non-null and larger.
            value = replacement;
        }
    }
}
