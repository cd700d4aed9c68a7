/*
 * Reads the state of a hybrid inverter from an IInverterBridge by registering bands A to K for
 * reading and then answering each query from the latest data held for the bands it needs. Most
 * methods call either GetLatestFrameFor, whose frame carries Data plus CreationUptime and
 * TimestampUtc, or GetLatestBandDataFor, which returns the decoded band alone. Some queries pass
 * includeStale: true so they can still answer from older frames, while the others rely on whatever
 * the bridge returns by default. The constructor must run before any query, since a band that was
 * never set up has no frames to return. GetRawInverterDefaults builds a fixed table of default
 * settings for the managed-settings code.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Units;
using Quanotia.Utils;
using Quanotia.Contracts.Telemetry.Enums;
using TimeZoneConverter;

namespace Quanotia.Bands.Inverter
{
    public class GoodweETInverterReader : InverterReader
    {
        /// <summary>
        /// Public entry point: fixes the hardware config name to "ET" and hands it with the bridge
        /// to the protected constructor.
        /// </summary>
        public GoodweETInverterReader(IInverterBridge inverterBridge) : this("ET", inverterBridge)
        {
        }
        /// <summary>
        /// Subclasses can pass their own hardware config name and still get the same eleven bands
        /// registered on the shared bridge.
        /// </summary>
        protected GoodweETInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            // Every band is registered as a read band, not write-only, so HasReadAllKnownBands
            // waits for each of them.
            InverterBridge.SetupBand<BandETA>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETB>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETC>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETD>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETE>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETF>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETG>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETH>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETI>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETJ>(writeOnlyBand: false);
            InverterBridge.SetupBand<BandETK>(writeOnlyBand: false);
        }

        /// <summary>
        /// Unconditionally reports support, without looking at any band data.
        /// </summary>
        public override bool SupportHighVoltageBatteries()
        {
            return true;
        }

        /// <summary>
        /// Takes the inverter's RTC clock from the latest band B frame and returns it together with
        /// that frame's CreationUptime and the frame timestamp minus the RTC time; every element is
        /// null when no band B frame exists.
        /// </summary>
        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            var latestFrame = InverterBridge.GetLatestFrameFor<BandETB>();

            // Wraps RTCTime as a NodaTime Instant; with no frame or no data the inverter time
            // stays null.
            var inverterTime = latestFrame?.Data?.RTCTime == null ? (Instant?)null : Instant.FromDateTimeUtc(latestFrame.Data.RTCTime);

            var creationUptime = latestFrame == null ? (Duration?) null : latestFrame.CreationUptime;

            var frameTimestampUtc = latestFrame == null ? (Instant?)null : latestFrame.TimestampUtc;

            // Subtracting nullable Instants gives a nullable Duration that is null if either side
            // is null; for example, a frame stamped 5 s after the RTC value gives +5 s.
            var deltaTime = frameTimestampUtc - inverterTime;

            return (inverterTime,creationUptime, deltaTime);
        }

        /// <summary>
        /// Counts as having comms only when the bridge saw some frame in the last 15 s and a latest
        /// frame exists for each of bands B, C, D, E, F, G and I.
        /// </summary>
        public override bool HasInverterComms()
        {
            // At least B,C,D,E,F,G,I
            var frameB = InverterBridge.GetLatestFrameFor<BandETB>();

            // At least A,B <- not needed for this method as those items are not used
            var frameC = InverterBridge.GetLatestFrameFor<IBandETC>();

            // A,B,C,D,E
            var frameD = InverterBridge.GetLatestFrameFor<BandETD>();

            // B,C,D                <D Required            
            var frameE = InverterBridge.GetLatestFrameFor<BandETE>();

            // A,B,C,D,E            <E Required
            var frameF = InverterBridge.GetLatestFrameFor<BandETF>();

            // At least B,E,H, I    <G Required...        
            var frameG = InverterBridge.GetLatestFrameFor<BandETG>();          
            
            var frameH = InverterBridge.GetLatestFrameFor<BandETI>();
            // This freshness test covers the bridge as a whole, not any single band, so one recent
            // band satisfies it.
            var hasRecentData = InverterBridge.HasRecentFrames(Duration.FromSeconds(15));

            var stateB = frameB != null;
            var stateC = frameC != null;
            var stateD = frameD != null;
            var stateE = frameE != null;
            var stateF = frameF != null;
            var stateG = frameG != null;
            var stateH = frameH != null;

            // Non-short-circuit & gives the same result as && here because every operand is
            // already a computed bool.
            var result = hasRecentData & stateB & stateC & stateD & stateE & stateF & stateG & stateH;

            return result;
        }

        /// <summary>
        /// Ready for settings only when decoded data exists for bands B, E, G and I; otherwise
        /// returns false with a fixed waiting message.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>();
            var frameE = InverterBridge.GetLatestBandDataFor<BandETE>();
            var frameG = InverterBridge.GetLatestBandDataFor<BandETG>();
            var frameI = InverterBridge.GetLatestBandDataFor<BandETI>();

            var result = frameB !=null && frameE != null && frameG != null && frameI !=null;

            if (!result)
            {
                return (false,"No data for required bands B,E,H, and I");
            }

            // A null reason accompanies success, so callers should read WaitingReason only when
            // Ready is false.
            return (true, null);
        }


        /// <summary>
        /// Returns band G's FixedPowerFactor as is, or null when band G has no data yet.
        /// </summary>
        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            var frame = InverterBridge.GetLatestBandDataFor<BandETG>();
            return frame?.FixedPowerFactor;
        }

        /// <summary>
        /// Collects eight environment values from bands B, E, I, F and G, each stamped with the
        /// CreationUptime of the frame it came from.
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {

            // B,E,I,F,G
            var frameB = InverterBridge.GetLatestFrameFor<BandETB>();

            // B,C,D                <D Required            
            var frameE = InverterBridge.GetLatestFrameFor<BandETE>();

            // B,D     <I Required            
            var frameI = InverterBridge.GetLatestFrameFor<BandETI>();

            // A,B,C,D,E            <E Required
            var frameF = InverterBridge.GetLatestFrameFor<BandETF>();

            // At least B,E,H, I    <G Required...        
            var frameG = InverterBridge.GetLatestFrameFor<BandETG>();

            // Arguments are positional, so their order must match the InverterEnvironmentSettings
            // constructor; a missing frame leaves its slots null, and the fifth slot is always
            // null.
            var result = new InverterEnvironmentSettings(
                frameB == null ? null : TimestampedDataBuilder.FromValue(frameB.Data.SafetyCountry, frameB.CreationUptime),
                frameE == null ? null : TimestampedDataBuilder.FromValue(frameE.Data.EnableMPPT4Shadow, frameE.CreationUptime),
                frameI == null ? null : TimestampedDataBuilder.FromValue(frameI.Data.FeedPowerPara, frameI.CreationUptime),
                frameI == null ? null : TimestampedDataBuilder.FromValue(frameI.Data.FeedPowerEnable, frameI.CreationUptime),
                null,  //Not Supported with ET Protocol
                frameG == null ? null : TimestampedDataBuilder.FromValue(frameG.Data.FixedPowerFactor, frameG.CreationUptime),
                frameF == null ? null : TimestampedDataBuilder.FromValue(frameF.Data.BattOfflineSOCUnderMin, frameF.CreationUptime),
                frameE == null ? null : TimestampedDataBuilder.FromValue(frameE.Data.UpsStdVoltType, frameE.CreationUptime)
            );
            return result;
        }

        public override bool HasRequiredBatteryDataLoaded()
        {
            // B,D,I
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>();
            var frameD = InverterBridge.GetLatestBandDataFor<BandETD>();
            var frameI = InverterBridge.GetLatestBandDataFor<BandETI>();

            return frameB != null && frameD != null && frameI != null;
        }

        /// <summary>
        /// Reports disconnection when band B's GridMode is Loss or Fault; with no band B data it
        /// reports false, meaning still connected.
        /// </summary>
        public override bool IsGridDisconnected()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>();
            if (frameB == null) return false;

            return (frameB.GridMode == Quanotia.Contracts.Telemetry.GridMode.Loss || (frameB?.GridMode == Quanotia.Contracts.Telemetry.GridMode.Fault));
        }

        /// <summary>
        /// Flags a ground fault when band B's ErrorMessage has any bit in common with the mask;
        /// with no band B data the result stays false.
        /// </summary>
        public override bool HasGroundFault()
        {
            var result = false;
            // Only the bits set in this mask count; an error word whose set bits all lie outside
            // it ANDs to 0 and gives false.
            uint errorMessageMask = 0x00040450;
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>();

            if (frameB != null)
            {
                if (((uint)frameB.ErrorMessage & errorMessageMask) != 0)
                {
                    result = true;
                }
            }

            return result;
        }

        public override TimeSpan? GetBatteryActivePeriod()
        {
            // This info is no longer available via the LAN interface.
            return null;
        }

        public override bool HasKeepBatteryVoltageOn()
        {
            var frameI = InverterBridge.GetLatestBandDataFor<BandETI>();
            return (frameI?.DCVoltOutputKeepBattVoltOn ?? true);
        }

        /// <summary>
        /// True only when band B data exists and its BatteryMode is Discharging; any other mode or
        /// no data gives false.
        /// </summary>
        public override bool IsBatteryDischarging()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>();
            return (frameB != null) && (frameB.BatteryMode == Quanotia.Contracts.Telemetry.BattMode.Discharging);
        }


        /// <summary>
        /// Builds a new dictionary on every call, keyed by setting name with its register address
        /// in parentheses; each value names the band field it maps to, a default written as a
        /// string, how to read that string, and when to apply it.
        /// </summary>
        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            var result = new Dictionary<string, ManagedInverterSettingDesired>();

            // Dictionary.Add throws on a repeated key, so every label added here must be unique.
            result.Add("RS485ModbusBaudrate (0xB04C)"
                , ManagedInverterSetting.BuildInverterDefault("BandETK.RS485ModbusBaudrate", "9600", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised));

            result.Add("IsoLimit (0xB0BD)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.IsoLimit", "10000", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised));

            result.Add("LVRT (0xB0BE)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.LVRT", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            result.Add("Islanding (0xB0BF)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.Islanding", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            result.Add("LowestFeedingVoltageofPV (0xB0C2)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.LowestFeedingVoltageofPV", "210.0", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised));

            result.Add("BackUpEnable (0xB0C4)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.BackUpEnable", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            // Unlike its neighbours, this entry uses the StartUp execution type rather than
            // Synchronised.
            result.Add("AutoStartBackup (0xB0C5)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.AutoStartBackup", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.StartUp));

            // TimeSpan defaults use the hh:mm:ss form, so "00:10:00" means ten minutes.
            result.Add("BackupStartDly (0xB0C8)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.BackupStartDly", "00:10:00", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised));

            result.Add("Backupoverloaddelay (0xB0CC)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.Backupoverloaddelay", "00:00:01", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised));

            result.Add("ThreePhaseUnbalancedoutput (0xB0D0)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.ThreePhaseUnbalancedoutput", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            result.Add("HighImpMode (0xB0D2)"
                , ManagedInverterSetting.BuildInverterDefault("BandETE.HighImpMode", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));


            // OneTime entries differ from the Synchronised ones around them only in their
            // execution type.
            result.Add("DREDcmd (0xB79F)"
                , ManagedInverterSetting.BuildInverterDefault("BandETH.DREDcmd", "0", InverterSettingValueType.Numeric, InverterSettingExecutionType.OneTime));

            result.Add("DredOffGridCheck (0xB7A2)"
                , ManagedInverterSetting.BuildInverterDefault("BandETH.DredOffGridCheck", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));


            result.Add("StopSocProtect (0xB98C)"
                , ManagedInverterSetting.BuildInverterDefault("BandETI.StopSocProtect", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            result.Add("DCVoltOutputKeepBattVoltOn (0xB992)"
                , ManagedInverterSetting.BuildInverterDefault("BandETI.DCVoltOutputKeepBattVoltOn", "false", InverterSettingValueType.Boolean, InverterSettingExecutionType.Synchronised));

            result.Add("BatBMSCurrLmtCoff (0xB999)"
                , ManagedInverterSetting.BuildInverterDefault("BandETI.BatBMSCurrLmtCoff", "1", InverterSettingValueType.Numeric, InverterSettingExecutionType.Synchronised));

            result.Add("BMSProtocolCode (0xB99A)"
                , ManagedInverterSetting.BuildInverterDefault("BandETI.BMSProtocolCode", "EMSBattery", InverterSettingValueType.Enum, InverterSettingExecutionType.Synchronised));

            result.Add("ClearAllEconomicData (0xB9AD)"
                , ManagedInverterSetting.BuildInverterDefault("BandETI.ClearAllEconomicData", "true", InverterSettingValueType.Boolean, InverterSettingExecutionType.OneTime));

            result.Add("BattSOCUnderMin (0xB12C)"
                , ManagedInverterSetting.BuildInverterDefault("BandETF.BattSOCUnderMin", "0.2", InverterSettingValueType.Numeric, InverterSettingExecutionType.OneTime));

            result.Add("BattOfflineSOCUnderMin (0xB12E)"
                , ManagedInverterSetting.BuildInverterDefault("BandETF.BattOfflineSOCUnderMin", "0.1", InverterSettingValueType.Numeric, InverterSettingExecutionType.OneTime));

            result.Add("CommsTimeout (0xB7A4)"
                , ManagedInverterSetting.BuildInverterDefault("BandETH.CommsTimeout", "00:01:30", InverterSettingValueType.TimeSpan, InverterSettingExecutionType.Synchronised));

            return result;
        }

        /// <summary>
        /// Uses possibly stale band B data and reports true if any of the three backup load
        /// voltages passes GridStateHelper.IsActiveAustralia, or null when no band B data exists at
        /// all.
        /// </summary>
        public override bool? IsAnyBackupCircuitActiveVeryRecently()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>(includeStale: true);

            return frameB == null ? (bool?)null : (GridStateHelper.IsActiveAustralia(frameB.BackUpVloadL1) || GridStateHelper.IsActiveAustralia(frameB.BackUpVloadL2) || GridStateHelper.IsActiveAustralia(frameB.BackUpVloadL3));
        }

        /// <summary>
        /// Adds the three backup phase loads, e.g. 100 W + 200 W + 0 W = 300 W, and pairs the sum
        /// with the frame's CreationUptime so callers can judge its age.
        /// </summary>
        public override (Duration, Watt)? GetTotalBackupCircuitPower()
        {
            var frameEtB = InverterBridge.GetLatestFrameFor<BandETB>(includeStale: true);
            if (frameEtB == null) return null;

            Watt buPower = frameEtB.Data.BackUpPloadL1 + frameEtB.Data.BackUpPloadL2 + frameEtB.Data.BackUpPloadL3;
            return (frameEtB.CreationUptime, buPower);
        }

        /// <summary>
        /// Sums the four PV input powers from the latest band B frame, stale or not, and returns
        /// the total with the frame's CreationUptime.
        /// </summary>
        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            var frameEtB = InverterBridge.GetLatestFrameFor<BandETB>(includeStale: true);
            if (frameEtB == null) return null;

            Watt pvPower = frameEtB.Data.Ppv1 + frameEtB.Data.Ppv2 + frameEtB.Data.Ppv3 + frameEtB.Data.Ppv4;
            return (frameEtB.CreationUptime, pvPower);
        }

        /// <summary>
        /// The conditional operator binds more loosely than ||, so the whole chain of four PV mode
        /// checks forms the non-null branch; true if any input is Working.
        /// </summary>
        public override bool? HasAnyPV()
        {
            var  frameB = InverterBridge.GetLatestBandDataFor<BandETB>(includeStale: true);

            return frameB == null ? (bool?)null : frameB.PV1Mode == Quanotia.Contracts.Telemetry.PvMode.Working || frameB.PV2Mode == Quanotia.Contracts.Telemetry.PvMode.Working || frameB.PV3Mode == Quanotia.Contracts.Telemetry.PvMode.Working || frameB.PV4Mode == Quanotia.Contracts.Telemetry.PvMode.Working;
        }

        // Prevailing Convention = Poistive when discharging
        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>(includeStale: true);
            // Negates band B's Ibattery, so a reading of 5 A comes back as -5 A; null when no band
            // B data exists.
            return frameB == null ? (Ampere?)null : frameB.Ibattery * -1;
        }
        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            var frameB = InverterBridge.GetLatestBandDataFor<BandETB>(includeStale: true);
            // Returns the inverter's own battery voltage reading unchanged, allowing stale data.
            return frameB == null ? (Volt?)null : frameB.Vbattery;
        }

        /// <summary>
        /// Fixed answer, independent of any band data.
        /// </summary>
        public override bool IsOuijaPotentiallyOnBackupCircuit() => false;

        /// <summary>
        /// Combines the AC, Battery and PV flags into one value.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV;

        public override bool CanPossiblyChargeBatteries()
        {
            // The null-conditional access makes WorkMode nullable, so a missing band B frame falls
            // into the null arm.
            return InverterBridge.GetLatestBandDataFor<BandETB>(includeStale: true)?.WorkMode switch
            {
                // No data, so it cannot be relied upon to be charging.
                null => false,
                // If in Fault mode it doesn't matter what anything else is doing...
                // it cannot be relied upon to be charging.
                Quanotia.Contracts.Telemetry.InverterETWorkMode.Fault => false,
                // Our default is true.
                // We CANNOT say for sure that the inverter is charging.. but definately possible.
                _ => true
            };

        }
    }
}
