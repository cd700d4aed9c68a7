/*
 * Sixteen-bit warning word naming bits 0 to 4; with no None member, a zero value has no name and
 * prints as 0.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum InverterWarningCodeESLower : ushort
    {
        LLCHardwareOC = 1 << 0, // LLC硬件过流
        LLCBoostHardwareOC = 1 << 1, // LLC-Boost硬件过流
        LLCBoostSoftwareOC_OR_BMSOCFault = 1 << 2, // LLC-Boost软件过流/BMS过流故障
        BatteryCurrentRMSOC = 1 << 3, // 电池电流RMS过流故障
        OffGridBatteryCurrentExceedsBMSCurrentLimit = 1 << 4, // 离网电池电流超过BMS限流
    }
}
