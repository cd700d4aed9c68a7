/*
 * Turns settings change requests for the SG inverter family into entries of a desired-state patch,
 * and records the matching Intent fields on the device settings, stamped with NowInUtc. Most
 * public methods pass values at dotted paths (from SGSettingPaths, or built under v2.inverter,
 * v2.schedules and v2.emsFirmware) to AddValue with DesiredPatch, then return the builder so calls
 * can be chained. BuildInverterPatch and the relay schedule methods instead write into a
 * dictionary the caller supplies. When a request carries only half of a two-bit enable register,
 * the other bit is read back from the current desired settings through SettingsReader. Every
 * schedule edit bumps v2.schedules.version, and several request kinds throw NotSupportedException
 * or are accepted as no-ops.
 */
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
using Quanotia.Contracts.ViewModels;
using Quanotia.Extensions;
using Quanotia.Public.Api.Relays;
using Quanotia.Units;
using Quanotia.Utils;
using static Quanotia.Utils.Serialization;

namespace Quanotia.Contracts.Api.Settings.Builders
{
    /// <summary>
    /// Builder for SG devices, bound to SGSettingsReader for reading current values and
    /// SGSettingPaths for the target paths.
    /// </summary>
    public class SGSettingsBuilder
     : SettingsBuilder<SGSettingsReader, SGSettingPaths>
    {
        /// <summary>
        /// The reader is created over the same DeviceInfoAndSettings the builder mutates, so reads
        /// and Intent writes see one object.
        /// </summary>
        public SGSettingsBuilder(DeviceInfoAndSettings deviceSettings, Instant nowInUtc) : base(deviceSettings, nowInUtc,
            new SGSettingsReader(deviceSettings), new SGSettingPaths())
        {
        }

        /// <summary>
        /// Writes the raw JToken under v2.inverter followed by the setting name, so a name of "X"
        /// lands at "v2.inverter.X". The value is not converted here, unlike BuildInverterPatch.
        /// </summary>
        public override ICommonSettingsBuilder PatchManagedInverterSetting(string settingName, JToken value,
            string settingIndex = null,
            InverterSettingValueType settingType = InverterSettingValueType.Numeric,
            InverterSettingExecutionType executionType = InverterSettingExecutionType.Synchronised,
            InverterSettingSource source = InverterSettingSource.CustomSetting, string uniqueId = null)
        {
            var path = "v2.inverter." + settingName;

            AddValue(DesiredPatch, path, value);

            return this;
        }

        /// <summary>
        /// Writes into the caller's toPatch dictionary rather than DesiredPatch. Each expected
        /// setting is stored under its Name inside v2 → inverter after conversion by value type. If
        /// two settings share a name, the later one overwrites the earlier.
        /// </summary>
        public override ICommonSettingsBuilder BuildInverterPatch(
            RossDesiredSettings desired,
            IEnumerable<ManagedInverterSettingDesired> expectedSettings,
            Dictionary<string, object> toPatch)
        {
            // Gets or creates the nested dictionaries so existing entries in toPatch under
            // v2.inverter are kept and only matching names are replaced.
            var versionDictionary = toPatch.EnsureSubtree("v2");
            var inverterDict = versionDictionary.EnsureSubtree("inverter");
            foreach (var setting in expectedSettings)
            {
                var converted = ConvertInverterSettingValue(setting);
                inverterDict[setting.Name] = converted;
            }

            return this;
        }


        /// <summary>
        /// Records the request in Intent with its timestamp, then sets the MPPT shadow scanning
        /// flag in the patch.
        /// </summary>
        public override ICommonSettingsBuilder AddShadowScan(bool enableShadowScan)
        {
            DeviceSettings.Intent.EnableShadowScan = enableShadowScan;
            DeviceSettings.Intent.EnableShadowScanModifiedUtc = NowInUtc;

            AddValue(DesiredPatch, "v2.inverter.MPPTShadowScanningEnable", enableShadowScan);

            return this;

        }

        /// <summary>
        /// A null dredSubscribed is stored in Intent and passed to AddValue as null as well.
        /// </summary>
        public override ICommonSettingsBuilder AddDredSettings(bool? dredSubscribed)
        {
            DeviceSettings.Intent.DredSubscribed = dredSubscribed;
            DeviceSettings.Intent.DredSubscribedModifiedUtc = NowInUtc;

            AddValue(DesiredPatch, "v2.inverter.DREDSubscribed", dredSubscribed);
            return this;
        }

        public override ICommonSettingsBuilder AddACCoupled(bool enableACCoupleMode)
        {
            throw new NotSupportedException("Smart Inverter models do not support AC Coupled Mode");
        }

        /// <summary>
        /// The decimal is passed through as given. Its range is not checked here.
        /// </summary>
        public override ICommonSettingsBuilder AddPowerFactor(decimal? powerFactorMinus1To1)
        {
            DeviceSettings.Intent.PowerFactorMinus1To1 = powerFactorMinus1To1;
            DeviceSettings.Intent.PowerFactorModifiedUtc = NowInUtc;

            AddValue(DesiredPatch, "v2.inverter.PowerFactorSetting", powerFactorMinus1To1);
            return this;
        }


        /// <summary>
        /// Changes only the soft export limit. The hard-limit bit of the enable register is kept as
        /// it currently is in the desired settings, read through SettingsReader.
        /// </summary>
        public override ICommonSettingsBuilder AddSoftSiteExportLimit(Watt? limit)
        {
            DeviceSettings.Intent.EnableSiteExportLimit = limit.HasValue;
            // AsInt converts the limit to whole watts. A null limit leaves Intent without a value
            // and clears the enable flag on the previous line.
            DeviceSettings.Intent.SiteExportLimitInWatts = limit?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            var settings = SettingsReader.GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource.Desired);
            // If desired settings have no hard-limit flag it counts as off. So a 5000 W soft limit
            // with hard off gives an enable value of 1, and with hard on gives 3. Clearing the
            // limit with hard on gives 2.
            var exportLimitValue = GetExportLimitValue(limit.HasValue,
                settings.ExportHardLimitEnable ?? false);

            AddValue(DesiredPatch, SettingPaths.ExportLimitControlEn, exportLimitValue);

            // The soft limit value is written only when a limit was given. Clearing the limit
            // turns off bit 0 but leaves the stored soft watt value in place.
            if (limit.HasValue)
            {
                AddValue(DesiredPatch, SettingPaths.ExportLimitControlSoftLim, DeviceSettings.Intent.SiteExportLimitInWatts.GetValueOrDefault());
            }

            return this;

        }

