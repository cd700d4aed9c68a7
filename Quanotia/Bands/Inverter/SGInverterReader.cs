/*
 * Adapts the generic inverter reader to SG hardware, which exposes grid-side data but no battery
 * or backup-circuit data. The constructor registers the SG band types with the inverter bridge,
 * and only two checks read live data from it: communication presence and ground-fault detection,
 * both using the latest inverter data band. Every other override returns a fixed answer (false,
 * null, true, empty or a fixed flag set), so callers get a constant, non-battery view of this
 * hardware regardless of what the bridge has received.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NodaTime.TimeZones;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;
using NodaTime;
using NodaTime.Extensions;
using Watt = Quanotia.Units.Watt;

namespace Quanotia.Bands.Inverter
{
    #region Core

    
    /// <inheritdoc />
    public class SGInverterReader : InverterReader
    {
        /// <inheritdoc />
        public SGInverterReader(IInverterBridge inverterBridge)
            : this("SG", inverterBridge)
        {
        }

        /// <inheritdoc />
        protected SGInverterReader(string hardwareConfigName, IInverterBridge inverterBridge)
            : base(hardwareConfigName, inverterBridge)
        {
            // Both constructors reach this body, because the public one delegates here with the
            // name "SG", so a subclass passing its own hardware config name still gets all eleven
            // bands registered. Each is set up with writeOnlyBand set to true.
            InverterBridge.SetupBand<BandSGEMSStatus>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterData>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGMeterData>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterIsolation>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterPowerSystem>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterAnalytics>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterBooleans>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterVRT>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterRebootReason>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGInverterWarningInfo>(writeOnlyBand: true);
            InverterBridge.SetupBand<BandSGMeterCommsStats>(writeOnlyBand: true);
        }

        /// <summary>
        /// Checks if inverter reader could or should support high voltage batteries/whether firmware supports it.
        /// </summary>
        public override bool SupportHighVoltageBatteries()
        {
            return false; // SG is a low voltage inverter
        }

        /// <summary>
        /// Retrieve SGReader specific inverter time and offset for MP syncing.
        /// </summary>
        public override (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData()
        {
            // All three parts are null, so callers get no inverter clock or latency values to sync
            // against from this reader.
            return (null, null, null);
        }

        /// <inheritdoc />
        public override bool HasInverterComms()
        {
            // Communication is judged only by whether any inverter data frame is available; no
            // other band is consulted.
            var inverterDataFrame = InverterBridge.GetLatestFrameFor<BandSGInverterData>(true);
            return inverterDataFrame != null;
        }

        ///<inheritdoc />
        public override (bool Ready, string WaitingReason) IsReadyForSettings()
        {
            return (true, null);
        }

        /// <summary>
        /// For inverters that support RRCR FM21 synamics, the meter needs to know the power facror being sent to the inverter. 
        /// </summary>
        public override decimal? GetGoodwePowerFactorFromRPControlValue()
        {
            return null;
        }

        /// <summary>
        /// Get the Inverter Environment Settings from inverter
        /// </summary>
        public override InverterEnvironmentSettings GetInverterEnvironmentSettings()
        {
            // Every setting starts null and none is ever assigned, so the returned object carries
            // no safety country, export limit, power factor or UPS voltage type. Callers must
            // treat each of these as unknown for this reader.
            TimestampedData<Country>? country = null;
            TimestampedData<bool>? isShadowScanEnabled = null;
            TimestampedData<Watt>? siteExportLimitW = null;
            TimestampedData<bool>? doesSiteRequireExportLimit = null;
            TimestampedData<GoodWeSiteExportLimitType>? siteExportLimitType = null;
            TimestampedData<decimal>? powerFactor = null;
            TimestampedData<decimal>? battOfflineSOCUnderMin0to1 = null;
            TimestampedData<UpsStdVoltType>? upsStdVoltType = null;
            var environmentSettings = new InverterEnvironmentSettings(
                safetyCountry: country,
                isShadowScanEnabled: isShadowScanEnabled,
                siteExportLimitW: siteExportLimitW,
                doesSiteRequireExportLimit: doesSiteRequireExportLimit,
                siteExportLimitType: siteExportLimitType,
                powerFactor: powerFactor,
                battOfflineSOCUnderMin0to1: battOfflineSOCUnderMin0to1,
                upsStdVoltType: upsStdVoltType);
            return environmentSettings;
        }

        /// <inheritdoc />
        public override bool HasRequiredBatteryDataLoaded()
        {
            return false;
        }

        /// <inheritdoc />
        public override bool IsGridDisconnected()
        {
            return false;
        }

        ///<inheritdoc />
        public override bool HasGroundFault()
        {
            // When no inverter data band has arrived yet, the method reports no ground fault
            // rather than an unknown state, so a missing band and a healthy inverter look the same
            // to callers.
            var dataBand = InverterBridge.GetLatestBandDataFor<BandSGInverterData>();
            if (dataBand == null)
            {
                return false;
            }
            // HasFlag tests each named bit on its own, so the error code counts if either the
            // leakage-current bit or the GFCI bit is set, whatever other bits are present. For
            // example, an error code with only GFCI set gives true here.
            var hasErrorcodeGroundFault = dataBand.ErrorCode.HasFlag(SGErrorCode.LeakageCurrentAbnormal)
                                          || dataBand.ErrorCode.HasFlag(SGErrorCode.GFCI);
            // The warning code is checked separately, so a PV insulation warning alone is enough
            // to report a ground fault even when the error code is clear.
            var hasWarningCodeGroundFault = dataBand.WarningCode.HasFlag(SGWarningCode.PVInsulationAbnormal);

            return hasErrorcodeGroundFault || hasWarningCodeGroundFault;
        }

        /// <inheritdoc />
        public override TimeSpan? GetBatteryActivePeriod()
        {
            return null;
        }

        /// <summary>
        /// Some Inverters do not allow discharge below 12.5V in battery. Certain sales agreements require that these power 
        /// points are still available. This defines whether the batteryKeepOn is runnning. 
        /// </summary>
        /// <returns></returns>
        public override bool HasKeepBatteryVoltageOn()
        {
            return false;
        }

        /// <inheritdoc />
        public override bool IsBatteryDischarging()
        {
            return false;
        }

        /// <inheritdoc />
        public override System.Collections.Generic.Dictionary<string, ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            // A new empty dictionary is built on each call, so a caller that adds entries does not
            // change what later callers receive.
            return new System.Collections.Generic.Dictionary<string, ManagedInverterSettingDesired>();
        }

        /// <inheritdoc />
        public override bool? IsAnyBackupCircuitActiveVeryRecently()
        {
            return null;
        }

        /// <inheritdoc />
        public override (Duration, Watt)? GetTotalBackupCircuitPower()
        {
            return null;
        }

        /// <inheritdoc />
        public override (Duration, Watt)? GetTotalPVGenerationPower()
        {
            return null;
        }

        /// <inheritdoc />
        public override bool? HasAnyPV()
        {
            // Unlike most queries here, this returns a definite true rather than null, so callers
            // never see PV presence as unknown.
            return true;
        }

        /// <inheritdoc />
        public override Ampere? GetBatteryCurrentPositiveIsCharging()
        {
            return null;
        }

        /// <inheritdoc />
        public override Volt? GetBatteryVoltageMeasuredByInverter()
        {
            return null;
        }

        /// <inheritdoc />
        public override bool IsOuijaPotentiallyOnBackupCircuit()
        {
            return false;
        }

        /// <inheritdoc />
        public override InverterEnergySources GetPossibleEnergySources()
        {
            // The flags combine only AC and PV; no battery source is included, which matches the
            // false answer from CanPossiblyChargeBatteries.
            return InverterEnergySources.AC | InverterEnergySources.PV;
        }

        /// <summary>
        /// Clarifies if inverter can possibly charge batteries
        /// </summary>
        public override bool CanPossiblyChargeBatteries()
        {
            return false; // fixed export models/ some models exports batt power
        }
    }

    #endregion
}
