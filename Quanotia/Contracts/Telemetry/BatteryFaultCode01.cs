/*
 * First battery fault word, with named flags in bits 0 to 7; bit 0 is Reserve. For example, 0x0082
 * = BatteryHighVoltage | DischargeOvercurrent.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BatteryFaultCode01 : ushort
    {
        None = 0x0000,
        Reserve = 0x0001,
        BatteryHighVoltage = 0x0002,
        BatteryLowVoltage = 0x0004,
        HighBatteryTemperature = 0x0008,
        LowBatteryTemperature = 0x0010,
        OverTemperatureCharging = 0x0020,
        UnderTemperatureCharging = 0x0040,
        DischargeOvercurrent = 0x0080,
    }
}
