/*
 * Sixteen-bit fault word using only bits 0 to 3; higher bits have no name and show as numbers.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode02 : ushort
    {
        None                            = 0,
        BackupOvervoltageFault          = 1 << 0,
        BackupOverloadFailure           = 1 << 1,
        GridConnectedBackupOverload     = 1 << 2,
        OffGridBackupUndervoltageFault  = 1 << 3
    }
}