        /// <summary>
        /// Both enable bits come from which arguments are non-null, so nothing is read from current
        /// settings. For example soft null with hard 3000 W gives enable 2, and only the hard limit
        /// path is written.
        /// </summary>
        public override ICommonSettingsBuilder AddSoftAndHardSiteExportLimit(Watt? soft, Watt? hard)
        {
            DeviceSettings.Intent.ExportHardLimitEnable = hard.HasValue;
            DeviceSettings.Intent.ExportHardLimitW = (Watt?)hard?.AsInt(Watt.Unit);
            DeviceSettings.Intent.EnableSiteExportLimit = soft.HasValue;
            DeviceSettings.Intent.SiteExportLimitInWatts = soft?.AsInt(Watt.Unit);
            UpdateIntentExportLimitTimestamps();

            var exportLimitValue = GetExportLimitValue(soft.HasValue, hard.HasValue);
            AddValue(DesiredPatch, SettingPaths.ExportLimitControlEn, exportLimitValue);

            if (hard.HasValue)
            {
                AddValue(DesiredPatch, SettingPaths.ExportLimitControlHardLim,
                    hard.HasValue ? hard.Value.AsInt(Watt.Unit) : 0);
            }

            if (soft.HasValue)
            {
                AddValue(DesiredPatch, SettingPaths.ExportLimitControlSoftLim,
                    soft.HasValue ? soft.Value.AsInt(Watt.Unit) : 0);
            }

            return this;
        }

        /// <summary>
        /// This variant takes a single enabled flag and power, which SG devices reject. The
        /// soft/hard overloads are used instead.
        /// </summary>
        public override ICommonSettingsBuilder AddSiteExportLimit(bool enabled, Watt? power) => throw new NotSupportedException("Smart Inverter does not support export limit in this format");

        /// <summary>
        /// The limits where the taken directly from the API and are newly set by the user. 
        /// For instance, GenerationSoftLimitEnable set to true, we assume is a deliberate choice by the poster
        /// The dotnet serializer may have passed in a default value for GenerationHardLimitVA if no value was specified, so this value may be unreliable.
        /// 
        /// The previous code here read the posted limits but also enforced the hard limit to be ON and enabled. This enforcement is bubbling circa AEMO2020 and did not fully work
        /// when a limit was configured and NOT passed on this call, which resulted in the value being highly inconsistent.
        /// 
        /// This version retains the previous structure, using ISAS4777... objects, then just uses the inbound limits.
        /// </summary>
        /// <param name="limits"></param>
        /// <returns></returns>
        public override ICommonSettingsBuilder AddGenerationLimits(ISetAS4777_2_2020_GenerationLimitSettingsDto limits)
        {
            // Null input is refused before any Intent or patch change, so a failed call leaves the
            // builder untouched.
            if (limits == null)
                throw new SettingValidationException("Missing data");

            UpdateGenerationLimitIntent(limits);


            // Null fields from the request count as disabled or zero. So the two VA values are
            // always written, even when a limit is off.
            var plus = new
            {
                GenerationHardLimitEnable = limits.GenerationHardLimitEnable ?? false,
                GenerationHardLimitVA = limits.GenerationHardLimitVA ?? 0,
                GenerationSoftLimitEnable = limits.GenerationSoftLimitEnable ?? false,
                GenerationSoftLimitVA = limits.GenerationSoftLimitVA ?? 0,
            };

            // Soft enable goes in bit 0 and hard enable in bit 1: soft only gives 1, hard only 2,
            // both 3, neither 0.
            var generationLimit = (Convert.ToUInt32(plus.GenerationSoftLimitEnable) << 0) |
                                  (Convert.ToUInt32(plus.GenerationHardLimitEnable) << 1);

            AddValue(DesiredPatch, SettingPaths.GenLimitControlEn, generationLimit);
            AddValue(DesiredPatch, SettingPaths.GenLimitControlHardLim, plus.GenerationHardLimitVA.AsInt());
            AddValue(DesiredPatch, SettingPaths.GenLimitControlSoftLim, plus.GenerationSoftLimitVA.AsInt());
            return this;
        }

