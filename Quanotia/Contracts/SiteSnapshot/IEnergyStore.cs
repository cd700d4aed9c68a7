using Quanotia.Contracts.Configuration;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Represents the attached battery storage for the inverter.
    /// </summary>
    public interface IEnergyStore : IBidirectionalCircuit
    {
        /// <summary>
        /// The current estimated State of Charge, as given by the BMS (or other means if not available) expressed in a percentage from 0 to 1
        /// </summary>
        decimal SoC0to1 { get; }

        /// <summary>
        /// The reported (or calculated) State of Health, expressed in a percentage from 0 to 1
        /// </summary>
        decimal SoH0to1 { get; }

        /// <summary>
        /// The total capacity of the circuit, measured in Amp Hours.   Combine with <see cref="SoC0to1"/> to derive current charge levels.
        /// </summary>
        Capacity CapacityAh { get; }

        /// <summary>
        /// The rated capacity of the batteries, measured in Watt Hours.
        /// </summary>
        /// <remarks>
        /// If you want the current (i.e. discharging) estimate that takes into account aging and current state of charge, use CapacityAh
        /// </remarks>
        WattHour? RatedCapacityWh { get; }

        /// <summary>
        /// The maximum current with which we can charge the battery, measured in Amperes.
        /// </summary>
        Ampere? MinMaxChargeCurrentA { get; }

        /// <summary>
        /// The maximum current with which we can discharge the battery, measured in Amperes.
        /// </summary>
        Ampere? MinMaxDischargeCurrentA { get; }

        /// <summary>
        /// The number of storage units (i.e. individual batteries) attached to the inverter in this energy store.
        /// </summary>
        int StorageUnitCount { get; }

        /// <summary>
        /// The minimum cell voltage of batteries in this energy store.
        /// </summary>
        Volt MinCellVoltage { get; }

        /// <summary>
        /// The maximum cell voltage of batteries in this energy store.
        /// </summary>
        Volt MaxCellVoltage { get; }

        /// <summary>
        /// Unknown is the default, so an unset store reports Unknown rather than HV or LV.
        /// </summary>
        BatteryVoltageType VoltageType { get; }

        /// <summary>
        /// This status comes from the system status enums rather than from the flow direction.
        /// </summary>
        BatteryStatusValue Status { get; }
    }
}
