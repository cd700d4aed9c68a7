/*
 * First-tier BMS warning flags in bits 0 to 11; bits 12 to 15 have no name. For example, a
 * register value of 0x0041 decodes to BatteryOverVoltageCharge1 | BatteryFaultCommunication.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSWarningCodeET : ushort
    {
        NoWarning = 0x0000,
        BatteryOverVoltageCharge1 = 0x0001,
        BatteryUnderVoltageDischarge1 = 0x0002,
        BatteryCellHighTemperature1 = 0x0004,
        BatteryCellLowTemperature1 = 0x0008,
        BatteryOverCurrentCharge1 = 0x0010,
        BatteryOvercurrentDischarge1 = 0x0020,
        BatteryFaultCommunication = 0x0040,
        BatterySystemReboot = 0x0080,
        BatteryCellImbalance = 0x0100,
        BatterySystemLowTemperature1 = 0x0200,
        BatterySystemLowTemperature2 = 0x0400,
        BatterySystemHighTemperature = 0x0800
    }
}
