using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// A 32-bit error word with unsigned base, so bit 31 stays positive.
    /// </summary>
    [Flags]
    public enum InverterErrorMode : uint
    {
        NoError = 0,
        InternalCommunicationFailure = 1U << 31, // 内部通讯故障
        EEPROM_RW_Fail = 1U << 30, // EEPROM读写错误
        /// <summary>
        /// 1 &lt;&lt; 29 and 1 &lt;&lt; 0 are int shifts that fit and convert to uint like the 1U
        /// members.
        /// </summary>
        FacFailure = 1 << 29, // 电网频率异常
        DSPCommunicationFailure = 1U << 28, // DSP 通讯故障
        PhaseAngleFailure = 1U << 27, // 电网相角异常
        RelayCheckFailure = 1U << 25, // 继电器自检故障
        VacConsistencyFailure = 1U << 23, // 电网电压一致性故障
        FacConsistencyFailure = 1U << 22, // 电网频率一致性故障
        BackupOverLoad = 1U << 20, // 备用电源输出过载
        DCInjectionHigh = 1U << 19, // 直流注入电流过大
        IsolationFailure = 1U << 18, // 绝缘电阻异常
        VacFailure = 1U << 17, // 电网电压异常
        ExternalFanFailure = 1U << 16, // 外部风扇故障
        PVOverVoltage = 1U << 15, // PV过压 
        /// <summary>
        /// Bits 2, 5, 21, 24 and 26 have no name.
        /// </summary>
        UtilityPhaseFailure = 1U << 14, // 电网相位异常
        OverTemperature = 1U << 13, // 功率器件过温,线圈过温
        InternalFanFailure = 1U << 12, // 内部风扇故障
        DCBusHigh = 1U << 11, // 直流侧母线过压
        GroundIFailure = 1U << 10, // 漏电流过大
        UtilityLoss = 1U << 9, // 无市电
        AC_HCT_Failure = 1U << 8, // 交流互感器故障
        RelayDeviceFailure = 1U << 7, // 继电器故障
        GFCI_DeviceFailure = 1U << 6, // 漏电流互感器故障
        GFCI_ConsistencyFailure = 1U << 4, // 漏电流互感器采样差异
        DCI_ConsistencyFailure = 1U << 3, // 直流分量互感器采样差异
        AC_HCT_CheckFailure = 1U << 1, // 交流互感器自检故障
        GFCI_DeviceCheckFailure = 1 << 0, // 交流漏电流互感器自检故障
    }
}
