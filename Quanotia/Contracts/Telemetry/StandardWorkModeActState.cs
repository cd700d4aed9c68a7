/*
 * Bit flags for which grid response functions are active, bits 0 to 4.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum StandardWorkModeActState : ushort
    {
        None = 0x0,
        VoltageToActivePower = 0x0001,
        VoltageToReactivePower = 0x0002,
        FixedPowerFactor = 0x0004,
        FixedReactivePower = 0x0008,
        ActiveVsPowerFactor = 0x0010
    }
}
