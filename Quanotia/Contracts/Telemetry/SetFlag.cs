/*
 * Bit flags for control requests; bits 0 and 1 plus bits 8 and 9 named.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SetFlag : ushort
    {
        None = 0,
        FLASHReadWriteRimeout = 0x0001,
        ClearingPowerGenerationExecutionFlag = 0x0002,
        CollectorRestart = 0x0100,
        CollectorFactoryReset = 0x0200
    }
}
