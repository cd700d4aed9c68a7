/*
 * Battery error flags in bits 0 to 13, with NoError as zero, so one register value can report
 * several errors at once.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BatteryErrorMasks : ushort
    {
        NoError = 0x0000,
        OverTemperature = 0x0001,
        UnderTemperature = 0x0002,
        CellVDifference = 0x0004,
        OverTotalVoltage = 0x0008,
        DischargeOverCurrent = 0x0010,
        ChargeOverCurrent = 0x0020,
        UnderSoC = 0x0040,
        UnderTotalVoltage = 0x0080,
        /// <summary>
        /// Shares 0x0080 with UnderTotalVoltage, so the two names are interchangeable when setting
        /// or testing that bit.
        /// </summary>
        UnderTotalV = 0x0080,
        CommFail = 0x0100,
        OutputShort = 0x0200,
        BMSSoCTooHigh = 0x0400,
        BMSModuleDefault = 0x0800,
        BMSSystemDefault = 0x1000,
        BMSInternalFault = 0x2000,
    }

}
