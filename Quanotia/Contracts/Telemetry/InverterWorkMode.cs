/*
 * Byte flags; value 8, between Offline and Fault, is unnamed.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum InverterWorkMode : byte
    {
        NoMode = 0,
        WaitMode = 1,
        OnlineMode = 2,
        Offline = 4,
        Fault = 16
    }
}
