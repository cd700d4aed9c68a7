/*
 * Sixteen-bit status word naming only bits 0 and 1; both can be set together.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FunctionOperationStatus2 : ushort
    {
        None                            = 0,
        ConstantVoltOrCurrentCharging   = 1 << 0,
        FloatCharging                   = 1 << 1,
    }
}
