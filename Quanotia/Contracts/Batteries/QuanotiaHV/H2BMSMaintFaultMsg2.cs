/*
 * Flags for the second maintenance fault word, using bits 0 to 13 (values 1 to 8192) of a uint.
 * Each member holds one bit, so faults combine with bitwise OR. Being uint-backed, it stays
 * non-negative even if higher bits arrive.
 */
using System;

namespace Quanotia.Contracts.Batteries.QuanotiaHV
{
    /// <summary>
    /// Represents the bitfield values of the HV Battery Maintenance Fault Message 2
    /// </summary>
    [Flags]
    public enum H2BMSMaintFaultMsg2 : uint
    {
        None = 0,
        Normal = 1,
        CirculatingCurrentAlarm = 2,
        OperationModeSettingError = 4,
        SlaveControllerThermistorFault = 8,
        MainNegativeFuseFault = 16,
        MainPositiveFuseFault = 32,
        BatteryClusterChargeOrDischargeCircuitAnomaly = 64,
        BatteryCellThermalRunawayWarning = 128,
        AddressAllocationAnomaly = 256,
        RTCAnomaly = 512,
        FLASHMemoryAnomaly = 1024,
        EEPROMAnomaly = 2048,
        SBCUAFEAnomaly = 4096,
        MultiplexerSwitchFault = 8192
    }
}
