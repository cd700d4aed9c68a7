/*
 * BMS status flags in bits 0 to 2; None is 0.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSStatus : ushort
    {
        None = 0,
        Charge = 1,
        Forbidden = 2,
        ForceCharge = 4,
    }
}
