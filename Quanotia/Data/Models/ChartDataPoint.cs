/*
 * Represents one time point on a site chart, built either from values passed directly or from a
 * SystemStatus snapshot. The snapshot constructor flattens nested statuses into nullable power
 * figures and turns grid and backup-load readings into ElectricalLoad objects through two private
 * overloads, keeping a missing reading as null. An optional ChartMetricConfiguration drops the
 * solar and battery series when the site lacks them; without a configuration, both are kept. Every
 * property is read-only once constructed.
 */
using System;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;

namespace Quanotia.Data.Models
{
    public class ChartDataPoint
    {
        /// <summary>
        /// Copies each argument unchanged, with no null checks.
        /// </summary>
        public ChartDataPoint(DateTime date, long epoch, double? solar_P, double? acLoad_P,
            double? inverter_P, ElectricalLoad backupLoad, ElectricalLoad gridLoad, Quanotia.Contracts.Telemetry.SystemStatus.BatteryStatus batteryStatus,
            double? gridInteractivePort_P)
        {
            Date = date;
            Epoch = epoch;
            Solar_P = solar_P;
            ACLoad_P = acLoad_P;
            Inverter_P = inverter_P;
            BackupLoad = backupLoad;
            GridLoad = gridLoad;
            BatteryStatus = batteryStatus;
            GridInteractivePort_P = gridInteractivePort_P;
        }

        public ChartDataPoint(Quanotia.Contracts.Telemetry.SystemStatus.SystemStatus systemStatus, ChartMetricConfiguration chartConfiguration = null)
        {
            if (systemStatus == null)
            {
                throw new ArgumentNullException(nameof(systemStatus));
            }

            Date = systemStatus.Date;
            Epoch = systemStatus.Epoch;
            ACLoad_P = systemStatus.ACLoad?.P;
            // A status without Inverter or GridInteractivePort leaves that value null, shown as a
            // gap.
            Inverter_P = systemStatus.Inverter?.InverterP;
            // Each of these two calls picks its GetElectricalLoad overload by the static type of
            // the argument.
            BackupLoad = GetElectricalLoad(systemStatus.BackupLoad);
            GridLoad = GetElectricalLoad(systemStatus.Grid);
            // Sums PV and third-party inverter power, counting a missing part as 0. For example,
            // PV at 1200 with no third-party inverter gives 1200, and both missing gives 0 rather
            // than null. A configuration with HasSolar false yields null instead.
            Solar_P = (chartConfiguration?.HasSolar ?? true)
                ? (systemStatus.PV?.P ?? 0) + (systemStatus.ThirdPartyInverter?.P ?? 0)
                : (double?)null;

            // The battery status is passed through unchanged, or set to null when the
            // configuration says the site has no battery.
            BatteryStatus = (chartConfiguration?.HasBattery ?? true) ? systemStatus.Battery : null;
            GridInteractivePort_P = systemStatus.GridInteractivePort?.P;
        }

        public DateTime Date { get; }
        public long Epoch { get; }
        public double? Solar_P { get; }
        public double? ACLoad_P { get; }
        public double? Inverter_P { get; }
        public ElectricalLoad BackupLoad { get; }
        public ElectricalLoad GridLoad { get; }
        public Quanotia.Contracts.Telemetry.SystemStatus.BatteryStatus BatteryStatus { get; }
        public double? GridInteractivePort_P { get; }

        private ElectricalLoad GetElectricalLoad(GridStatus gridStatus)
        {
            if (gridStatus == null)
                return null;

            return new ElectricalLoad
            {
                Watt = gridStatus.P.HasValue ? (Watt)gridStatus.P.GetValueOrDefault() : (Watt?)null,
                Ampere = gridStatus.I.HasValue ? (Ampere)gridStatus.I.GetValueOrDefault() : (Ampere?)null,
                Volt = gridStatus.V.HasValue ? (Volt)gridStatus.V.GetValueOrDefault() : (Volt?)null,
                Frequency = gridStatus.F.HasValue ? (Frequency)gridStatus.F.GetValueOrDefault() : (Frequency?)null
            };
        }

        /// <summary>
        /// Follows the same per-field rules as the grid overload, applied to backup-load readings.
        /// </summary>
        private ElectricalLoad GetElectricalLoad(BackupLoadStatus backupLoad)
        {
            if (backupLoad == null)
                return null;

            return new ElectricalLoad
            {
                Watt = backupLoad.P.HasValue ? (Watt)backupLoad.P.GetValueOrDefault() : (Watt?)null,
                Ampere = backupLoad.I.HasValue ? (Ampere)backupLoad.I.GetValueOrDefault() : (Ampere?)null,
                Volt = backupLoad.V.HasValue ? (Volt)backupLoad.V.GetValueOrDefault() : (Volt?)null,
                Frequency = backupLoad.F.HasValue ? (Frequency)backupLoad.F.GetValueOrDefault() : (Frequency?)null
            };
        }
    }
}
