/*
 * Arc fault flags in which each bit covers a pair of MPPT channels, bits 0 to 4. For example,
 * 0x0005 means channels 0–1 and 4–5 both faulted.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum AFCIArcFault : ushort
    {
        None = 0x0000,

        MPPT0_1ChannelFault = 0x0001,
        MPPT2_3ChannelFault = 0x0002,
        MPPT4_5ChannelFault = 0x0004,
        MPPT6_7ChannelFault = 0x0008,
        MPPT8_9ChannelFault = 0x0010
    }
}
