/*
 * Bit flags for LLC, boost, battery current and BMS limit warnings, bits 0 to 4 in 16 bits.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum WarningCode : ushort
    {
        None = 0x0000,
        LLCHardwareOvercurrent = 0x0001,
        LLCBOOSTHardwareOvercurrent = 0x0002,
        LLCBOOSTSoftwareOvercurrentORBMSOvercurrentFault = 0x0004,
        BatterycurrentRMSOvercurrent = 0x0008,
        OffgridbatterycurrentexceedsBMSCurrentLimit = 0x0010
    }
}
