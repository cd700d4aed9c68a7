/*
 * Sixteen-bit battery fault word naming bits 0 to 6 only; set bits combine by OR, and ToString on
 * a value with only named bits lists them separated by commas.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode03 : ushort
    {
        None                            = 0,
        BatteryNotConnected             = 1 << 0,
        BatteryOvervoltageDetection     = 1 << 1,
        BatteryUndervoltageDetection    = 1 << 2,
        BatteryBMSAlarm                 = 1 << 3,
        AbnormalBatteryName             = 1 << 4,
        LowTemperatureLeadAcidBattery   = 1 << 5,
        HighTemperatureLeadAcidBattery  = 1 << 6
    }
}
