namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Warning codes, not bits: values are exact numbers from 101 to 130 with gaps, so the word
    /// cannot hold more than one code.
    /// </summary>
    public enum InverterWarningCodeESUpper : ushort
    {
        PVBoostHardwareOC = 101, // PV Boost硬件过流
        LoadOverload = 105, // 负载过载
        GridVoltageSamplingTooHigh = 106, // 电网电压采样过高
        InvHardwareOrSoftwareSamplingx8 = 107, // 逆变硬件或软件采样x8
        PVBoostSoftwareOC = 108, // PV Boost软件过流
        BUSVoltageTooHigh = 109, // BUS电压过高
        OffGridOutputVoltageTooHigh = 120, // 离网输出电压过高
        OffGridOutputVoltageTooLow = 121, // 离网输出电压过低
        BUSVoltageTooLow = 122, // BUS电压过低
        PVVoltageToLow = 123, // PV输入电压过低
        OffGridBatteryVoltageLowShutdownProtection = 125, // 离网电池电压过低关机保护
        TriggeringInvHardwareSingleOC = 126, // 引导断开继电器导致逆变单波过流
        SelfTestBUSSoftStartFail = 128, // 自检母线软启动失败
        NoPVGridConnModeBattDisconShutdownProtection = 129, // 非光伏并网离网且电池断开关机保护
        GridBackflow = 130, // 电网回流
    }
}
