/*
 * Reads a GoodWe ES inverter's state from the latest band frames that an inverter bridge caches.
 * The constructor registers eleven bands with the bridge. Each query then fetches the latest frame
 * or band data for one or two bands (B, C, E or G) and derives its answer from it. When a band has
 * no data yet, the query returns null, false or a default instead of throwing. Some bridge calls
 * pass true and others false; the flag's meaning lives in the bridge, so keep each call's flag as
 * it stands. The settings defaults are a fixed table, and the power factor is decoded from band
 * C's RPControlPara register through GoodWePowerFactor.
 */
using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;
using Quanotia.Utils;
using GoodWePowerFactor = Quanotia.Units.GoodWePowerFactor;

namespace Quanotia.Bands.Inverter
{
    // ReSharper disable once UnusedMember.Global
    public class GoodweESInverterReader : InverterReader
    {
        /// <summary>
        /// The public constructor fixes the hardware config name to "ES". The protected overload
        /// lets a subclass pass another name and still get the same band registration.
        /// </summary>
        public GoodweESInverterReader(IInverterBridge inverterBridge) : this("ES", inverterBridge) { }

        /// <summary>
        /// Registers every band this reader queries. BandESEco is the only one set up with true, so
        /// changing a flag here changes how the bridge treats that band for every method below.
        /// </summary>
        protected GoodweESInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            InverterBridge.SetupBand<BandESA>(false);
            InverterBridge.SetupBand<BandESB>(false);
            InverterBridge.SetupBand<BandESC>(false);
            InverterBridge.SetupBand<BandESD>(false);
            InverterBridge.SetupBand<BandESE>(false);
            InverterBridge.SetupBand<BandESF>(false);
            InverterBridge.SetupBand<BandESG>(false);
            InverterBridge.SetupBand<BandESH>(false);
            InverterBridge.SetupBand<BandESI>(false);
            InverterBridge.SetupBand<BandESJ>(false);
            InverterBridge.SetupBand<BandESEco>(true);
        }

        public override bool SupportHighVoltageBatteries() => false;

