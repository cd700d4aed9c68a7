/*
 * Second battery fault word, naming only bits 0, 3, 4, 6 and 7; bits 1, 2 and 5 have no name.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BatteryFaultCode02 : ushort
    {
        None = 0x0000,
        ChargingOvercurrent = 0x0001,
        BMSInternalProtection = 0x0008,
        BatteryModuleImbalance = 0x0010,
        FullChargeRequest = 0x0040,
        ForcedChargeRequest = 0x0080,
    }
}
