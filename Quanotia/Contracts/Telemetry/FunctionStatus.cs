/*
 * Sixteen-bit function status word; bits 4 to 6 and 14 are left unnamed, so raw values with them
 * set print as numbers.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FunctionStatus : ushort
    {
        None = 0,
        AntiIslanding = 1 << 0,
        LVRT = 1 << 1,
        BurnInMode = 1 << 2,
        PowerLimitFunction = 1 << 3,
        MPPTShadow = 1 << 7,
        Meter = 1 << 8,
        AutoMode = 1 << 9,
        EMSMode = 1 << 10,
        FeedingEnable = 1 << 11,
        BatteryActive = 1 << 12,
        GroundFaultFlag = 1 << 13,
        HighImpedance = 1 << 15
    }
}