        /// <summary>
        /// The tuple holds the inverter's own clock, the frame's CreationUptime, and the frame
        /// timestamp minus the inverter clock. For example, a frame stamped 5 s after the instant
        /// the inverter reported gives a third value of 5 s.
        /// </summary>
        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            var bandESGFrame = this.InverterBridge.GetLatestFrameFor<BandESG>(true);
            // A DateTime.MinValue clock is treated as "no time reported" and becomes null, so the
            // subtraction below also yields null instead of a huge span.
            var inverterTimeUtc = bandESGFrame?.Data != null && bandESGFrame.Data?.InverterTimeUtc != DateTime.MinValue ? Instant.FromDateTimeUtc(bandESGFrame.Data.InverterTimeUtc) : (Instant?)null;
            var uptimeAtQuery = bandESGFrame?.CreationUptime;
            var eventTimeUtc = bandESGFrame?.TimestampUtc;
            // This is nullable arithmetic: a missing frame or clock makes the result null rather
            // than throwing.
            var uptimeAtEvent = eventTimeUtc - inverterTimeUtc;
            return (inverterTimeUtc, uptimeAtQuery, uptimeAtEvent);
        }

        /// <summary>
        /// Comms count as up only when both tests pass: the bridge has frames from the last 15
        /// seconds, and frames exist for bands B, C and E. Band C is looked up through IBandESC, so
        /// any implementation of that interface qualifies.
        /// </summary>
        public override bool HasInverterComms()
        {
            var bandESB = this.InverterBridge.GetLatestFrameFor<BandESB>(true);
            var bandESC = this.InverterBridge.GetLatestFrameFor<IBandESC>(true);
            var bandESE = this.InverterBridge.GetLatestFrameFor<BandESE>(true);

            bool recent = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));
            bool allBandsLoaded = bandESB != null && bandESC != null && bandESE != null;
            return recent && allBandsLoaded;
        }

        /// <summary>
        /// Band C is the only prerequisite for settings. The reason string is returned only while
        /// that band is still missing.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            var bandEsC = this.InverterBridge.GetLatestBandDataFor<IBandESC>(true);
            if (bandEsC == null)
                return (false, "No data for required Band C");
            return (true, null);
        }

        /// <summary>
        /// Returns null when band C has no data yet or when the register value can't be decoded
        /// into a power factor.
        /// </summary>
        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            var bandEsC = this.InverterBridge.GetLatestBandDataFor<IBandESC>(true);
            var rpControlValue = bandEsC == null ? null : ExtractGoodwePowerFactorFromRPControlValue(bandEsC.RPControlPara);
            return rpControlValue;
        }

        /// <summary>
        /// Every field is stamped with the band C frame's CreationUptime, so consumers can judge
        /// how old each setting is.
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            var frame = this.InverterBridge.GetLatestFrameFor<IBandESC>(true);
            // With no band C frame, every field is left at its default, including the ones that
            // would otherwise come from the register.
            if (frame == null)
                return new InverterEnvironmentSettings (
                    safetyCountry: default,
                    isShadowScanEnabled: default,
                    siteExportLimitW: default,
                    doesSiteRequireExportLimit: default,
                    siteExportLimitType: default,
                    powerFactor: default,
                    battOfflineSOCUnderMin0to1: default,
                    upsStdVoltType: default);

            var data = frame.Data;
            var creationUptime = frame.CreationUptime;
            
            // A register value that can't be decoded gives null, which becomes a default
            // powerFactor instead of a timestamped zero.
            var gridRPControlPowerFactor = ExtractGoodwePowerFactorFromRPControlValue(data.RPControlPara);
            
            return new InverterEnvironmentSettings (
                safetyCountry: TimestampedDataBuilder.FromValue(data.SafetyCountry, creationUptime),
                isShadowScanEnabled: TimestampedDataBuilder.FromValue(data.EnableMPPT4Shadow, creationUptime),
                siteExportLimitW: TimestampedDataBuilder.FromValue(data.FeedPowerPara, creationUptime),
                doesSiteRequireExportLimit: TimestampedDataBuilder.FromValue(data.FeedPowerEnable, creationUptime),
                siteExportLimitType: default, // Not found on GoodWe ES Inverters
                powerFactor: gridRPControlPowerFactor == null ? default(TimestampedData<decimal>?) : TimestampedDataBuilder.FromValue(gridRPControlPowerFactor.Value, creationUptime), 
                battOfflineSOCUnderMin0to1: TimestampedDataBuilder.FromValue(data.BattOfflineSOCUnderMin0to1, creationUptime),
                upsStdVoltType: TimestampedDataBuilder.FromValue(data.UpsStdVoltType, creationUptime));
        }

        /// <summary>
        /// Battery data counts as loaded only when both band B and band C data are present.
        /// </summary>
        public override bool HasRequiredBatteryDataLoaded()
        {
            var bandESB = this.InverterBridge.GetLatestBandDataFor<BandESB>(true);
            var bandESC = this.InverterBridge.GetLatestBandDataFor<IBandESC>(true);
            return bandESB != null && bandESC != null;
        }

        public override bool IsGridDisconnected()
        {
            //On AC outage, gridMode may briefly show fault before correcting to a wait mode
            //most AC tripped errors show under grid trip, but not always, so need both band B in general checks and a specific check in the fault test

            var bandESB = this.InverterBridge.GetLatestBandDataFor<BandESB>(true);

            // Missing band B data makes both flags false, so the method reports "on grid" until B
            // arrives.
            var gridInFaultMode = bandESB != null && (bandESB.GridMode == GridMode.Fault);
            var gridModeIs0 = bandESB != null && bandESB.GridMode == GridMode.Loss;

            var isOffGrid = bandESB != null && (gridModeIs0 || gridInFaultMode);
            return isOffGrid;
        }

        /// <summary>
        /// Reports a fault when the band B ErrorMessage has any of the four bits 4, 6, 10 or 18
        /// set. It returns false when band B is absent.
        /// </summary>
        public override bool HasGroundFault()
        {
            bool hasFault = false;
            
            // Mask of the error bits that are tested. For example, ErrorMessage 0x10 (bit 4) gives
            // a fault, while 0x20 (bit 5) does not.
            const uint goodWeTrippedButOnGridErrorVoltageFrequencyBad = 0b0000_0000_0000_0100_0000_0100_0101_0000;
            var bandESB = this.InverterBridge.GetLatestBandDataFor<BandESB>(true);
            if (bandESB != null)
            {
                if (((uint)bandESB.ErrorMessage & goodWeTrippedButOnGridErrorVoltageFrequencyBad) != 0)
                {
                    hasFault = true;
                }
            }

            return hasFault;
        }

        /// <summary>
        /// The return type is nullable, yet a missing band C or a null period is turned into zero
        /// minutes rather than null.
        /// </summary>
        public override TimeSpan? GetBatteryActivePeriod() => this.InverterBridge.GetLatestBandDataFor<IBandESC>(true)?.BatActivePeriod ?? TimeSpan.FromMinutes(0);

        public override bool HasKeepBatteryVoltageOn()
        {
            var bandEsC = this.InverterBridge.GetLatestBandDataFor<IBandESC>(true);
            // With no band C data, this reports true rather than false.
            return bandEsC?.DCVoltOutput ?? true; //documentation says default on
        }

        /// <summary>
        /// Only the Discharging work mode counts. Any other mode, or a missing band B, gives false.
        /// </summary>
        public override bool IsBatteryDischarging()
        {
            var bandEsB = this.InverterBridge.GetLatestBandDataFor<BandESB>(true);
            return bandEsB != null && bandEsB.BatteryWorkMode == BattMode.Discharging;
        }

        /// <summary>
        /// Builds a new dictionary on every call. Each key pairs a setting name with its register
        /// address in hex. Each entry names the band property it maps to, the default written as
        /// text, how that text is typed, and whether it is kept Synchronised or applied OneTime.
        /// Some keys differ from their property names, such as BackupStartDly mapping to
        /// BackupStartDelayMinutes. The battery offline SOC default of 0.01 is a fraction, meaning
        /// 1%.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired> GetRawInverterDefaults() =>
            new Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired>
            {
                ["LowestFeedingPVVoltage (0x0000)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.LowestFeedingPVVoltage",
                    "150.0", 
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["ReconnectTime (0x0001)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.ReconnectTime",
                    "00:01:00",
                    ManagedInverterSettings.InverterSettingValueType.TimeSpan,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["LowLimitGridVoltage (0x0002)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.LowLimitGridVoltage",
                    "180.0",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["HighLimitGridVoltage (0x0003)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.HighLimitGridVoltage",
                    "265.0",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["LowLimitGridFrequency (0x0004)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.LowLimitGridFrequency",
                    "47.0",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["HighLimitGridFreqency (0x0005)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESH.HighLimitGridFreqency",
                    "52.0",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["BackUpEnable (0x0556)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.BackUpEnable",
                    "true",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["AutoStartBackup (0x0568)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.AutoStartBackup",
                    "true",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["StopSocProtect (0x0569)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.StopSocProtect",
                    "false",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["DCVoltOutput (0x056A)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.DCVoltOutput",
                    "false",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["BackupStartDly (0x0597)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.BackupStartDelayMinutes",
                    "10",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["RecoverTimeEE (0x0598)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.RecoverTimeEE",
                    "16",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
                    
                ["BattOfflineSOCUnderMin (0x05A1)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.BattOfflineSOCUnderMin0to1",
                    "0.01", // Fraction of (0 to 1)
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["BatBMSCurrLmtCoff (0x059B)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.BatBMSCurrLmtCoff",
                    "1",
                    ManagedInverterSettings.InverterSettingValueType.Numeric,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["OnlyNightDischarge (0x05A2)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESC.OnlyNightDischarge",
                    "false",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.Synchronised),
                    
                ["ClrAllEcoEnable (0x0700)"] = ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                    "BandESEco.ClrAllEcoEnable",
                    "true",
                    ManagedInverterSettings.InverterSettingValueType.Boolean,
                    ManagedInverterSettings.InverterSettingExecutionType.OneTime),
            };
            
        /// <summary>
        /// Decides whether the backup circuit is live from band B's VLoad through
        /// GridStateHelper.IsActiveAustralia. It returns null, not false, when band B is absent.
        /// </summary>
        public override bool? IsAnyBackupCircuitActiveVeryRecently()
        {
            var bandESB = InverterBridge.GetLatestBandDataFor<BandESB>(false);
            if (bandESB == null) return null;

            var backupCircuitIsOn = GridStateHelper.IsActiveAustralia(bandESB.VLoad);
            return backupCircuitIsOn;
        }

        /// <summary>
        /// Pairs the band B frame's CreationUptime with its backup load power, so callers know when
        /// the reading was taken.
        /// </summary>
        public override (Duration, Watt)? GetTotalBackupCircuitPower()
        {
            var telemetryFrame = InverterBridge.GetLatestFrameFor<BandESB>(false);
            if (telemetryFrame == null) return null;
            return (telemetryFrame.CreationUptime, telemetryFrame.Data.BackupLoadPower);
        }

        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            var telemetryFrame = this.InverterBridge.GetLatestFrameFor<BandESB>(false);
            if (telemetryFrame == null) return null;
            // Total PV power is the sum of the three string powers. For example, 1200 W + 800 W +
            // 0 W gives 2000 W.
            var value =  telemetryFrame.Data.Ppv1 + telemetryFrame.Data.Ppv2 + telemetryFrame.Data.Ppv3;
            return (telemetryFrame.CreationUptime, value);
        }

        /// <summary>
        /// Returns true if at least one of the three PV inputs reports Working. It returns null
        /// when band B is absent.
        /// </summary>
        public override bool? HasAnyPV()
        {
            var bandESB = InverterBridge.GetLatestBandDataFor<BandESB>(false);
            if (bandESB == null) return null;

            var pv1Present = bandESB.PV1Mode == PvMode.Working;
            var pv2Present = bandESB.PV2Mode == PvMode.Working;
            var pv3Present = bandESB.PV3Mode == PvMode.Working;

            return pv1Present || pv2Present || pv3Present;
        }

        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            var bandESB = InverterBridge.GetLatestBandDataFor<BandESB>(false);
            if (bandESB == null) return null;

            // The battery current's sign comes from the work mode. Discharging gives -1, and every
            // other mode, including Charging, gives +1.
            var reversal = bandESB.BatteryWorkMode switch
            {
                BattMode.Discharging => -1,
                BattMode.Charging => 1,
                _ => 1
            };
            
            // For example, an IBattery1 of 5 A gives -5 A while discharging and 5 A in any other
            // mode.
            var ampere = bandESB.IBattery1 * reversal;
            return ampere;
        }

        /// <summary>
        /// Returns null when band B has no data.
        /// </summary>
        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            var bandESB = InverterBridge.GetLatestBandDataFor<BandESB>(false);
            return bandESB?.VBattery1;
        }

        /// <summary>
        /// Fixed answer for this model; no band data is read.
        /// </summary>
        public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

        /// <summary>
        /// Fixed answer listing AC, battery and PV as sources, whatever the current readings are.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV;
            
        public override bool CanPossiblyChargeBatteries()
        {
            //Treating all these states as "possible"
            //  Wait = 0x00,
            //  SelfTest = 0x01,
            //  On = 0x02,
            //  Fault = 0x04,
            //  Flash = 0x08,
            //  Checking = 0x10,
            //  EmsUpgrading = 0x20,
            //  InitMine = 0x40
            var workMode = this.InverterBridge.GetLatestBandDataFor<BandESB>(false)?.WorkMode;
            // Only a Fault work mode or missing band B data rules out charging. Every other mode,
            // including the ones listed above, counts as possible.
            var result = workMode switch
            {
                InverterWorkMode.Fault => false,
                null => false,
                _ => true
            };
            return result;
        }

        /// <summary>
        /// Shared by GetGoodwePowerFactorFromRPControlValue and GetInverterEnvironmentSettings. The
        /// null-conditional call turns a register value that FromGoodWeRPControlParaRegisterValue
        /// can't map into null. A mapped value comes back as a decimal in the range -1 to 1.
        /// </summary>
        protected internal static decimal? ExtractGoodwePowerFactorFromRPControlValue(short rPControlPara)
        {
            var fromRpControlPara = GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(rPControlPara)?.AsDecimalMinus1To1();
            return fromRpControlPara;
        }
    }
}
