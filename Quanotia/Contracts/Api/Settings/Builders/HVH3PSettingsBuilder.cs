/*
 * Turns requested device changes into a desired-state JSON patch for HVH3P inverters, and records
 * each request on DeviceSettings.Intent with the builder's NowInUtc timestamp. Most Add methods
 * work the same way: they write the request onto the Intent, then call the inherited AddValue to
 * place device values at v2 paths in DesiredPatch, and return the builder so calls can be chained.
 * Current state is read through the HVH3PSettingsReader passed to the base, mostly from the
 * desired side. Decisions such as filling defaults or skipping a write therefore depend on what
 * the device was last told, not on what this patch already holds. Export limits, battery defaults
 * and v2.schedules entries each go through shared helpers further down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using NodaTime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quanotia.Contracts.Api.Settings.ChangeRequests;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.Api.Settings.Paths;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Contracts.ViewModels;
using Quanotia.HardwareConfigurations;
using Quanotia.Units;
using Quanotia.Utils;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.Public.Api.Relays;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    public class HVH3PSettingsBuilder : SettingsBuilder<HVH3PSettingsReader, HVH3PSettingPaths>
    {
        /// <summary>
        /// Value written to the shadow scan path when scanning is requested on; the two constants
        /// differ only in the 0x1000 bit.
        /// </summary>
        public const int TurnShadowScanON = 0x1001;
        public const int TurnShadowScanOFF = 0x0001;
        /// <summary>
        /// Section prefixes for the two battery managers used by AddDualPathBatterySettings; the
        /// trailing dot lets a key be appended directly, e.g. "v2.battery1Manager." + "MinSOC".
        /// </summary>
        public const string DualPathBattery1ManagerSection = "v2.battery1Manager.";
        public const string DualPathBattery2ManagerSection = "v2.battery2Manager.";

        /// <summary>
        /// Builds the reader over the same deviceSettings instance and a fresh path set, and hands
        /// both to the base, so reads and writes target the same device document.
        /// </summary>
        public HVH3PSettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc)
            : base(deviceSettings, nowInUtc, new HVH3PSettingsReader(deviceSettings), new HVH3PSettingPaths())
        {
        }

        public override ICommonSettingsBuilder PatchManagedInverterSetting(string settingName, JToken value, string settingIndex = null, InverterSettingValueType settingType = InverterSettingValueType.Numeric, InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised, InverterSettingSource source = InverterSettingSource.CustomSetting, string uniqueId = null)
        {
            // Writes the value under the Inverter section of DesiredPatch using only the setting
            // name; none of the index, type, execution, source or id arguments affect the patch
            // here.
            AddValue(DesiredPatch, V2Section.Inverter, settingName, value);
            return this;
        }

        public override ICommonSettingsBuilder BuildInverterPatch(RossDesiredSettings desired, IEnumerable<ManagedInverterSettingDesired> expectedSettings, Dictionary<string, dynamic> toPatch)
        {
            // EnsureSubtree creates the "v2" and "inverter" levels on demand, so this writes into
            // the caller's toPatch dictionary rather than into DesiredPatch.
            var inverter = toPatch.EnsureSubtree("v2").EnsureSubtree("inverter");
            foreach (var newSetting in expectedSettings)
            {
                dynamic newValue;
                switch (newSetting.ValueType)
                {
                    case InverterSettingValueType.RawString:
                        newValue = newSetting.Value;
                        break;
                    case InverterSettingValueType.TimeSpan:
                        // Durations are sent as fractional seconds: "00:01:30" parses to
                        // 900,000,000 ticks, and dividing by 10,000,000 ticks per second gives
                        // 90.0.
                        newValue = TimeSpan.Parse(newSetting.Value, CultureInfo.InvariantCulture).Ticks / 10000000.0;
                        break;
                    case InverterSettingValueType.Boolean:
                        newValue = newSetting.Value.AsBool();
                        break;
                    case InverterSettingValueType.Enum:
                        newValue = newSetting.Value;
                        break;
                    case InverterSettingValueType.Numeric:
                        // Numeric strings become long when integral and double otherwise, so "42"
                        // is sent as 42 and "1.5" as 1.5; see ToLongOrDouble for the fallback.
                        newValue = ToLongOrDouble(newSetting.Value);
                        break;
                    default:
                        newValue = newSetting.Value;
                        break;
                }

                // A later setting with the same Name overwrites an earlier one, so the last entry
                // in expectedSettings wins.
                inverter[newSetting.Name] = newValue;
            }

            return this;
        }

        public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
        {
            DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
            DeviceSettings.Intent.EnableShadowScanModifiedUtc = NowInUtc;
            // The device receives one of the two class constants, not a boolean.
            int shadowScanValue = enableShadowScan ? TurnShadowScanON : TurnShadowScanOFF;
            AddValue(DesiredPatch, HVH3PSettingPaths.ShadowScan, shadowScanValue);
            return this;
        }

        public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
        {
            DeviceSettings.Intent.DredSubscribed = dredSubscribed;
            DeviceSettings.Intent.DredSubscribedModifiedUtc = NowInUtc;
            // A tri-state request maps to a device flag: true becomes 1, false becomes 2, and null
            // stays null so the path is cleared in the patch.
            int? flagValue = null;
            if (dredSubscribed.HasValue)
                flagValue = dredSubscribed.Value ? 1 : 2;
            AddValue(DesiredPatch, HVH3PSettingPaths.DredSubscribed, flagValue);

            return this;
        }

        public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupledMode)
        {
            DeviceSettings.Intent.EnableACCoupledMode = enableACCoupledMode;
            DeviceSettings.Intent.EnableACCoupledModeModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, HVH3PSettingPaths.ACCoupledOnOff, enableACCoupledMode);

            // Only enabling AC coupling selects a CT. Disabling leaves any stored CT number
            // untouched.
            if (enableACCoupledMode)
                if (!Readers.SettingsReader.ReadInt(DeviceSettings, isDesired: true, HVH3PSettingPaths.ACCoupledCtNumber)
                        .HasValue)
                {
                    ThirdPartyCtElectionRequestDto ctElectionRequest = new ThirdPartyCtElectionRequestDto
                    {
                        CtAlignedWithThirdPartyExport = ThirdPartyExportCt.Ct1
                    };
                    Add(ctElectionRequest);
                }


            return this;
        }

        public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
        {
            DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
            DeviceSettings.Intent.PowerFactorModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, HVH3PSettingPaths.PowerFactorMinus1To1, powerFactorMinus1To1);
            return this;
        }

        public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
        {
            // A null limit means "no soft limit": the enable flag becomes false and the stored
            // watts become null.
            DeviceSettings.Intent.EnableSiteExportLimit = limit.HasValue;
            DeviceSettings.Intent.SiteExportLimitInWatts = limit?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            //we really should be able to set the limit in one settings change, but because the GEN3 setting for
            // properly enabling a soft limit is ambiguous, we must use the same settings path to set a harlim as a softlim to be extra sure we're actually togglign the limit type
            AddGoodWeAS4777SiteExportLimit(
                new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                    limit.HasValue ? GoodWeSiteExportLimitType.SoftLimit : GoodWeSiteExportLimitType.NoLimit, limit));

            return this;
        }

        public ICommonSettingsBuilder AddHardSiteExportLimit(Watt? limit)
        {
            DeviceSettings.Intent.ExportHardLimitEnable = limit.HasValue;
            // The cast to Watt? is needed so both branches of the conditional share a nullable
            // type; a null limit stores null.
            DeviceSettings.Intent.ExportHardLimitW = limit.HasValue ? (Watt?)limit.Value.AsInt(Watt.Unit) : null;
            UpdateIntentExportLimitTimestamps();

            //we really should be able to set the limit in one settings change, but because the GEN3 setting for
            // properly enabling a soft limit is ambiguous, we must use the same settings path to set a harlim as a softlim to be extra sure we're actually togglign the limit type
            AddGoodWeAS4777SiteExportLimit(new SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(
                limit.HasValue ? GoodWeSiteExportLimitType.HardLimit : GoodWeSiteExportLimitType.NoLimit, limit));

            return this;
        }

        public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
        {
            // Two simultaneous limits are rejected before any Intent field changes, so a failed
            // call leaves the Intent as it was.
            if (soft != null && hard != null)
            {
                throw new NotSupportedException("This inverter does not support both hard and soft site export limits at the same time");
            }

            // When a hard limit is requested, the soft intent fields are cleared first so the
            // Intent never shows both limit kinds as active.
            if (hard.HasValue)
            {
                DeviceSettings.Intent.EnableSiteExportLimit = false;
                DeviceSettings.Intent.SiteExportLimitInWatts = null;
                AddHardSiteExportLimit(hard);
            }
            else
            {
                // Reached for a soft value and also when both are null; in the second case
                // AddSoftSiteExportLimit(null) writes "Off", which clears the export limit.
                DeviceSettings.Intent.ExportHardLimitEnable = false;
                DeviceSettings.Intent.ExportHardLimitW = null;
                AddSoftSiteExportLimit(soft);
            }

            return this;
        }

        /// <summary>
        /// These three overloads and the generation-and-export overload always throw for this
        /// builder, so callers must use the soft, hard or GoodWe limit methods instead.
        /// </summary>
        public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power)
            => throw new NotSupportedException("GEN3 inverters do not support export limit in this format");

        public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits)
            => throw new NotSupportedException("GEN3 inverters do not support generation limits");

        public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits)
            => throw new NotSupportedException("GEN3 inverters do not support this format of export limits");

        public override ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits)
            => throw new NotSupportedException("GEN3 inverters do not support this format of export limits");

        public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits)
        {
            // A missing LimitType is treated as NoLimit when the device type is chosen below.
            var currentLimitType = limits.LimitType ?? GoodWeSiteExportLimitType.NoLimit;

            if (limits.LimitType == GoodWeSiteExportLimitType.NoLimit)
            {
                DeviceSettings.Intent.SiteExportLimitInWatts = null;
            }
            else
            {
                // A limit type without a wattage is stored as 0 W.
                DeviceSettings.Intent.SiteExportLimitInWatts = limits.LimitInWatts?.AsInt() ?? 0;
            }

            UpdateIntentExportLimitTimestamps();

            // The watts just written to the Intent are passed on, with 0 replacing null, so the
            // device always receives an integer soft maximum.
            return AddGoodWeAS4777SiteExportLimit(currentLimitType, DeviceSettings.Intent.SiteExportLimitInWatts ?? 0);
        }

        /// <summary>
        /// GEN3+ devices don't support the control modes of the GEN2 device, we need to infer a sensible export limit
        /// </summary>
        public ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(GoodWeSiteExportLimitType limitType, int limitValue)
        {
            // Maps the limit type onto the device's two-field model: a textual ExportLimitType
            // plus a numeric ExportLimitSoftMax.
            switch (limitType)
            {
                case GoodWeSiteExportLimitType.NoLimit:
                    {
                        AddValue(DesiredPatch, HVH3PSettingPaths.ExportLimitType, "Off");
                        // ExportLimitSoftMax is written even when the type is "Off", so the patch
                        // always carries both fields together.
                        AddValue(DesiredPatch, HVH3PSettingPaths.ExportLimitSoftMax, limitValue);

                        break;
                    }
                case GoodWeSiteExportLimitType.SoftLimit:
                // FlexibleSoftLimit has no separate device form and is sent exactly like
                // SoftLimit.
                case GoodWeSiteExportLimitType.FlexibleSoftLimit:
                    {
                        AddValue(DesiredPatch, HVH3PSettingPaths.ExportLimitType, "SoftLimit");
                        AddValue(DesiredPatch, HVH3PSettingPaths.ExportLimitSoftMax, limitValue);

                        break;
                    }
                // HardLimit and GoodWeSpecial throw before anything is written for them, so this
                // overload can only produce "Off" or "SoftLimit".
                case GoodWeSiteExportLimitType.HardLimit:
                    throw new NotImplementedException("Hard export limits are not supported for GEN3");
                case GoodWeSiteExportLimitType.GoodWeSpecial:
                    throw new NotImplementedException("Hard export limits are not supported for GEN3");
            }

            return this;
        }

        public override ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest)
        {
            // Sends the enum's numeric value as the CT number.
            AddValue(DesiredPatch, HVH3PSettingPaths.ACCoupledCtNumber, (int)thirdPartyCtElectionRequest.CtAlignedWithThirdPartyExport);
            return this;
        }

        public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? limit)
        {
            // These Intent fields are assigned before the throw below, so they stay changed on the
            // DeviceSettings instance even though the call fails.
            DeviceSettings.Intent.GenerationSoftLimitEnable = limit.HasValue;
            DeviceSettings.Intent.GenerationSoftLimitVA = limit;
            DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;

            //this is not supported on GEN3, and might break something if allowed through
            throw new Exception("Setting generation limits for GEN3 inverters is not supported yet");
        }

        public override ICommonSettingsBuilder AddBatterySettings(Manufacturer? manufacturer, int? batteryCount,
            int? maxChargeCurrent, int? maxDischargeCurrent, int? minSoc0to100, int? minOffgridSoc0to100)
        {
            // A null manufacturer stores null rather than a string.
            DeviceSettings.Intent.BatteryManufacturer = manufacturer?.ToString();
            DeviceSettings.Intent.BatteryCount = batteryCount;
            DeviceSettings.Intent.BatteryMaxChargeCurrent = maxChargeCurrent;
            DeviceSettings.Intent.BatteryMaxDischargeCurrent = maxDischargeCurrent;
            DeviceSettings.Intent.BatteryMinSoc = minSoc0to100;
            DeviceSettings.Intent.BatteryMinOffgridSoc = minOffgridSoc0to100;
            DeviceSettings.Intent.BatterySettingsModifiedUtc = NowInUtc;

            // FromManufacturer turns the manufacturer into the protocol and architecture pair the
            // device expects, and both values are written to the patch below.
            var (batteryProtocol, batteryArchitecture) = HVH3PSettingsReader.FromManufacturer(manufacturer);

            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryProtocol, batteryProtocol);
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryArchitecture, batteryArchitecture);
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryCount, batteryCount); // a little bit awkward, potentially our device feature code needs some more structure
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryMaxChargeCurrent, maxChargeCurrent);
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryMaxDischargeCurrent, maxDischargeCurrent);
            // Device state-of-charge values run from 0 to 1, so 20 becomes 0.20; a null request
            // stays null because the division is lifted over int?.
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryMinSoc0to1, minSoc0to100 / 100m);
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryMinOffgridSoc0to1, minOffgridSoc0to100 / 100m);

            // Add Required Settings
            AddAdditionalRequiredGen3BatterySettings();

            return this;
        }

        public override ICommonSettingsBuilder AddDualPathBatterySettings(
            DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto)
        {
            var dualPathBatterySettings = dualPathBatterySettingsChangeRequestDto.DualPathBatterySettings;

            var newSettings = new List<DualPathBatterySettings>();

            // BatteryChannel must equal the number of battery entries supplied; for example, 2
            // channels with 1 entry throws before any Intent or patch change.
            if (dualPathBatterySettingsChangeRequestDto.BatteryChannel
                != dualPathBatterySettings.Count)
            {
                throw new Exception("The number of battery channels does not match the actual configuration.");
            }

            // The hardware model comes from ProductModelDefaults, not from this device's settings;
            // any model other than RED_H3_T30HV is limited to a single battery entry.
            var hardwareModel = ProductModelDefaults.HardwareModel;
            if (hardwareModel != HardwareModel.RED_H3_T30HV && dualPathBatterySettings.Count > 1)
            {
                throw new Exception("The number of battery channels does not match the actual configuration.");
            }

            for (var i = 0; i < dualPathBatterySettings.Count; i++)
            {
                // Entry 0 goes to battery1Manager and every later entry goes to battery2Manager.
                var manager = i == 0 ? DualPathBattery1ManagerSection : DualPathBattery2ManagerSection;
                var batterySetting = dualPathBatterySettings[i];
                DualPathBatterySettings newSetting = new()
                {
                    BatteryManufacturer = batterySetting.Manufacturer.ToString(),
                    BatteryCount = batterySetting.BatteryCount,
                    BatteryMaxChargeCurrent = batterySetting.MaxChargeCurrent,
                    BatteryMaxDischargeCurrent = batterySetting.MaxDischargeCurrent,
                    BatteryMinSoc = batterySetting.MinSoc,
                    BatteryMinOffgridSoc = batterySetting.MinOffgridSoc,
                    BatterySettingsModifiedUtc = NowInUtc
                };

                newSettings.Add(newSetting);

                var (batteryProtocol, batteryArchitecture) =
                    HVH3PSettingsReader.FromManufacturer(batterySetting.Manufacturer);

                // Keys are appended to the manager prefix, giving paths such as
                // "v2.battery1Manager.Protocol".
                AddValue(DesiredPatch, manager + "Protocol", batteryProtocol);
                AddValue(DesiredPatch, manager + "BatteryArchitecture", batteryArchitecture);
                AddValue(DesiredPatch, manager + "BatteryCount", batterySetting.BatteryCount);
                AddValue(DesiredPatch, manager + "MaxChargeCurrentLimitOverride", batterySetting.MaxChargeCurrent);
                AddValue(DesiredPatch, manager + "MaxDischargeCurrentLimitOverride",
                    batterySetting.MaxDischargeCurrent);
                // Converted from 0–100 to 0–1 in the same way as in AddBatterySettings, e.g. 15
                // becomes 0.15.
                AddValue(DesiredPatch, manager + "MinSOC",
                    batterySetting.MinSoc / 100m);
                AddValue(DesiredPatch, manager + "MinSOCOffgrid",
                    batterySetting.MinOffgridSoc / 100m);

                // Add Required Settings
                AddAdditionalRequiredGen3DualPathBatterySettings(manager);

                // Kept for backward compatibility reasons.
                if (i == 0)
                {
                    // The first battery's protocol and architecture are also written to the
                    // single-battery paths read by AddBatterySettings-style consumers.
                    AddValue(DesiredPatch, HVH3PSettingPaths.BatteryProtocol, batteryProtocol);
                    AddValue(DesiredPatch, HVH3PSettingPaths.BatteryArchitecture, batteryArchitecture);
                }
            }

            // Manager sections with no entry are removed by writing null: no entries clears both,
            // one entry clears battery2Manager.
            if (dualPathBatterySettings.Count == 0)
            {
                AddValue(DesiredPatch, "v2.battery1Manager", null);
                AddValue(DesiredPatch, "v2.battery2Manager", null);
            }
            else if (dualPathBatterySettings.Count == 1)
            {
                AddValue(DesiredPatch, "v2.battery2Manager", null);
            }

            // The Intent is updated only after all entries have passed validation and been
            // written, and it is replaced with the new list rather than merged.
            DeviceSettings.Intent.BatteryChannel = dualPathBatterySettingsChangeRequestDto.BatteryChannel;
            DeviceSettings.Intent.DualPathBatterySettings = newSettings;
            DeviceSettings.Intent.BatterySettingsModifiedUtc = NowInUtc;
            AddValue(DesiredPatch, HVH3PSettingPaths.BatteryChannel,
                dualPathBatterySettingsChangeRequestDto.BatteryChannel);

            return this;
        }

        public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
        {
            // More than one relay is rejected; null passes this check because the null-conditional
            // comparison yields false.
            if (relaySettings?.Count() > 1)
            {
                throw new ArgumentException(
                    $"Relay settings exceeds the supported number of relays.");
            }
            
            // The Intent keeps its own copy of the sequence as a list.
            DeviceSettings.Intent.RelaySettings = relaySettings.ToList();
            DeviceSettings.Intent.RelaySettingsModifiedUtc = NowInUtc;

            // Relay numbers on the device are 1-based, so the first setting fills the templates
            // with 1.
            for (int i = 1; i <= relaySettings.Count(); i++)
            {
                // Skip(i - 1) walks to the i-th element; a null element stops the loop so later
                // relays are not written.
                var setting = relaySettings.Skip(i - 1).FirstOrDefault();
                if (setting == null)
                {
                    break;
                }

                var relayNameSetting = string.Format(CultureInfo.InvariantCulture, SettingPaths.RelayNameSettingTemplate, i);
                AddValue(DesiredPatch, relayNameSetting, setting.Name);

                var relayInstalledSetting = string.Format(CultureInfo.InvariantCulture,
                    SettingPaths.RelayInstalledSettingTemplate, i);
                AddValue(DesiredPatch, relayInstalledSetting, setting.Installed);

                var relayActiveSetting = string.Format(CultureInfo.InvariantCulture,
                    SettingPaths.RelayActiveSettingTemplate, i);
                // A relay reported as active but not installed is still sent as "0"; only
                // installed and active gives "1".
                AddValue(DesiredPatch, relayActiveSetting, setting.Installed && setting.Active ? "1" : "0");
            }

            return this;
        }

        public override ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings,
            LoadTypeDefinitionDto loadDefinition, string timeZoneId)
        {
            // With no settings, nothing is changed and null is returned instead of the builder, so
            // a caller chaining from this result gets null.
            if (smartRelaySettings == null)
            {
                return null;
            }

            DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
            DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = NowInUtc;

            // A missing Installed value counts as not installed for the mode rules below, but the
            // original nullable value is what gets written to SmartRelayInstalled.
            bool installed = smartRelaySettings.Installed ?? false;
            var modeV2 = smartRelaySettings.Mode;

            var onDelay = smartRelaySettings.OnDelay;
            var offDelay = smartRelaySettings.OffDelay;
            var minRunTime = smartRelaySettings.MinRunTime;
            var minOffTime = smartRelaySettings.MinOffTime;
            var timeZoneAlias = smartRelaySettings.TimeZoneAlias;

            // An enabled, installed relay is always switched to Auto, and falls back to the
            // caller's timeZoneId when it has no alias of its own.
            if (smartRelaySettings.Enabled == true && installed == true)
            {
                timeZoneAlias = timeZoneAlias ?? timeZoneId;
                modeV2 = SmartRelayMode.Auto;
            }

            // Forces Disabled in three cases: a mode given for an uninstalled relay; an installed
            // relay with no mode; or an installed relay explicitly disabled whose requested Mode
            // was Auto. The third case checks the requested Mode, not modeV2, which may already
            // have been set to Auto above.
            if (installed == false && modeV2 != null ||
                installed == true && modeV2 == null ||
                installed == true && smartRelaySettings.Enabled == false && smartRelaySettings.Mode == SmartRelayMode.Auto)
            {
                modeV2 = SmartRelayMode.Disabled;
            }

            // With a load definition, the on delay, off delay and minimum run time are replaced by
            // the definition's values, and the minimum off time is raised to at least the
            // definition's value.
            if (loadDefinition != null)
            {
                AddMaxTimeSpan(ref onDelay, loadDefinition.OnDelay);
                AddMaxTimeSpan(ref offDelay, loadDefinition.OffDelay);
                AddMaxTimeSpan(ref minRunTime, loadDefinition.MinRunTime);
                AddMinTimeSpan(ref minOffTime, loadDefinition.MinOffTime);
            }
            else
            {
                // Without a load definition, only the minimum off time is constrained: a null or
                // shorter value is raised to the fallback constant.
                AddMinTimeSpan(ref minOffTime, SettingsConstants.SmartRelayFallbackMinimumMinOffTime);
            }

            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayName, smartRelaySettings.Name);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayInstalled, smartRelaySettings.Installed);
            // Enum values are cast to ushort? so the device gets a number, and a null enum stays
            // null.
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayLoadType, (ushort?)smartRelaySettings.LoadType);
            // The mode is sent as its enum description text rather than its number.
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayControlMode, modeV2.HasValue ? EnumUtilities.GetDescription(modeV2.Value) : null);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayEnabled, smartRelaySettings.Enabled);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelaySource, (ushort?)smartRelaySettings.Source);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayOnTrigger, smartRelaySettings.OnTrigger);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayOnDelay, onDelay);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayOffTrigger, smartRelaySettings.OffTrigger);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayOffDelay, offDelay);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayMinRunTime, minRunTime);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayMinOffTime, minOffTime);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayRunTimeTarget, smartRelaySettings.DailyRunTimeTarget);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayRunTimeCompletionTime, smartRelaySettings.DailyRunTimeCompletionTime);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayRunTimeUseExcessPower, smartRelaySettings.DailyRunTimeUseExcessPower);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayActiveHigh, smartRelaySettings.RelayActiveHigh);
            AddValue(DesiredPatch, HVH3PSettingPaths.SmartRelayTimeZone, timeZoneAlias);

            return this;

            // Raises x to xMin when x is null or shorter; e.g. 2 minutes against a 5-minute
            // minimum becomes 5 minutes, and 10 minutes stays 10.
            static void AddMinTimeSpan(ref TimeSpan? x, TimeSpan xMin)
            {
                if (!x.HasValue || x < xMin)
                {
                    x = xMin;
                }
            }

            // Assigns the supplied value unconditionally, whatever x held before.
            static void AddMaxTimeSpan(ref TimeSpan? x, TimeSpan xMin)
            {
                x = xMin;
            }
        }

        public override ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings)
        {
            // An empty alias map is treated like null: nothing is changed and null is returned in
            // place of the builder.
            if (timeZoneAliasSettings == null || timeZoneAliasSettings.AliasMappings.Any() == false)
            {
                return null;
            }
            DeviceSettings.Intent.TimeZoneAliasSettings = timeZoneAliasSettings;
            DeviceSettings.Intent.TimeZoneAliasSettingsModifiedUtc = NowInUtc;
            foreach ((string alias, string tz) in timeZoneAliasSettings.AliasMappings.Select(kvp => (kvp.Key, kvp.Value)))
            {
                // Each alias becomes its own key under the TimeZoneAlias path, so aliases not in
                // this map are left as they are on the device.
                AddValue(DesiredPatch, $"{HVH3PSettingPaths.TimeZoneAlias}.{alias}", tz);
            }
            return this;
        }

        public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
        {
            // Get the current device value for CT flip statuses
            int? ctFlipSetting = 
                Readers.SettingsReader.ReadIntByPath(DeviceSettings, isDesired: true, HVH3PSettingPaths.CtFlipSettingPath)
                ?? Readers.SettingsReader.ReadIntByPath(DeviceSettings, isDesired: false, HVH3PSettingPaths.CtFlipSettingPath);

            // Encode the device values for the nominated CT flips and original CT2 follow
            var ctNeutralSettings = 
                new CtFlipStatusEncoder.
                    CtFlipThreeCtNeutralDecoded(isNeutralFlipped: null, isCt1Flipped: flipCt1, isCt2Flipped: flipCt2, isCt3Flipped: null);

            // Encode the updated CT flip bitmap back
            var encodedCtFlipSettings =
                CtFlipStatusEncoder.EncodeThreeCtNeutral(
                    ctFlipSetting ?? 0x00, // Pass a default in the event no CT flip settings were discovered at all
                    ctNeutralSettings);

            // Check the device values to see if they are identical, and if they're not then send patch.  
            // It's still acceptable to send the same decoded flip values but in a new encoded flip bitmap.
            // This allows flips to be maintained where for example the device has been inadvertently flipped.
            if (encodedCtFlipSettings != ctFlipSetting)
            {
                AddValue(
                    DesiredPatch, 
                    HVH3PSettingPaths.CtFlipSettingPath, 
                    encodedCtFlipSettings);
            }
                
            // Decode the updated bitmap to set it in the intent settings 
            // Note, we decode the bitmap rather than set intents from flipCt1 and flipCt2 so that if flipping one CT resetted another that we're not currently touching, the flipped status of that untouched CT will not be lost
            
            // Note: Follow shouldn't be included as a variable here as it's part of a V1 encoded flip status and no longer relevant as of V2 CTs
            var postSetCtFlipSettings =
                CtFlipStatusEncoder.DecodeThreeCtNeutral(encodedCtFlipSettings);
            
            // Read back from the bitmap, so the Intent matches what was actually encoded,
            // including effects on CTs the caller left as null.
            DeviceSettings.Intent.IsCt1Flipped = postSetCtFlipSettings.IsCt1Flipped;
            DeviceSettings.Intent.IsCt2Flipped = postSetCtFlipSettings.IsCt2Flipped;
            
            // Set Time intents
            DeviceSettings.Intent.CtFlippedModifiedUtc = NowInUtc;
            
            return this;
        }

        public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
        {
            // Both the version and the binary path are required; if either is missing, nothing is
            // written and the builder is returned unchanged.
            if (newVersions.OsVersion != null && newVersions.OsVersionBinPath != null)
            {
                AddValue(this.DesiredPatch, "v2.emsFirmware.version", newVersions.OsVersion.RossVersionNumber.ToString());
                AddValue(this.DesiredPatch, "v2.emsFirmware.url", newVersions.OsVersionBinPath);
                // The retry count and interval are fixed values, written together with every
                // firmware update request.
                AddValue(this.DesiredPatch, "v2.emsFirmware.maxAttempts", 4);
                AddValue(this.DesiredPatch, "v2.emsFirmware.attemptInterval", 15);
            }

            return this;
        }

        public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
        {
            // Writing null to every band rate path removes the override, so each band goes back to
            // the device's own rate.
            foreach (var v in HVH3PSettingPaths.BandUpdateRates)
            {
                AddValue(DesiredPatch, v, null);
            }

            // Also clears the end time so no expiry is left behind for a period that no longer
            // exists.
            AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", null);
            
            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;
            
            return this;
        }

        public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc)
        {
            foreach (var v in HVH3PSettingPaths.BandUpdateRates)
            {
                // Every band gets the same rate in whole seconds; a 5-minute period gives 300 on
                // each band path, and fractions of a second are truncated by the cast.
                AddValue(DesiredPatch, v, (int)period.TotalSeconds);
            }

            // A null end date writes null, leaving the period without an expiry.
            AddValue(DesiredPatch, "v2.ems.TelemetryPeriodEndEpochS", endDateUtc?.ToUnixTimeSeconds());
            
            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId)
        {
            var inverterSettings = DeviceSettings?.Desired?.SettingsV2?.InverterSettings;

            // Fails when the desired document has no InverterSettings, even though the value is
            // written to a fixed path and not into that object.
            if (inverterSettings == null)
            {
                throw new KeyNotFoundException("Unable to locate existing InverterSettings to add PowerRampRateLimit to.");
            }

            AddValue(
                DesiredPatch, 
                HVH3PSettingPaths.PowerRampGeneratePath, 
                Convert.ToInt32(rampTime.TotalSeconds));
            
            return this;
        }

        public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException("scheduleId");
            }

            // Writing null at the schedule's key removes that schedule from the desired document.
            AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}", null);
            UpdateScheduleVersion();
            return this;
        }

        public override ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc)
        {
            // Looks the schedule up in the current desired document, so a schedule added earlier
            // in this same builder cannot be found here.
            var schedule = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings.Schedules.FirstOrDefault(x => x.Key == scheduleId);
            if (schedule?.Value == null)
                throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");
            // The stored duration is recomputed from the existing start time so that it stays
            // consistent with the new end time.
            TimeSpan? duration = endTimeUtc - schedule.Value.Value.StartAtUtc;

            AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}.endAtUtc", endTimeUtc);
            AddValue(DesiredPatch, $"v2.schedules.schedules.{scheduleId}.duration", duration);
            UpdateScheduleVersion();
            return this;
        }

        public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
        {
            // The schedule only overrides inverter control: the work mode, converted to its twin
            // form, and the power in watts.
            var desired = new Dictionary<string, object>
            {
                {
                    HVH3PSettingPaths.InverterModeSettingName, HVH3PSettingsReader.ToTwinWorkMode(s.Mode.Mode)
                },
                {
                    HVH3PSettingPaths.InverterModePowerSettingName, s.Mode.PowerW
                }
            };

            var desiredSettings = new SettingsV2DesiredBase(emsSettings: null, inverterSettings: null, smartRelaySettings: null, inverterControlSettings: desired, siteSettings: null, batteryManagerSettings: null, battery1ManagerSettings: null, battery2ManagerSettings: null, constraints: null);

            // Priority 20 with an absolute window from StartTimeUtc to StartTimeUtc plus Duration;
            // the recurring fields and the duration field are left null.
            var schedule = new ScheduleV2Dto(priority: 20, tzAlias: null, startAtUtc: s.StartTimeUtc, endAtUtc: s.StartTimeUtc.Add(s.Duration), daysOfWeekActive: null, startTimeOfDay: null, endTimeOfDay: null, duration: null, settings: desiredSettings);

            // Serialized with the shared formatted settings so the schedule's JSON has the same
            // shape as other schedules stored in the patch.
            var scheduleJson = JToken.FromObject(schedule, JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings));

            AddValue(DesiredPatch, $"v2.schedules.schedules.{s.Id}", scheduleJson);

            UpdateScheduleVersion();

            // Runs after the new schedule is added; because it reads the desired document, the new
            // schedule is never one of those removed.
            RemoveSchedulesOlderThen(removeOlderThan);

            return this;
        }

        public override (int, int) GetSchedulePriority() => new(10, 20);

        public override ICommonSettingsBuilder AddMeterCheckModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration,
            Watt maxTestPower)
        {
            // Clear old schedules
            RemoveSchedulesOlderThen(0);

            // Ensure telemetry is fast
            var emsSettings = new EmsSettingsV2Desired(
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
                telemetryRateDefaultSeconds: HVH3PSettingPaths.TelemetryRateMinSupported,
                telemetryRateRelayActiveSeconds: HVH3PSettingPaths.TelemetryRateMinSupported);

            // Build export limit control via V2Setting keys
            var exportLimitControl = new Dictionary<string, object>
            {
                [HVH3PSettingPaths.ExportLimitType.Key] = "Off",
                [HVH3PSettingPaths.ExportLimitSoftMax.Key] = maxTestPower.AsInt(Watt.Unit)
            };

            // Setting this flag to 1 is the only inverter control change the meter check makes.
            var inverterControl = new Dictionary<string, object>
            {
                [HVH3PSettingPaths.InverterAllPowerCurveDisableName] = 1
            };

            var desiredSettings = new SettingsV2DesiredBase(
                emsSettings: emsSettings,
                inverterSettings: null,
                smartRelaySettings: null,
                inverterControlSettings: inverterControl,
                siteSettings: null,
                batteryManagerSettings: null,
                battery1ManagerSettings: null,
                battery2ManagerSettings: null,
                constraints: exportLimitControl);

            // Priority 21 is one above the power mode schedule's 20, and unlike that schedule the
            // duration is stored explicitly next to the end time.
            var schedule = new ScheduleV2Dto(
                priority: 21,
                tzAlias: null,
                startAtUtc: startTimeUtc,
                endAtUtc: startTimeUtc.Add(duration),
                daysOfWeekActive: null,
                startTimeOfDay: null,
                endTimeOfDay: null,
                duration: duration,
                settings: desiredSettings);

            var scheduleJson = JToken.FromObject(schedule, JsonSerializer.CreateDefault(Serialization.QuanotiaFormattedJsonSettings));

            AddValue(DesiredPatch, $"v2.schedules.schedules.{id}", scheduleJson);

            UpdateScheduleVersion();

            return this;
        }

        public override ICommonSettingsBuilder DisableAgeingMode()
        {
            // Sends true to the disable path, with no matching Intent change.
            AddValue(DesiredPatch, HVH3PSettingPaths.DisableAgeingModePath, true);
            return this;
        }

        /// <summary>
        /// Sets the relay mode for a specific relay (manual/auto/schedule).
        /// </summary>
        public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, dynamic> patch)
        {
            ScheduleBuilderHelper.SetRelayMode_GEN3(relayNumber1Based, setMode, patch);
        }

        /// <summary>
        /// Deletes a relay schedule by ID for the given relay (1-based), using version-controlled patch logic.
        /// </summary>
        public override void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, dynamic> patch)
        {
            // The current desired schedule version, 0 when none is known, is handed to the helper
            // for its version-controlled patch.
            int version = (this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0);
            ScheduleBuilderHelper.DeleteRelaySchedule_GEN3(relayNumber1Based, id, patch, version);
        }

        /// <summary>
        /// Adds a new relay schedule for a specific relay (1-based).
        /// </summary>
        public override void AddRelaySchedule(
            int relayNumber1Based,
            SetRelayScheduleDto schedule,
            string iANATimeZone,
            Dictionary<string, dynamic> patch,
            NodaTime.Duration schedulesRemoveOlderThan)
        {
            int version = (this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0);
            // The hour count is truncated, so 36.5 hours becomes 36; older schedules are passed to
            // the helper instead of being removed here.
            var oldSchedules = GetSchedulesOlderThan((int)schedulesRemoveOlderThan.TotalHours);

            ScheduleBuilderHelper.AddRelaySchedule_GEN3(relayNumber1Based, schedule, iANATimeZone, patch, version, oldSchedules);
        }

        // Helper methods
        void RemoveSchedulesOlderThen(int hoursOld)
        {
            // A negative age turns pruning off completely.
            if (hoursOld < 0)
            {
                return;
            }

            var oldSchedules = GetSchedulesOlderThan(hoursOld);

            foreach (var s in oldSchedules)
            {
                // Each removal also calls UpdateScheduleVersion, and each of those calls writes
                // the same value, desired version plus one.
                RemoveSchedule(s);
            }
        }

        List<string> GetSchedulesOlderThan(int hoursOld)
        {
            var scheduleIds = new List<string>();
            ReadOnlyDictionary<string, ScheduleV2Dto> schedulesV2
                = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules;

            if (schedulesV2 != null && schedulesV2.Any())
            {
                foreach (var scheduleV2 in schedulesV2)
                {
                    var v2 = scheduleV2.Value;
                    var endAtUTC = v2.EndAtUtc;
                    // A schedule counts as old when it ended more than hoursOld hours before
                    // NowInUtc; at 12:00 with hoursOld 2, only schedules ending before 10:00 are
                    // chosen.
                    if (endAtUTC < NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld))
                    {
                        scheduleIds.Add(scheduleV2.Key.ToString());
                    }
                }
            }

            return scheduleIds;
        }

        void UpdateScheduleVersion()
        {
            // Reads the version from the desired document rather than from DesiredPatch, so
            // however often it is called in one builder, the patch holds that version plus one.
            int currScheduleVersionNumber
                = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            AddValue(this.DesiredPatch, "v2.schedules.version", currScheduleVersionNumber + 1);
        }

        void AddAdditionalRequiredGen3BatterySettings()
        {
            // Each rating default is converted to a plain decimal in base units (amperes, volts or
            // a 0–1 fraction) and written only when the desired document has nothing at that path.
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMaxChargeCurrent,
                HVH3PSettingPaths.BatteryModuleRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMaxDischargeCurrent,
                HVH3PSettingPaths.BatteryModuleRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMaxChargeVoltage,
                HVH3PSettingPaths.BatteryModuleRatedMaxChargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltage,
                HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch,
                HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgrid,
                HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMinSOC,
                Percentage.AsDecimal(HVH3PSettingPaths.BatteryModuleRatedMinSOCDefault, 1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryModuleRatedMinSOCOffgrid,
                Percentage.AsDecimal(HVH3PSettingPaths.BatteryModuleRatedMinSOCOffgridDefault, 1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryInverterRatedMaxChargeCurrent,
                HVH3PSettingPaths.BatteryInverterRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, HVH3PSettingPaths.BatteryInverterRatedMaxDischargeCurrent,
                HVH3PSettingPaths.BatteryInverterRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
        }

        void AddAdditionalRequiredGen3DualPathBatterySettings(string basePath)
        {
            // Same defaults as the single-battery helper, but keyed under the given manager
            // prefix.
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMaxChargeCurrent",
                HVH3PSettingPaths.BatteryModuleRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMaxDischargeCurrent",
                HVH3PSettingPaths.BatteryModuleRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMaxChargeVoltage",
                HVH3PSettingPaths.BatteryModuleRatedMaxChargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMinDischargeVoltage",
                HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltageDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMinDischargeVoltageOffgrid",
                HVH3PSettingPaths.BatteryModuleRatedMinDischargeVoltageOffgridDefault.AsDecimal((Volt)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMinSOC",
                Percentage.AsDecimal(HVH3PSettingPaths.BatteryModuleRatedMinSOCDefault, 1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "ModuleRatedMinSOCOffgrid",
                Percentage.AsDecimal(HVH3PSettingPaths.BatteryModuleRatedMinSOCOffgridDefault, 1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "InverterRatedMaxChargeCurrent",
                HVH3PSettingPaths.BatteryInverterRatedMaxChargeCurrentDefault.AsDecimal((Ampere)1m));
            AddValueIfNotSet(this.DesiredPatch, basePath + "InverterRatedMaxDischargeCurrent",
                HVH3PSettingPaths.BatteryInverterRatedMaxDischargeCurrentDefault.AsDecimal((Ampere)1m));
        }

        void AddValueIfNotSet(JToken subsection, V2Setting setting, JToken value)
        {
            // Checks the desired document, not the patch under construction, so a value placed
            // earlier in this builder does not stop the default from being written.
            var desiredSetting = Readers.SettingsReader.ReadObject(this.DeviceSettings, isDesired: true, setting.Section, setting.Key);
            if (desiredSetting == null)
            {
                AddValue(subsection, setting, value);
            }
        }

        void AddValueIfNotSet(JToken subsection, string settingPath, JToken value)
        {
            // Path-based version of the check above, used with the string paths built from a
            // manager prefix.
            var desiredSetting = Readers.SettingsReader.ReadObjectByPath<dynamic>(this.DeviceSettings, isDesired: true, settingPath);
            if (desiredSetting == null)
            {
                AddValue(subsection, settingPath, value);
            }
        }

        static object ToLongOrDouble(string value)
        {
            long longValue;
            // A dot forces the double branch even for values such as "5.0", which would otherwise
            // parse as a whole number. NumberStyles.Any permits group separators, so "1,000"
            // becomes the long 1000.
            if (value.IndexOf('.') == -1 &&
                long.TryParse(value,
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out longValue))
            {
                return longValue;
            }

            double doubleValue;
            if (double.TryParse(value,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out doubleValue))
            {
                return doubleValue;
            }

            // Text that parses as neither number is sent as 0, not as an error.
            return 0;
        }

        static int GetExportLimitValue(bool soft, bool hard)
        {
            // Packs the two flags into bits: soft only gives 1, hard only 2, both 3, neither 0.
            var limitType = (soft ? 1 : 0) | (hard ? 2 : 0);
            return limitType;
        }

        public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
        {
            AddValue(DesiredPatch, $"v2.inverterControl.{HVH3PSettingPaths.InverterModeSettingName}", mode);
            // Mode 1 always sends 0 W whatever power was requested; other modes send powerInWatts
            // as given.
            AddValue(DesiredPatch, $"v2.inverterControl.{HVH3PSettingPaths.InverterModePowerSettingName}", mode == 1 ? 0m : powerInWatts);
            return this;
        }

        public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
        {
            // Records the request on the Intent only; nothing is added to DesiredPatch.
            DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
            DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = NowInUtc;

            return this;
        }
    }
}
