/*
 * Bit flags, read as one 16-bit value, marking inverter initialisation steps and features; several
 * may be set together.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum InvertersInitState : ushort
    {
        None = 0,
        ModelSettingsComplete = 0x0001,
        NationalStandardComplete = 0x0002,
        PowerCurveSet = 0x0004,
        ModuleIdentificationMark = 0x0008,
        FanSupport = 0x0010,
        FCASEnabled = 0x0020,
        AFCISelfCheck = 0x0040,
        AFCISelfTest = 0x0080,
        DSPChipIDHighBit = 0x0100,
        DSPChipIDLowBit = 0x0200,
        IGBTFilteringComplete = 0x0400,
        /// <summary>
        /// Bit 14; bits 11 to 13 and 15 are unnamed.
        /// </summary>
        DSPWaveformDataMark = 0x4000
    }
}
