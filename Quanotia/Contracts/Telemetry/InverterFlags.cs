/*
 * Int flag set with one named bit, bit 0; None is zero.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum InverterFlags : int
    {
        None = 0,
        ExclusiveUse = 1
    }
}
