/*
 * Immutable battery or storage reading that adds charge state, health, capacity, current limits,
 * cell voltage range and status to a bidirectional circuit reading. The six circuit values go to
 * the BidirectionalCircuit constructor and the rest are stored here, all set once.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.SiteSnapshot;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    class EnergyStore : BidirectionalCircuit, IEnergyStore
    {

        /// <summary>
        /// Nothing here checks that soc0to1 and soh0to1 lie between 0 and 1, that minCellVoltage is
        /// at most maxCellVoltage, or that batteryCount is positive; every value is stored exactly
        /// as passed.
        /// </summary>
        public EnergyStore(
            string name,
            Watt pW,
            Volt vV,
            Ampere iA,
            WattHour dayTotalImportEWh,
            WattHour dayTotalExportEWh,
            decimal soc0to1, 
            decimal soh0to1,
            Capacity capacityAh,
            WattHour? ratedCapacityWh,
            Ampere? minMaxChargeCurrentA,
            Ampere? minMaxDischargeCurrentA,
            int batteryCount,
            BatteryVoltageType voltageType,
            Volt minCellVoltage,
            Volt maxCellVoltage,
            BatteryStatusValue status) : base(name, pW, vV, iA, dayTotalImportEWh, dayTotalExportEWh)
        {
            SoC0to1 = soc0to1;
            SoH0to1 = soh0to1;
            CapacityAh = capacityAh;
            MinMaxChargeCurrentA = minMaxChargeCurrentA;
            MinMaxDischargeCurrentA = minMaxDischargeCurrentA;
            // The constructor's batteryCount parameter is exposed under the name StorageUnitCount.
            StorageUnitCount = batteryCount;
            RatedCapacityWh = ratedCapacityWh; 
            VoltageType = voltageType;
            MinCellVoltage = minCellVoltage;
            MaxCellVoltage = maxCellVoltage;
            Status = status;
        }

        public decimal SoC0to1 { get; }
        public decimal SoH0to1 { get; }
        public Capacity CapacityAh { get; }
        /// <summary>
        /// The rated capacity and both current limits are nullable, so callers must treat null as
        /// "not reported" rather than zero.
        /// </summary>
        public WattHour? RatedCapacityWh { get; }
        public Ampere? MinMaxChargeCurrentA { get; }
        public Ampere? MinMaxDischargeCurrentA { get; }
        public int StorageUnitCount { get; }
        public Volt MinCellVoltage { get; }
        public Volt MaxCellVoltage { get; }
        public BatteryStatusValue Status { get; }
        
        public BatteryVoltageType VoltageType { get; }

    }
}
