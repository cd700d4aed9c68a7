/*
 * Sixteen-bit fault word naming bits 0 to 12; bits 13 to 15 stay unnamed, so values using them
 * print as plain numbers.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode06 : ushort
    {
        None = 0,
        SlaveLoseErr = 1 << 0,
        MasterLoseErr = 1 << 1,
        SlavePrdErr = 1 << 2,
        MasterPrdErr = 1 << 3,
        AddrConflict = 1 << 4,
        HeartbeatLose = 1 << 5,
        DCanErr = 1 << 6,
        MulMasterErr = 1 << 7,
        ModeConflict = 1 << 8,
        SPlugVoltErr = 1 << 9,
        OtherFault = 1 << 10,
        CANBusFault = 1 << 11,
        ModelMismatch = 1 << 12
    }
}
