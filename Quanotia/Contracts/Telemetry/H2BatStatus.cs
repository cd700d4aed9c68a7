/*
 * Sixteen-bit battery status word with every bit 0 to 15 named, bits 13 and 14 reserved; flags
 * combine by OR.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2BatStatus : ushort
    {
        None = 0,
        BatteryLowVoltage = 1 << 0,
        BatteryFeed = 1 << 1,
        BatteryFullyCharged = 1 << 2,
        LowOffGridSOC = 1 << 3,
        LowOnGridSOC = 1 << 4,
        SOCFull = 1 << 5,
        DischargeOverCurrent = 1 << 6,
        ChargeOverCurrent = 1 << 7,
        BatteryForceCharge = 1 << 8,
        BatteryChargeInhibit = 1 << 9,
        BatteryDischargeInhibit = 1 << 10,
        BatteryDOD = 1 << 11,
        BatteryWakeUp = 1 << 12,
        ReservedBit13 = 1 << 13,
        ReservedBit14 = 1 << 14,
        /// <summary>
        /// Bit 15 is the ushort's top bit; it is an ordinary flag here because the type is
        /// unsigned.
        /// </summary>
        BatteryHighVoltage = 1 << 15
    }
}
