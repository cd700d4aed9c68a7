/*
 * Reports inverter state for the HVH3P hardware configuration by reading the latest frames and
 * band data held by the shared inverter bridge from the base class. Comms status, grid
 * disconnection and PV power come from live running-data and PV frames. Most other queries return
 * fixed values: false, null, an empty dictionary or all-null environment settings.
 */
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using ManagedInverterSettings = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;
using System;
using System.Collections.Generic;

namespace Quanotia.Bands.Inverter
{
    public class HVH3PInverterReader : InverterReader
    {
        /// <summary>
        /// The public constructor fixes the hardware config name to "HVH3P". The protected overload
        /// lets a derived reader pass its own name to the base class while sharing this logic.
        /// </summary>
        public HVH3PInverterReader(IInverterBridge inverterBridge) : this("HVH3P", inverterBridge)
        {
        }

        protected HVH3PInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
        }

        public override bool SupportHighVoltageBatteries()
        {
            return false;
        }

        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            return default;
        }

        public override bool HasInverterComms()
        {
            // Comms count as present only when the bridge has seen some frame in the last 70
            // seconds and a running-data-2 frame is available. If either check fails, the result
            // is false.
            var data2 = InverterBridge.GetLatestFrameFor<BandH2InverterRunningData2>(true);
            var hasComms = InverterBridge.HasRecentFrames(Duration.FromSeconds(70));
            var hasRunningData = data2 != null;
            return hasComms && hasRunningData;
        }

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
            // Every environment field is passed as null, so callers get a settings object with no
            // known values rather than a null reference.
            return new InverterEnvironmentSettings(safetyCountry: null, isShadowScanEnabled: null, siteExportLimitW: null, doesSiteRequireExportLimit: null, siteExportLimitType: null, powerFactor: null, battOfflineSOCUnderMin0to1: null, upsStdVoltType: null);
        }

        public override bool HasRequiredBatteryDataLoaded()
        {
            var bmsData = InverterBridge.GetLatestBandDataFor<BandH2InverterRunningData2>(true);
            IBandESC? escData = null;
            var hasBmsData = bmsData != null;
            var hasEscData = escData != null;
            return hasBmsData && hasEscData;
        }

        public override bool IsGridDisconnected()
        {
            // With no running-data-1 band data, the null-conditional makes the comparison false.
            // Only an explicit OffGrid mode reports the grid as disconnected.
            var band1 = InverterBridge.GetLatestBandDataFor<BandH2InverterRunningData1>(true);
            return band1?.InverterMode == InverterWorkModeH2.OffGrid;
        }

        public override bool HasGroundFault()
        {
            var hasGroundFault = false;
            return hasGroundFault;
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

        public override Dictionary<string, ManagedInverterSettings.ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            return new();
        }

        public override bool? IsAnyBackupCircuitActiveVeryRecently() => null;

        public override (Duration, Watt)? GetTotalBackupCircuitPower() => null;

        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            // With no PV frame available, the method returns null rather than a zero reading.
            var pvData = InverterBridge.GetLatestFrameFor<BandH2InverterPVData>(false);
            if (pvData == null)
                return null;

            // The three PV string powers are summed as doubles; for example, 1200 + 800 + 0 gives
            // 2000 W. The total is paired with the frame's CreationUptime so callers know how old
            // the reading is.
            var pvWatts = pvData.Data.PV1Power.AsDouble() + pvData.Data.PV2Power.AsDouble() + pvData.Data.PV3Power.AsDouble();
            return (pvData.CreationUptime, (Watt)pvWatts);
        }

        public override bool? HasAnyPV() => null;

        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            return null;
        }

        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            return null;
        }

        public override bool IsOuijaPotentiallyOnBackupCircuit() => true;

        /// <summary>
        /// The flags are combined bitwise, so the result reports AC, battery and PV together as
        /// possible sources.
        /// </summary>
        public override InverterEnergySources GetPossibleEnergySources() => InverterEnergySources.AC|InverterEnergySources.Battery|InverterEnergySources.PV;

        public override bool CanPossiblyChargeBatteries()
        {
            return false;
        }

        protected internal static decimal? ExtractGoodwePowerFactorFromRPControlValue(short rPControlPara)
        {
            // The raw signed register is converted through GoodWePowerFactor. A null conversion
            // yields null; otherwise the factor is returned as a decimal between -1 and 1.
            var pf = GoodWePowerFactor.FromGoodWeRPControlParaRegisterValue(rPControlPara);
            return pf?.AsDecimalMinus1To1();
        }
    }
}
