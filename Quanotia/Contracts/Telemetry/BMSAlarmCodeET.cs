/*
 * BMS alarm flags in which every one of the 16 ushort bits has a distinct name, so any register
 * value decomposes entirely into named alarms. Suffixes 2 and 3 separate alarm tiers of the same
 * condition, each with its own bit.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSAlarmCodeET : ushort
    {
        NoAlarm = 0x0000,
        BatteryOverVoltageCharge2 = 0x0001,
        BatteryUnderVoltageDischarge2 = 0x0002,
        BatteryCellHighTemperature2 = 0x0004,
        BatteryCellLowTemperature2 = 0x0008,
        BatteryOverCurrentCharge2 = 0x0010,
        BatteryOvercurrentDischarge2 = 0x0020,
        BatteryFaultPrecharge = 0x0040,
        BatteryFaultDCBus = 0x0080,
        BatteryBreak = 0x0100,
        BatteryLock = 0x0200,
        BatteryFaultDischargeCircuit = 0x0400,
        BatteryFaultChargeCircuit = 0x0800,
        BatteryFaultCommunication2 = 0x1000,
        BatteryCellHighTemperature3 = 0x2000,
        BatteryUnderVoltageDischarge3 = 0x4000,
        /// <summary>
        /// Bit 15 is the top ushort bit; here it stays positive, unlike the int-backed maintenance
        /// fault word.
        /// </summary>
        BatteryOverVoltageCharge3 = 0x8000,
    }
}