        /// <summary>
        /// The limits where the taken directly from the API and are newly set by the user. 
        /// For instance, ExportSoftLimitEnable set to true, we assume is a deliberate choice by the poster
        /// The dotnet serializer may have passed in a default value for ExportHardLimitW if no value was specified, so this value may be unreliable.
        /// 
        /// The previous code here read the posted limits but also enforced the hard limit to be ON and enabled. This enforcement is bubbling circa AEMO2020 and did not fully work
        /// when a limit was configured and NOT passed on this call, which resulted in the value being highly inconsistent.
        /// 
        /// This version retains the previous structure, using ISAS4777... objects, then just uses the inbound limits.
        /// </summary>
        /// <param name="limits"></param>
        /// <returns></returns>
        public override ICommonSettingsBuilder AddExportLimits(ISetAS4777_2_2020_ExportLimitSettingsDto limits)
        {
            // Same pattern as AddGenerationLimits: null input throws before any change, and
            // missing fields become false or 0.
            if (limits == null)
                throw new SettingValidationException("Missing data");

            UpdateExportLimitIntent(limits);

            var plus = new
            {
                ExportHardLimitEnable = limits.ExportHardLimitEnable ?? false,
                ExportHardLimitW = limits.ExportHardLimitW ?? 0,
                ExportSoftLimitEnable = limits.ExportSoftLimitEnable ?? false,
                ExportSoftLimitW = limits.ExportSoftLimitW ?? 0,
            };


            // Unlike AddSoftSiteExportLimit, both bits come from the request, so an omitted hard
            // flag turns the hard limit off.
            var exportLimit = GetExportLimitValue(plus.ExportSoftLimitEnable, plus.ExportHardLimitEnable);

            AddValue(DesiredPatch, SettingPaths.ExportLimitControlEn, exportLimit);
            AddValue(DesiredPatch, SettingPaths.ExportLimitControlHardLim, plus.ExportHardLimitW.AsInt());
            AddValue(DesiredPatch, SettingPaths.ExportLimitControlSoftLim, plus.ExportSoftLimitW.AsInt());


            return this;
        }

        public override ICommonSettingsBuilder AddGenerationAndExportLimits(SetAS4777_2_2020_GenerationAndExportLimitsSettingsDto limits)
        {
            // Export limits are applied first, then generation limits. A null argument throws from
            // AddExportLimits before any generation changes are made.
            AddExportLimits(limits);
            AddGenerationLimits(limits);
            return this;
        }

        public override ICommonSettingsBuilder AddGoodWeAS4777SiteExportLimit(SetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto limits) => throw new NotSupportedException("Smart Inverter does not support site export of this type");

        public override ICommonSettingsBuilder AddBatterySettings(Manufacturer? manufacturer, int? batteryCount, int? maxChargeCurrent, int? maxDischargeCurrent,
            int? minSoc0to100, int? minOffgridSoc0to100)
        {
            // The SG doesnt support battery settings anymore
            throw new NotSupportedException("Smart Inverter models do not support battery settings.");
        }

        public override ICommonSettingsBuilder AddDualPathBatterySettings(DualPathBatterySettingsChangeRequestDto dualPathBatterySettingsChangeRequestDto)
        {
            // Support for dual path battery does not exist in release firmware as of 10/05/2022
            // IE, the SI does not actually send out dual path battery control
            return this;
        }

