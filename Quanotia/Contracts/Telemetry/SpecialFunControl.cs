/*
 * Bit flags to switch special inverter functions; bits 0 to 4, 8 and 9 are named, 5 to 7 not.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SpecialFunControl : ushort
    {
        None = 0,
        BoostNoWaveFunction = 0x0001,
        DCComponentAdjustmentFunction = 0X0002,
        Reserved = 0x0004,
        AFCISelfTestControlBit = 0x0008,
        AFCISelfTestModeControlBit = 0x0010,
        GridConnectionModeSettings = 0x0100,
        PVEnable = 0x0200
    }
}
