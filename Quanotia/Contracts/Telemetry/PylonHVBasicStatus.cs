/*
 * Bit flags for a battery's charge direction, protection and alarm kinds, and pile system state,
 * in one 16-bit word.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum PylonHVBasicStatus : ushort
    {
        Charge = 1 << 00,
        Discharge = 1 << 01,
        ReservedForState = 1 << 02,
        SystemErrorProtection = 1 << 03,
        CurrentProtection = 1 << 04,
        VoltageProtection = 1 << 05,
        TemperatureProtection = 1 << 06,
        CurrentAlarm = 1 << 07,
        VoltageAlarm = 1 << 08,
        TemperatureAlarm = 1 << 09,
        /// <summary>
        /// Bits 10 to 13 hold the pile system idle, charging, discharging and sleep states.
        /// </summary>
        PileSystemIdleStatus = 1 << 10,
        PileSystemChargingStatus = 1 << 11,
        PileSystemDischargingStatus = 1 << 12,
        PileSystemSleepStatus = 1 << 13
    }
}
