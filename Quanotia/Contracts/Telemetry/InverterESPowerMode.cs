namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Code 8 is skipped; Hibernate is 9 here but 8 in InverterETPowerMode.
    /// </summary>
    public enum InverterESPowerMode : byte
    {
        NoMode = 0, // EMS标准模式0
        Auto = 1, // EMS标准模式自发自用
        ChargeBattery = 2, // EMS标准模式充电
        DischargeBattery = 3, // EMS标准模式放电
        ImportPower = 4, // EMS标准模式充功率
        ExportPower = 5, // EMS标准模式放功率
        Conserve = 6, // EMS标准模式功率保持
        Offgrid = 7, // EMS标准模式离网模式
        Hibernate = 9, // EMS标准模式休眠模式
        /// <summary>
        /// ChargePlusPV is 10 here but 2 in InverterETPowerMode.
        /// </summary>
        ChargePlusPV = 10, // EMS标准模式充电+PV输出
        BuyPower = 11, // EMS标准模式买电模式
        SellPower = 12, // EMS标准模式卖电模式
        Stop = 255 // EMS模式255
    }
}
