/*
 * BMS status flags in bits 0 to 8, with Nothing as zero. Flags combine, for example 0x0092 =
 * Working | ChargeEnable | Charging.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSStatusMasks : ushort
    {
        Nothing = 0x0000,
        StandBy = 0x0001,
        Working = 0x0002,
        Parallel = 0x0004,
        Maintain = 0x0008,
        ChargeEnable = 0x0010,
        ChargeImmediately = 0x0020,
        DischargeEnable = 0x0040,
        Charging = 0x0080,
        Discharging = 0x0100
    }
}
