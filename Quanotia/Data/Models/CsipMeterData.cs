using System;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Batteries;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Telemetry.SystemStatus;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Provides data transfer for CSIP meter.
    /// </summary>
    public class CsipMeterData
    {
        /// <summary>
        /// Creates a new instance of CsipMeterData.
        /// </summary>
        /// <param name="startEpoch"></param>
        /// <param name="endEpoch"></param>
        /// <param name="meterPhaseData"></param>
        /// <param name="isDeenergised"></param>
        /// <param name="inverterModeValue"></param>
        /// <param name="inverterEsWorkMode"></param>
        /// <param name="gridStatus"></param>
        /// <param name="pvStatus"></param>
        /// <param name="batteryStatus"></param>
        /// <param name="remainingBatteryCapacity"></param>
        /// <param name="usableBatteryCapacity"></param>
        public CsipMeterData(long startEpoch, long endEpoch, List<CsipMeterPhaseData> meterPhaseData, bool isDeenergised,
            InverterModeValue inverterModeValue, ESWorkModeValue inverterEsWorkMode, GridStatusValue gridStatus,
            PVStatusValue pvStatus, BatteryStatusValue batteryStatus, WattHour remainingBatteryCapacity,
            WattHour usableBatteryCapacity)
        {
            StartEpoch = startEpoch;
            EndEpoch = endEpoch;
            MeterPhaseData = meterPhaseData;
            IsDeenergized = isDeenergised;
            InverterModeValue = inverterModeValue;
            InverterEsWorkMode = inverterEsWorkMode;
            GridStatus = gridStatus;
            PVStatus = pvStatus;
            BatteryStatus = batteryStatus;
            RemainingBatteryCapacity = remainingBatteryCapacity;
            UsableBatteryCapacity = usableBatteryCapacity;
        }

        /// <summary>
        /// Creates a new instance of CsipMeterData using a system status snapshot.
        /// </summary>
        /// <param name="systemStatus"></param>
        /// <param name="includeBatteryStatus">If true, computes remaining battery capacity and usable battery capacity using the reader-supplied battery settings.</param>
        /// <param name="reader">The reader to supply battery settings. Only used to compute battery status. </param>
        public CsipMeterData(SystemStatus systemStatus, bool includeBatteryStatus, ICommonSettingsReader? reader)
        {
            // Builds a single-point record: start and end epoch are both the snapshot's epoch,
            // with one meter phase entry.
            if (systemStatus is null)
            {
                throw new ArgumentNullException(nameof(systemStatus));
            }

            this.StartEpoch = systemStatus.Epoch;
            this.EndEpoch = systemStatus.Epoch;

            this.MeterPhaseData = new List<CsipMeterPhaseData>();

            this.IsDeenergized = IsInverterDeenergized(systemStatus);

            // Missing sections fall back to Start, Unknown or Invalid rather than leaving the
            // statuses unset.
            InverterModeValue = systemStatus.Inverter?.InverterMode ?? InverterModeValue.Start;
            InverterEsWorkMode = systemStatus.Inverter?.ESWorkMode ?? ESWorkModeValue.Unknown;
            GridStatus = systemStatus.Grid?.Status ?? GridStatusValue.Invalid;
            PVStatus = systemStatus.PV?.Status ?? PVStatusValue.Invalid;
            BatteryStatus = systemStatus.Battery?.Status ?? BatteryStatusValue.Invalid;

            if (includeBatteryStatus)
            {
                // The reader is only needed for battery figures, so null is accepted when
                // includeBatteryStatus is false.
                if (reader is null)
                {
                    throw new ArgumentNullException(nameof(reader), "A ICommonSettingsReader must be supplied to include battery status.");
                }
                var config = GenericInverterConfiguration.FromSettings(reader);
                var be = new BatteryEnergyUtility(systemStatus, config);
                RemainingBatteryCapacity = be.EstimateBatteryEnergyIncludingReserveWh();
                UsableBatteryCapacity = be.EstimateCurrentlyAccessibleEnergyInBatteryWh(forOffgrid: false);
            }
            else
            {
                // Without battery status both capacities are zero, which is indistinguishable from
                // an empty battery.
                RemainingBatteryCapacity = 0;
                UsableBatteryCapacity = 0;
            }
            

            decimal? voltageGrid = (decimal?) systemStatus.Grid?.V;
            decimal? frequencygrid = (decimal?) systemStatus.Grid?.F;
            decimal? powerGrid = (decimal?) systemStatus.Grid?.P;
            decimal? reactivePowerGrid = systemStatus.Grid?.Q;

            // Site totals are only filled from phases when at least one total is missing; present
            // totals are never overwritten.
            if ((voltageGrid == null || frequencygrid == null || powerGrid == null || reactivePowerGrid == null) 
                && (systemStatus.Grid?.Phases?.Count ?? 0) > 0)
            {
                // Only phases with positive voltage and a power reading count. Example: phases at
                // 240 V/1500 W, 0 V/200 W and 239 V/-300 W give powerGrid 1200 and voltage 240
                // from the first.
                var activePhases = systemStatus.Grid.Phases.Where(p => p?.V > 0 && p?.P != null)?.ToList();
                if ((activePhases?.Count ?? 0) >= 1)
                {
                    voltageGrid ??= activePhases.FirstOrDefault()?.V;
                    frequencygrid ??= activePhases.FirstOrDefault()?.F;
                    // Sum skips null values, so reactive power from phases with no Q adds nothing.
                    powerGrid ??= activePhases.Sum(p=>p.P);
                    reactivePowerGrid ??= activePhases.Sum(p=>p.Q);
                }
            }

            decimal? derRealPower = (decimal?) systemStatus.Inverter?.InverterP;
            decimal? derReactivePower = (decimal?) systemStatus.Inverter?.InverterQ;

            // A zero inverter reactive power is treated as missing and replaced by the grid
            // reactive power.
            if (derReactivePower == null || derReactivePower == 0)
            {
                derReactivePower = reactivePowerGrid;
            }

            // Phase is null because this is one aggregated meter, and any value still missing is
            // written as zero.
            var singleRossMeter = new CsipMeterPhaseData(null,
                new Volt(voltageGrid ?? 0),
                new Frequency(frequencygrid ?? 0),
                new Watt(powerGrid??0), 
                new VoltAmpsReactive(reactivePowerGrid ?? 0),
                new Watt(derRealPower ?? 0),
                new VoltAmpsReactive(derReactivePower ?? 0)
            );
            MeterPhaseData.Add(singleRossMeter);

        }
        /// <summary>
        /// Start epoch of this data point.
        /// </summary>
        public long StartEpoch { get; set; }

        /// <summary>
        /// End epoch of this data point.
        /// </summary>
        public long EndEpoch { get; set; }

        /// <summary>
        /// Whether the inverter is deenergised.
        /// </summary>
        public bool IsDeenergized { get; set; }

        /// <summary>
        /// The mode of the inverter.
        /// </summary>
        public InverterModeValue InverterModeValue { get; set; }

        /// <summary>
        /// The energy storage work mode value.
        /// </summary>
        public ESWorkModeValue InverterEsWorkMode { get; set; }

        /// <summary>
        /// Status of the grid connection.
        /// </summary>
        public GridStatusValue GridStatus { get; set; }

        /// <summary>
        /// Status of the PV connection.
        /// </summary>
        public PVStatusValue PVStatus { get; set; }

        /// <summary>
        /// Status of the battery connection.
        /// </summary>
        public BatteryStatusValue BatteryStatus { get; set; }

        /// <summary>
        /// Energy currently held in the battery, including reserve.
        /// </summary>
        public WattHour RemainingBatteryCapacity { get; set; }

        /// <summary>
        /// Energy that can be accessed immediately from the battery.
        /// </summary>
        public WattHour UsableBatteryCapacity { get; set; }

        /// <summary>
        /// The list of phase data collected by physical meters.
        /// </summary>
        public List<CsipMeterPhaseData> MeterPhaseData { get; }

        /// <summary>
        /// True if the inverter is disconnected from the grid.
        /// </summary>
        /// <param name="systemStatus"></param>
        /// <returns></returns>
        public static bool IsInverterDeenergized(SystemStatus systemStatus)
        {
            // A missing software version still builds a RossVersion; the null-version branch below
            // applies only when none is passed.
            return IsDeenergizeMode(systemStatus.Inverter?.InverterMode, new RossVersion(systemStatus.OuijaBoard?.SoftwareVersion));
        }

        /// <summary>
        /// True if the inverter is disconnected from the grid.
        /// </summary>
        /// <param name="inverterMode"></param>
        /// <param name="rossVersion"></param>
        /// <returns></returns>
        public static bool IsDeenergizeMode(Quanotia.Contracts.Telemetry.InverterModeValue? inverterMode, RossVersion rossVersion = null)
        {
            // Conversion issues go into a throwaway list, so they are never reported.
            var inverterModeEnum = Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusConverterHelper.GetInverterMode(inverterMode, new List<ConversionIssueType>());
            return IsDeenergizeMode(inverterModeEnum, rossVersion);
        }

        /// <summary>
        /// True if the inverter is disconnected from the grid.
        /// </summary>
        /// <param name="inverterMode"></param>
        /// <param name="rossVersion"></param>
        /// <returns></returns>
        public static bool IsDeenergizeMode(InverterModeValue? inverterMode, RossVersion rossVersion = null)
        {
            var isDeenergized = false;
            if (inverterMode == null)
            {
                // No mode is treated as Off, which is neither deenergised mode, so the result is
                // false.
                inverterMode = InverterModeValue.Off;
            }
            if (rossVersion == null)
            {
                // Without version information either SIOFF or SF_STANDBY counts as deenergised.
                if (inverterMode == InverterModeValue.SIOFF || inverterMode == InverterModeValue.SF_STANDBY)
                {
                    isDeenergized = true;
                }
            }
            else
            {
                // SI inverters report deenergised as SF_STANDBY; others only as SIOFF.
                if (rossVersion.IsSiInverter)
                {
                    if (inverterMode == InverterModeValue.SF_STANDBY)
                    {
                        isDeenergized = true;
                    }
                }
                else
                {
                    if (inverterMode == InverterModeValue.SIOFF)
                    {
                        isDeenergized = true;
                    }
                }
            }

            return isDeenergized;
        }
    }
}