        /// <summary>
        /// Only zero or one relay is accepted, and more than one throws before any change. A null
        /// sequence stores null in Intent and writes no relay paths, because the loop condition
        /// compares against null and is false.
        /// </summary>
        public override ICommonSettingsBuilder AddRelaySettings(IEnumerable<RelaySettingsDto> relaySettings)
        {
            if (relaySettings?.Count() > 1)
            {
                throw new System.ArgumentException("Relay settings exceeds the supported number of relays.");
            }

            // ToList keeps a copy of the sequence in Intent, so it is not enumerated again later.
            DeviceSettings.Intent.RelaySettings = relaySettings?.ToList();
            DeviceSettings.Intent.RelaySettingsModifiedUtc = NowInUtc;


            // Relay numbers are 1-based. Relay i is taken from position i - 1, and i fills the {0}
            // slot of each path template, so a single relay uses index 1.
            for (var i = 1; i <= relaySettings?.Count(); i++)
            {
                var currentRelaySetting = relaySettings.Skip(i - 1).FirstOrDefault();
                if (currentRelaySetting == null)
                {
                    break;
                }

                var relayNameSettingName = string.Format(CultureInfo.InvariantCulture,
                                    SettingPaths.RelayNameSettingTemplate, i);
                AddValue(DesiredPatch, relayNameSettingName, currentRelaySetting.Name);

                var relayInstalledSettingName = string.Format(CultureInfo.InvariantCulture,
                    SettingPaths.RelayInstalledSettingTemplate, i);
                AddValue(DesiredPatch, relayInstalledSettingName, currentRelaySetting.Installed);

                var relayActiveSettingName = string.Format(CultureInfo.InvariantCulture,
                    SettingPaths.RelayActiveSettingTemplate, i);
                // Active is sent as the string "1" only when the relay is both installed and
                // active. An uninstalled relay is always sent "0", even if Active is true.
                AddValue(DesiredPatch, relayActiveSettingName,
                    currentRelaySetting.Installed && currentRelaySetting.Active ? "1" : "0");
            }


            return this;
        }


