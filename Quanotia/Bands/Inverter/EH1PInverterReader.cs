/*
 * Answers an inverter reader's status questions for one inverter model by reading band frames and
 * data that the inverter bridge holds, through the base InverterReader overrides. Most answers are
 * fixed values such as null, false, an empty dictionary or a "Not Implemented" reason. A few look
 * at the bridge's latest data: the comms check, grid state, ground-fault bits and summed PV power.
 * The only state is the bridge passed to the base constructor, so every call reads whatever the
 * bridge last received.
 */
using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Extensions;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter
{
    public class EH1PInverterReader : InverterReader
    {
        /// <summary>
        /// Uses "EH1P" as the hardware config name. The protected overload lets a derived reader
        /// pass its own name with the same bridge.
        /// </summary>
        public EH1PInverterReader(IInverterBridge inverterBridge)
            :
            this("EH1P", inverterBridge)
        {
        }

        protected EH1PInverterReader(string hardwareConfigName, IInverterBridge inverterBridge)
            :
            base(hardwareConfigName, inverterBridge)
        {
        }

        public override bool SupportHighVoltageBatteries()
        {
            return false;
        }

        /// <summary>
        /// Reports no inverter clock or latency data: all three parts of the tuple are null.
        /// </summary>
        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            return (null, null, null);
        }
        
        public override bool HasInverterComms()
        {
            var masterUnitFrame = InverterBridge.GetLatestFrameFor<BandEH1PInverterAC>();
            var hasRecentFrames = InverterBridge.HasRecentFrames(Duration.FromSeconds(70));
            // Comms count only when the bridge has any frame from the last 70 seconds and an AC
            // frame exists. Because != binds tighter than &, this reads hasRecentFrames &
            // (masterUnitFrame != null).
            var result = hasRecentFrames & masterUnitFrame != null;
            return result;
        }


        /// <summary>
        /// Always reports not ready, so callers waiting for readiness get the "Not Implemented"
        /// reason.
        /// </summary>
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            return (false, "Not Implemented");
        }

        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            return null;
        }

        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            TimestampedData<Country>? country = null;
            TimestampedData<bool>? isShadowScanEnabled = null;


            TimestampedData<bool>? doesSiteRequireExportLimit = null;


            TimestampedData<Watt>? siteExportLimitW = null;


            TimestampedData<GoodWeSiteExportLimitType>? siteExportLimitType = null;


            TimestampedData<decimal>? powerFactor = null;


            TimestampedData<decimal>? battOfflineSOCUnderMin0to1 = null;


            TimestampedData<UpsStdVoltType>? upsStdVoltType = null;

            // Every setting is null, so callers get an environment-settings object with no known
            // values.
            return new InverterEnvironmentSettings(country, isShadowScanEnabled, siteExportLimitW, doesSiteRequireExportLimit, siteExportLimitType, powerFactor,
                                                   battOfflineSOCUnderMin0to1, upsStdVoltType);
        }

        public override bool HasRequiredBatteryDataLoaded()
        {
            var runningData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();
            IBandESC? settingsData = null;
            return runningData != null && settingsData is not null;
        }


        public override bool IsGridDisconnected()
        {
            var runningData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();
            // Loss gives true, OK gives false, and any other mode gives true only for Fault. With
            // no running data, GridMode is null and the result is false.
            return runningData is { GridMode: GridMode.Loss }
                     ? true
                     : runningData?.GridMode == GridMode.OK
                         ? false
                         : runningData?.GridMode == GridMode.Fault;
        }

        public override bool HasGroundFault()
        {
            var result = false;
            const uint relayFaultCheckMask = 0b1000000010001010000;

            var runningData = InverterBridge.GetLatestBandDataFor<BandESGInverterRunningData>();
            // True when any bit of the error word is also set in the mask. With no running data,
            // the result is false.
            if (runningData != null && ((uint)runningData.ErrorMessage & relayFaultCheckMask) != 0)
            {
                result = true;
            }

            return result;
        }

        public override TimeSpan? GetBatteryActivePeriod()
        {
            return null;
        }

        public override bool HasKeepBatteryVoltageOn()
        {
            return false;
        }

        public override bool IsBatteryDischarging()
        {
            return false;
        }

        public override Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            return new Dictionary<string, ManagedInverterSettingDesired>();
        }

        public override bool? IsAnyBackupCircuitActiveVeryRecently()
        {
            return null;
        }

        public override (Duration, Watt)? GetTotalBackupCircuitPower()
        {
            return null;
        }

        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            var frame = InverterBridge.GetLatestFrameFor<BandESGInverterRunningData>(false);
            if (frame == null)
            {
                return null;
            }

            // Adds the three PV input powers from one frame, so 1000 W + 500 W + 0 W reports 1500
            // W. The frame's creation uptime is paired with that sum.
            var power = frame.Data.Ppv1 + frame.Data.Ppv2 + frame.Data.Ppv3;
            return (frame.CreationUptime, power);
        }

        public override bool? HasAnyPV()
        {
            return null;
        }

        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            return null;
        }

        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            return null;
        }

        /// <summary>
        /// Always assumes the device may be on a backup circuit.
        /// </summary>
        public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

        /// <summary>
        /// Lists grid AC, battery and PV as possible sources, even though
        /// CanPossiblyChargeBatteries returns false.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() =>
            InverterEnergySources.AC | InverterEnergySources.Battery | InverterEnergySources.PV;

        public override bool CanPossiblyChargeBatteries()
        {
            return false;
        }

        protected internal static decimal? ExtractGoodwePowerFactorFromRPControlValue(short rPControlPara)
        {
            // Converts the raw register value with the GoodWePowerFactor helper and returns its
            // decimal form. A null result from that conversion passes through as null.
            return GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(rPControlPara)?.AsDecimalMinus1To1();
        }
    }
}
