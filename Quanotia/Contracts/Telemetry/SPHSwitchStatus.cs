/*
 * Bit flags, with bit 0 for emergency stop and bits 1 to 8 for load relays 1 to 8.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SPHSwitchStatus : ushort
    {
        None = 0x0000,
        EmergencyStop = 0x0001,
        LoadRelay1 = 0x0002,
        LoadRelay2 = 0x0004,
        LoadRelay3 = 0x0008,
        LoadRelay4 = 0x0010,
        LoadRelay5 = 0x0020,
        LoadRelay6 = 0x0040,
        LoadRelay7 = 0x0080,
        LoadRelay8 = 0x0100
    }
}