        /// <summary>
        /// Returns null instead of the builder when no settings are supplied, so a caller chaining
        /// calls on the result must check for null.
        /// </summary>
        public override ICommonSettingsBuilder AddSmartRelaySettings(SmartRelaySettingsDto smartRelaySettings,
            LoadTypeDefinitionDto loadDefinition, string timeZoneId)
        {
            if (smartRelaySettings == null)
            {
                return null;
            }

            DeviceSettings.Intent.SmartRelaySettings = smartRelaySettings;
            DeviceSettings.Intent.SmartRelaySettingsModifiedUtc = NowInUtc;

            // A missing Installed value counts as not installed.
            var installed = smartRelaySettings.Installed.GetValueOrDefault();
            var mode = smartRelaySettings.Mode;
            var onDelay = smartRelaySettings.OnDelay;
            var offDelay = smartRelaySettings.OffDelay;
            var minRunTime = smartRelaySettings.MinRunTime;
            var minOffTime = smartRelaySettings.MinOffTime;
            var timeZoneAlias = smartRelaySettings.TimeZoneAlias;

            //if Relay is installed and enabled is true the device will always take a TimeZone, We defer to the cygnus TimeZone in case of hot replacement of a dome.
            if (smartRelaySettings.Enabled.GetValueOrDefault() && installed)
            {
                // The alias in the request wins. The timeZoneId argument is used only when the
                // alias is null. An enabled, installed relay is always switched to Manual mode.
                timeZoneAlias = timeZoneAlias ?? timeZoneId;
                mode = SmartRelayMode.Manual;
            }

            // These three cases fall back to Auto. They are installed with no mode, not installed
            // but a mode set, or explicitly disabled with Auto requested.
            var isSmartRelayInstalledTrueAndControlModeNull = installed && !mode.HasValue;
            var isSmartRelayNotInstalledAndControlModeSet = !installed && mode.HasValue;
            // This check uses the mode from the request, not the local mode, because an enabled
            // request may already have been changed to Manual above.
            var isSmartRelayDisabledAndAutoMode = smartRelaySettings.Enabled == false && smartRelaySettings.Mode == SmartRelayMode.Auto;

            if (isSmartRelayInstalledTrueAndControlModeNull || isSmartRelayNotInstalledAndControlModeSet || isSmartRelayDisabledAndAutoMode)
            {
                mode = SmartRelayMode.Auto;
            }

            var minimumMinOffTime = SettingsConstants.SmartRelayFallbackMinimumMinOffTime;

            // With a load definition, the on delay, off delay and min run time are replaced
            // outright. The min off time only rises to the definition's value: 5 min requested and
            // 10 min defined gives 10, while 15 requested keeps 15.
            if (loadDefinition != null)
            {
                ReplaceWithValue(ref onDelay, loadDefinition.OnDelay);
                ReplaceWithValue(ref offDelay, loadDefinition.OffDelay);
                ReplaceWithValue(ref minRunTime, loadDefinition.MinRunTime);
                ReplaceWithHigherValue(ref minOffTime, loadDefinition.MinOffTime);
            }
            else
            {
                // Without a load definition, the min off time still has a floor: a null or shorter
                // value is raised to SettingsConstants.SmartRelayFallbackMinimumMinOffTime.
                ReplaceWithHigherValue(ref minOffTime, minimumMinOffTime);
            }

            AddValue(DesiredPatch, SettingPaths.SmartRelayName, smartRelaySettings.Name);
            AddValue(DesiredPatch, SettingPaths.SmartRelayInstalled, smartRelaySettings.Installed);
            AddValue(DesiredPatch, SettingPaths.SmartRelayLoadType, (ushort?)smartRelaySettings.LoadType);
            // The mode is sent as its description text. If no rule above set a mode and the
            // request had none, null is passed.
            AddValue(DesiredPatch, SettingPaths.SmartRelayControlMode, mode?.GetDescription());
            AddValue(DesiredPatch, SettingPaths.SmartRelayEnabled, smartRelaySettings.Enabled);
            AddValue(DesiredPatch, SettingPaths.SmartRelaySource, (ushort?)smartRelaySettings.Source);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOnTrigger, smartRelaySettings.OnTrigger);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOnDelay, onDelay);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOffTrigger, smartRelaySettings.OffTrigger);
            AddValue(DesiredPatch, SettingPaths.SmartRelayOffDelay, offDelay);
            AddValue(DesiredPatch, SettingPaths.SmartRelayMinRunTime, minRunTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayMinOffTime, minOffTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeTarget, smartRelaySettings.DailyRunTimeTarget);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeCompletionTime, smartRelaySettings.DailyRunTimeCompletionTime);
            AddValue(DesiredPatch, SettingPaths.SmartRelayRunTimeUseExcessPower, smartRelaySettings.DailyRunTimeUseExcessPower);
            AddValue(DesiredPatch, SettingPaths.SmartRelayActiveHigh, smartRelaySettings.RelayActiveHigh);
            // The resolved alias is sent here. It may be the fallback timeZoneId chosen above.
            AddValue(DesiredPatch, SettingPaths.SmartRelayTimeZone, timeZoneAlias);
            return this;
        }


        /// <summary>
        /// Returns null, not the builder, when the settings are null or have no mappings. In that
        /// case Intent is not touched.
        /// </summary>
        public override ICommonSettingsBuilder AddTimeZoneAliasSettings(TimeZoneAliasSettingsDto timeZoneAliasSettings)
        {
            if (timeZoneAliasSettings == null || !timeZoneAliasSettings.AliasMappings.Any())
            {
                return null;
            }

            DeviceSettings.Intent.TimeZoneAliasSettings = timeZoneAliasSettings;
            DeviceSettings.Intent.TimeZoneAliasSettingsModifiedUtc = NowInUtc;

            foreach (var (key, value) in timeZoneAliasSettings.AliasMappings.Select(kvp => (kvp.Key, kvp.Value)))
            {
                // Each mapping key is added as a child of the TimeZoneAlias path, so key "A" goes
                // to TimeZoneAlias + ".A" with its mapped value.
                AddValue(DesiredPatch, SettingPaths.TimeZoneAlias + "." + key, value);
            }


            return this;
        }

        public override ICommonSettingsBuilder AddCtFlipSettings(bool? flipCt1, bool? flipCt2)
        {
            // Reads the current CT direction value with the flag true first. If that gives null,
            // it reads again with the flag false.
            var currentCtFlipValue = SGSettingsReader.Read(DeviceSettings, true, "CurrentDirection");
            if (currentCtFlipValue == null)
            {
                currentCtFlipValue = SGSettingsReader.Read(DeviceSettings, false, "CurrentDirection");
            }

            //to avoid ConvertedFromCloud conversion
            if (currentCtFlipValue == 32767)
            {
                // When the read value equals 32767, only its low two bits are kept, which gives 3.
                // Any other value is used unchanged.
                currentCtFlipValue = currentCtFlipValue & 0x0003;
            }

            // A missing current value starts from 0, and a null flip argument counts as not
            // flipped.
            var newValue = CtFlipStatusEncoder.Encode(currentCtFlipValue ?? 0, flipCt1 ?? false, flipCt2 ?? false);
            // The CT flip path is patched only when encoding changed the value. Intent below is
            // updated in either case.
            if (newValue != currentCtFlipValue)
            {
                AddValue(DesiredPatch, SettingPaths.CtFlipSetting, newValue);
            }

            // Intent flags come from decoding the new value, so they match what was written or
            // left in place.
            var eventCtDirection = CtFlipStatusEncoder.Decode(newValue);
            DeviceSettings.Intent.IsCt1Flipped = eventCtDirection.IsCt1Flipped;
            DeviceSettings.Intent.IsCt2Flipped = eventCtDirection.IsCt2Flipped;

            DeviceSettings.Intent.CtFlippedModifiedUtc = NowInUtc;
            return this;
        }

        public override ICommonSettingsBuilder UpdateSoftwareVersion(SoftwareSettingsDto newVersions)
        {
            // Firmware fields are written only when both the version and the binary path are
            // present. Otherwise the call does nothing. newVersions itself must not be null.
            if (newVersions.OsVersion != null && newVersions.OsVersionBinPath != null)
            {
                AddValue(DesiredPatch, "v2.emsFirmware.version", newVersions.OsVersion.RossVersionNumber.ToString());
                AddValue(DesiredPatch, "v2.emsFirmware.url", newVersions.OsVersionBinPath);
                AddValue(DesiredPatch, "v2.emsFirmware.maxAttempts", 4); // 4 for both dome and SEN
                AddValue(DesiredPatch, "v2.emsFirmware.attemptInterval", 15);
            }


            return this;
        }

        public override ICommonSettingsBuilder AddDefaultTelemetryPeriod()
        {
            // Passes null to every band update rate path, and to the end time below, so the device
            // returns to its default telemetry period.
            foreach (var setting in SGSettingPaths.BandUpdateRates)
            {
                AddValue(DesiredPatch, setting, null); //remove
            }

            AddValue(DesiredPatch, SettingPaths.TelemetryPeriodEndUtc, null); //use default
            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder AddTelemetryPeriod(Duration period, Instant? endDateUtc)
        {
            //we have two periods tracked because SEN complained about independently setting online and offline update rates
            foreach (var setting in SGSettingPaths.BandUpdateRates)
            {
                // The same period goes to every band rate path, cut to whole seconds: 5 minutes
                // becomes 300.
                AddValue(DesiredPatch, setting, (int)period.TotalSeconds);
            }

            // The end time is sent as Unix seconds. With no end date, null is written.
            AddValue(DesiredPatch, SettingPaths.TelemetryPeriodEndUtc, endDateUtc?.ToUnixTimeSeconds());
            DeviceSettings.Intent.TelemetryPeriodModifiedUtc = NowInUtc;

            return this;
        }

        public override ICommonSettingsBuilder Add(ThirdPartyCtElectionRequestDto thirdPartyCtElectionRequest)
        {
            throw new NotSupportedException("Smart Inverter models do not support third party system monitoring.");
        }

        /// <summary>
        /// Sets the soft generation limit and keeps the hard-limit bit from the current desired
        /// settings. Hard on with a 5000 VA soft limit gives an enable value of 3, and clearing the
        /// limit gives 2. The hard limit value path is not written.
        /// </summary>
        public override ICommonSettingsBuilder AddSoftSiteGenerationLimit(VoltAmps? generationLimit)
        {
            DeviceSettings.Intent.GenerationSoftLimitEnable = generationLimit.HasValue;
            // Intent keeps the nullable VoltAmps, while the patch below gets 0 when the limit is
            // cleared.
            DeviceSettings.Intent.GenerationSoftLimitVA = generationLimit;
            DeviceSettings.Intent.GenerationLimitsModifiedDateUtc = NowInUtc;

            var settings = SettingsReader.GetAS4777GenerationAndExportLimitsSettings(UniveralSettingSource.Desired);
            var plus = new
            {
                GenerationSoftLimitEnable = generationLimit.HasValue,
                GenerationSoftLimitVA = generationLimit ?? 0,
            };

            var generationLimitValue =
                (Convert.ToUInt32(plus.GenerationSoftLimitEnable) << 0) |
                (Convert.ToUInt32(settings.GenerationHardLimitEnable ?? false) << 1);
            AddValue(DesiredPatch, SettingPaths.GenLimitControlEn, generationLimitValue);
            AddValue(DesiredPatch, SettingPaths.GenLimitControlSoftLim, plus.GenerationSoftLimitVA.AsInt());
            return this;
        }



        /// <summary>
        /// Requires inverter settings to already exist in the desired settings, and throws
        /// KeyNotFoundException if they don't.
        /// </summary>
        public override ICommonSettingsBuilder OverrideDesiredPowerRampRateLimit(TimeSpan rampTime, string settingId)
        {
            if (DeviceSettings?.Desired?.SettingsV2?.InverterSettings is null) 
                throw new KeyNotFoundException("Unable to locate existing InverterSettings to add PowerRampRateLimit to.");
            // Convert.ToInt32 rounds the seconds to the nearest whole number, with halves to even,
            // so 90.5 s is sent as 90.
            AddValue(DesiredPatch, SettingPaths.PowerRampGeneratePath, Convert.ToInt32(rampTime.TotalSeconds));
            return this;
        }


        /// <summary>
        /// Writes null at the schedule's path, which the v2.schedules path marks as removed, then
        /// bumps the schedule version.
        /// </summary>
        public override ICommonSettingsBuilder RemoveSchedule(string scheduleId)
        {
            if (scheduleId is null)
                throw new ArgumentNullException(nameof(scheduleId));

            AddValue(DesiredPatch, "v2.schedules.schedules." + scheduleId, null);
            UpdateScheduleVersion();

            return this;
        }

        public override ICommonSettingsBuilder UpdateScheduleEndTime(string scheduleId, DateTime endTimeUtc)
        {
            // Looks the schedule up by key in the desired settings, not in this builder's pending
            // patch, so a schedule added earlier in the same build is not found.
            var scheduleToUpdate = DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules.FirstOrDefault(x =>
                x.Key == scheduleId);

            if (scheduleToUpdate?.Value is null)
                throw new KeyNotFoundException($"Unable to find schedule '{scheduleId}'");

            // The new duration is measured from the stored start: start 10:00 and end 12:30 gives
            // 02:30. Both end time and duration are patched so they stay consistent.
            TimeSpan? newDuration = endTimeUtc - scheduleToUpdate.Value.Value.StartAtUtc;
            AddValue(DesiredPatch, "v2.schedules.schedules." + scheduleId + ".endAtUtc", endTimeUtc);
            AddValue(DesiredPatch, "v2.schedules.schedules." + scheduleId + ".duration", newDuration);

            UpdateScheduleVersion();
            return this;
        }


        /// <summary>
        /// Passes false for v2.inverter.InverterControl to AddValueIfNotSet, then stores the
        /// schedule as JSON made with QuanotiaFormattedJsonSettings under its Id.
        /// </summary>
        public override ICommonSettingsBuilder AddPowerModeSchedule(PowerModeSchedule s, int removeOlderThan)
        {
            AddValueIfNotSet(DeviceSettings, true, DesiredPatch, "v2.inverter.InverterControl", false);
            var schedule = ScheduleBuilderHelper.GetPowerModeSchedule_SI(s, 20);
            var json = JToken.FromObject(schedule, JsonSerializer.CreateDefault(QuanotiaFormattedJsonSettings));

            AddValue(DesiredPatch, "v2.schedules.schedules." + s.Id, json);

            UpdateScheduleVersion();
            // Cleanup runs after the new schedule is added. It looks only at schedules already in
            // desired settings, so the new one is never removed here. A negative removeOlderThan
            // skips cleanup.
            RemoveSchedulesOlderThen(removeOlderThan);

            return this;
        }


        /// <summary>
        /// high priority because battery export is important to the user
        /// low remove older than to encourage older schedules be overwritten
        /// </summary>
        /// <returns></returns>
        public override (int, int) GetSchedulePriority() => (10, 20);

        public override ICommonSettingsBuilder AddMeterCheckModeSchedule(string id, DateTime startTimeUtc, TimeSpan duration, Watt maxTestPower)
        {
            throw new NotImplementedException("SI inverters do not support cloud meter check");
        }



        public override ICommonSettingsBuilder DisableAgeingMode()
        {
            //no longer required because SGs do not auto enter ageing mode. They get put into ageing mode during site visits.
            return this;
        }


        public override void SetRelayMode(int relayNumber1Based, RelayMode setMode, Dictionary<string, object> patch)
        {
            ScheduleBuilderHelper.SetRelayMode_SI(relayNumber1Based, setMode, patch);
        }

        /// <summary>
        /// The helper receives the current desired schedule version, or 0 if there is none, to base
        /// its own version value on.
        /// </summary>
        public override void DeleteRelaySchedule(int relayNumber1Based, string id, Dictionary<string, object> patch)
        {
            var existingVersion =this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            ScheduleBuilderHelper.DeleteRelaySchedule_SI(relayNumber1Based, id, patch, existingVersion);
        }

        public override void AddRelaySchedule(int relayNumber1Based, SetRelayScheduleDto schedule, string iANATimeZone, Dictionary<string, object> patch, Duration schedulesRemoveOlderThan)
        {
            var existingVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            // The Duration is cut to whole hours, so 36.5 hours becomes 36 before schedules are
            // selected for removal.
            var schedulesToRemove = GetSchedulesOlderThan((int)schedulesRemoveOlderThan.TotalHours);

            ScheduleBuilderHelper.AddRelaySchedule_SI(relayNumber1Based, schedule, iANATimeZone, patch, existingVersion, schedulesToRemove);
        }

        /// <summary>
        /// Lists keys of desired schedules whose end is before now minus hoursOld hours. With now
        /// 12:00 and hoursOld 2, a schedule ending at 09:30 is listed and one ending at 10:30 is
        /// not. Schedules with no end time are skipped.
        /// </summary>
        private List<string> GetSchedulesOlderThan(int hoursOld)
        {
            var schedulesToClean = new List<string>();
            var desiredSchedules = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Schedules;
            if (desiredSchedules != null && desiredSchedules.Any())
            {
                foreach (var desiredSchedule in desiredSchedules)
                {
                    var scheduleValue = desiredSchedule.Value;
                    var endTime = scheduleValue.EndAtUtc;
                    var scheduleOlderThanTwoHours = endTime < this.NowInUtc.ToDateTimeUtc().AddHours(-1 * hoursOld);
                    if (endTime != null && scheduleOlderThanTwoHours)
                    {
                        schedulesToClean.Add(desiredSchedule.Key.ToString());
                    }
                }
            }

            return schedulesToClean;
        }

        /// <summary>
        /// Each listed schedule goes through RemoveSchedule, so its removal and a version bump are
        /// both added to the patch.
        /// </summary>
        private void RemoveSchedulesOlderThen(int hoursOld)
        {
            if (hoursOld >= 0)
            {
                //Determine if Schedule should be Cleaned Out
                var schedulesToClean = GetSchedulesOlderThan(hoursOld);

                //remove any schedules older than the nominated time
                foreach (var itemToDelete in schedulesToClean)
                {
                    RemoveSchedule(itemToDelete);
                }
            }
        }

        /// <summary>
        /// The next version is always the desired version plus one, read fresh each time. With
        /// desired version 7, several schedule edits in one build all write 8, not 8 then 9.
        /// </summary>
        private void UpdateScheduleVersion()
        {
            var currentVersion = this.DeviceSettings?.Desired?.SettingsV2?.ScheduleSettings?.Version ?? 0;
            AddValue(DesiredPatch, "v2.schedules.version", currentVersion + 1);
        }

        /// <summary>
        /// Text without a '.' that parses as a long is returned as a long ("42" → 42). Other
        /// numeric text becomes a double ("1.5" → 1.5). Anything else returns int 0. value must not
        /// be null.
        /// </summary>
        private static object ToLongOrDouble(string value)
        {
            if (value.IndexOf('.') == -1 &&
                long.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var longResult))
            {
                return longResult;
            }

            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var doubleResult))
            {
                return doubleResult;
            }

            return 0;
        }

        /// <summary>
        /// Packs the two flags into the export enable register: soft is bit 0 and hard is bit 1, so
        /// (true, true) gives 3.
        /// </summary>
        private static int GetExportLimitValue(bool soft, bool hard)
        {
            var exportLimit = ((Convert.ToUInt32(soft) << 0) |
                               (Convert.ToUInt32(hard) << 1));

            return (int)exportLimit;
        }

        public override ICommonSettingsBuilder AddPowerMode(int mode, decimal powerInWatts)
        {
            // SGs handle this instead with the upper and lower setpoint (mode param should be "Site Export Limit").
            return this;
        }



        /// <summary>
        /// Only Intent is updated here. Nothing is added to DesiredPatch.
        /// </summary>
        public override ICommonSettingsBuilder AddMeterTestSettings(bool? meterConnectCheckFlag)
        {
            this.DeviceSettings.Intent.MeterConnectCheckFlag = meterConnectCheckFlag;
            this.DeviceSettings.Intent.MeterConnectCheckFlagModifiedUtc = NowInUtc;
            return this;
        }

        /// <summary>
        /// Picks the JSON form from the setting's declared ValueType. TimeSpan text becomes seconds
        /// as a double ("00:01:30" → 90). Numeric text goes through ToLongOrDouble. Strings, enums
        /// and unknown types pass through as text.
        /// </summary>
        private static object ConvertInverterSettingValue(ManagedInverterSettingDesired newSetting)
        {
            return newSetting.ValueType switch
            {
                InverterSettingValueType.RawString => newSetting.Value,
                InverterSettingValueType.TimeSpan => TimeSpan.Parse(newSetting.Value, CultureInfo.InvariantCulture).TotalSeconds,
                InverterSettingValueType.Boolean => newSetting.Value.AsBool(),
                InverterSettingValueType.Enum => newSetting.Value,
                InverterSettingValueType.Numeric => ToLongOrDouble(newSetting.Value),
                _ => newSetting.Value,
            };
        }

        /// <summary>
        /// Raises x to xMin when x is null or smaller, and leaves a larger x unchanged.
        /// </summary>
        private static void ReplaceWithHigherValue(ref TimeSpan? x, TimeSpan xMin)
        {
            if (!x.HasValue || x < xMin)
            {
                x = xMin;
            }
        }

        /// <summary>
        /// Overwrites x unconditionally, whatever its current value.
        /// </summary>
        private static void ReplaceWithValue(ref TimeSpan? x, TimeSpan xMin)
        {
            x = xMin;
        }
    }
}
