/*
 * Flags over a 16-bit register, with curve bits in bits 0 to 2 and enable bits in bits 12 to 15.
 * Bits 3 to 11 have no name, so masking with a named member ignores them.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum AS477Parameters : ushort //Mask Value
    {
        None = 0,
        QUCurve = 0x0001,
        PUCurve = 0x0002,
        PFreqCurve = 0x0004,

        //Function Enabled bits
        FixedQ = 0x1000,
        FixedPF = 0x2000,
        PQCurve = 0x4000,
        PFNull = 0x8000,
    }
}
