/*
 * Bit flags for cell, pile, temperature, current and module alarms reported in one 16-bit battery
 * word; any mix may be set.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum PylonHVAlarmStatus : ushort
    {
        BatteryCellLowVoltageAlarm = 1 << 00,
        BatteryCellHighVoltageAlarm = 1 << 01,
        PileLowVoltageAlarm = 1 << 02,
        PileHighVoltageAlarm = 1 << 03,
        ChargeLowTemperatureAlarm = 1 << 04,
        ChargeHighTemperatureAlarm = 1 << 05,
        DischargeLowTemperatureAlarm = 1 << 06,
        DischargeHighTemperatureAlarm = 1 << 07,
        ChargeOverCurrentAlarm = 1 << 08,
        DischargeOverCurrentAlarm = 1 << 09,
        /// <summary>
        /// Bit 10 has no member, so a value with it set formats as a plain number.
        /// </summary>
        BMSHighTemperatureAlarm = 1 << 11,
        ModuleHighTempertureAlarm = 1 << 12,
        ModuleLowVoltageAlarm = 1 << 13,
        ModuleHighVoltageAlarm = 1 << 14
    }
}
