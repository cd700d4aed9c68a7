/*
 * Bit flags for grid, generator and load relay faults.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SPHFault02 : ushort
    {
        None = 0x0000,
        GridRelayFailure = 0x0001,
        GeneratorRelayFailure = 0x0002,
        /// <summary>
        /// Load relays K1 to K8 use bits 6 to 13; bits 2 to 5 are unnamed.
        /// </summary>
        LoadRelayFaultK1 = 0x0040,
        LoadRelayFaultK2 = 0x0080,
        LoadRelayFaultK3 = 0x0100,
        LoadRelayFaultK4 = 0x0200,
        LoadRelayFaultK5 = 0x0400,
        LoadRelayFaultK6 = 0x0800,
        LoadRelayFaultK7 = 0x1000,
        LoadRelayFaultK8 = 0x2000
    }
}
