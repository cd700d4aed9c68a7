/*
 * Sixteen-bit inverter warning word with every bit 0 to 15 named, so a raw ushort register value
 * casts straight to it and decodes into flags combined by OR.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum InverterWarningCode : ushort
    {
        None = 0,
        InvCurrUnbalance = 1 << 0,          // 电流不平衡故障
        CPLDWarning = 1 << 1,               // CPLD故障或与DSP通信故障
        PvVoltLow = 1 << 2,                 // PV+和PV-接反
        PLLWarning = 1 << 3,                // PLL未完成初始化
        BusUnbalance = 1 << 4,              // 均压电容故障
        InvOutOfControl = 1 << 5,           // 功率管失控
        InvCurrOutRangeSW = 1 << 6,         // 电流正负反向过流(软件)
        BusVoltLow = 1 << 7,                // 母线电压故障
        SoftCtrlShutdown = 1 << 8,          // 软件保护故障
        DcCurrOutRangeSW = 1 << 9,          // 直流电流过大(软件)
        InvCurrOutRangeHW = 1 << 10,        // 电流过大(硬件)
        SystemFalse = 1 << 11,              // 系统故障
        InvCurrFalse = 1 << 12,             // 电流检测不平衡
        InvPwmFalse = 1 << 13,              // PWM给定故障
        IslandingOccur = 1 << 14,           // 孤岛运行
        /// <summary>
        /// All sixteen bits of the ushort are now used, so a further warning needs a wider
        /// underlying type.
        /// </summary>
        OffGridPhaseFalse = 1 << 15         // 离网相电压故障
    }
}
