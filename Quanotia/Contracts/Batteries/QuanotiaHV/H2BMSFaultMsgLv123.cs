/*
 * Defines a 32-bit Flags set of battery management fault conditions, one bit per condition from
 * 0x1 up to the sign bit, so several faults combine into one int by bitwise OR and are tested with
 * masks or HasFlag.
 */
using System;

namespace Quanotia.Contracts.Batteries.QuanotiaHV
{
    [Flags]
    public enum H2BMSFaultMsgLv123
    {
        /// <summary>
        /// Zero means no bits are set; HasFlag(None) returns true for every value, so compare
        /// against zero instead.
        /// </summary>
        None = 0x0,
        Normal = 0x1,
        HighDischargeTemperature = 0x2,
        LowDischargeTemperature = 0x4,
        HighCellVoltage = 0x8,
        LowCellVoltage = 0x10,
        ExcessiveCellChargingVoltageDeviation = 0x20,
        LowSOC = 0x40,
        HighSOC = 0x80,
        HighTerminalTemperature = 0x100,
        ExcessiveChargingCurrent = 0x200,
        ExcessiveDischargingCurrent = 0x400,
        ExcessiveCellChargingTemperatureDeviation = 0x800,
        LowInsulation = 0x1000,
        HighTotalVoltage = 0x2000,
        LowTotalVoltage = 0x4000,
        HighChargingTemperature = 0x8000,
        LowChargingTemperature = 0x10000,
        RapidTemperatureRise = 0x20000,
        HighModuleVoltage = 0x40000,
        LowModuleVoltage = 0x80000,
        ExcessiveCellDischargingVoltageDeviation = 0x100000,
        ExcessiveModuleChargingVoltageDeviation = 0x200000,
        HighBatteryCompartmentTemperature = 0x400000,
        HighBatteryCompartmentHumidity = 0x800000,
        LowClusterSOE = 0x1000000,
        HighClusterSOE = 0x2000000,
        CirculatingCurrentAlarm = 0x4000000,
        Level1AlarmReset = 0x8000000,
        HighBatTerminalTemperature = 0x10000000,
        ExcessiveInterClusterVoltageDeviation = 0x20000000,
        ExcessiveInterClusterCurrentDeviation = 0x40000000,
        /// <summary>
        /// 0x80000000 is above int.MaxValue, so the unchecked cast turns it into int.MinValue, the
        /// sign bit; any value with this bit reads as negative when stored as an int.
        /// </summary>
        ExcessiveModuleDischargingVoltageDeviation = unchecked((int)0x80000000),
        ExcessiveCellDischargingTemperatureDeviation = 0x1
    }
}
