/*
 * Bit flags for inverter protection and MPPT options, every one of the 16 bits named.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SpecialSetting : ushort
    {
        None = 0,
        MultiChannelMpptParallelEnable = 0x0001,
        GridCurrentFollowing = 0x0002,
        RelayProtection = 0x0004,
        LeakageCurrentProtection = 0x0008,
        GroundProtection = 0x0010,
        GridDisturbanceProtection = 0x0020,
        GridCurrentSamplingProtection = 0x0040,
        ConstantVoltageMpptMode = 0x0080,
        /// <summary>
        /// Bits 8 to 11 are four separate grid filter flags, and bits 12 to 15 four AFCI flags,
        /// each set independently.
        /// </summary>
        PowerGridFilter1 = 0x0100,
        PowerGridFilter2 = 0x0200,
        PowerGridFilter3 = 0x0400,
        PowerGridFilter4 = 0x0800,
        AFCIProtection1 = 0x1000,
        AFCIProtection2 = 0x2000,
        AFCIProtection3 = 0x4000,
        AFCIProtection4 = 0x8000
    }
}
