/*
 * BMS status flags in bits 0 to 2, with NoStatus as zero.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSStatusCodeET : ushort
    {
        NoStatus = 0x0000,
        ForceCharge = 0x0001,
        StopCharge = 0x0002,
        StopDischarge = 0x0004
    }
}
