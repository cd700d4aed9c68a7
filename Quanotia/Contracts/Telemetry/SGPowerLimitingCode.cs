/*
 * Bit flags for reasons inverter output is being limited, bits 0 to 13, several possibly active
 * together in one 32-bit value.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SGPowerLimitingCode : uint
    {
        /// <summary>
        /// No zero member, so an unlimited value formats as 0.
        /// </summary>
        HighTemp = 0x00000001,
        PVInputVoltage = 0x00000002,
        FanFault = 0x00000004,
        SoftStart = 0x00000008,
        GridHighFreq = 0x00000010,
        GridLowVoltage = 0x00000020,
        FixedActivePowerLimit = 0x00000040,
        FixedReactivePowerLimit = 0x00000080,
        MaxOutputCurrent = 0x00000100,
        BurnInMode = 0x00000200,
        GridHighVoltage = 0x00000400,
        SoftShutdown = 0x00000800,
        QUMode = 0x00001000,
        ExportOrGenerationLimit = 0x00002000
    }
}
