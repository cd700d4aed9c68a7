/*
 * Defines work states as ushort flags: every member except None owns one bit, and together they
 * fill all sixteen bits, so one value can report several conditions at once.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum WorkState : ushort
    {
        /// <summary>
        /// HasFlag(None) is always true, so test for None by equality.
        /// </summary>
        None = 0x0000,
        NormalOperation = 0x0001,
        InitialStandby = 0x0002,
        ControlledShutdown = 0x0004,
        FaultShutdown = 0x0008,
        Standby = 0x0010,
        DeratingOperation = 0x0020,
        LimitRunning = 0x0040,
        BypassOverload = 0x0080,
        LoadFailure = 0x0100,
        PowerGridFailure = 0x0200,
        BatteryFailure = 0x0400,
        Reserved = 0x0800,
        GridSurgeWarning = 0x1000,
        FanFailureWarning = 0x2000,
        ExternalFanFailure = 0x4000,
        FailureShutdown = 0x8000
    }
}
