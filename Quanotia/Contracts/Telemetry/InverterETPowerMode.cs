namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Codes from 0 to 12 plus 255 for Stop; codes 2, 3, 11 and 12 mean different things in
    /// InverterModeValue and InverterESPowerMode.
    /// </summary>
    public enum InverterETPowerMode : byte
    {
        NoMode = 0, // EMS高级模式0
        Auto = 1, // EMS高级模式自发自用
        ChargePlusPV = 2, // EMS高级模式充电+PV输出
        DischargeDeratePV = 3, // EMS高级模式放电且功率降额光伏
        ImportPower = 4, // EMS高级模式充功率
        ExportPower = 5, // EMS高级模式放功率
        Conserve = 6, // EMS高级模式功率保持
        Offgrid = 7, // EMS高级模式离网模式
        Hibernate = 8, // EMS高级模式休眠模式
        BuyPower = 9, // EMS高级模式买电模式
        SellPower = 10, // EMS高级模式卖电模式
        ChargeBattery = 11, // EMS高级模式强制充电
        /// <summary>
        /// 11 and 12 here are forced charge and discharge, while ES uses 11 and 12 for buy and
        /// sell.
        /// </summary>
        DischargeBattery = 12, // EMS高级模式强制放电
        Stop = 255 // EMS模式255
    }
}
