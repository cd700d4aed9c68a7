/*
 * Thirty-two-bit master controller fault word with every bit 0 to 31 named, bits 10, 12 and 13
 * reserved, so any int value decodes to named flags.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2MasterCtrlFaultMsg1 : int
    {
        None = 0,
        BusOverVoltage = 1 << 0,
        BusUnderVoltage = 1 << 1,
        GridPhaseError = 1 << 2,
        PVOverVoltage = 1 << 3,
        IslandingError = 1 << 4,
        ArcEquipmentFault = 1 << 5,
        PVInputError = 1 << 6,
        /// <summary>
        /// H2DisplayFaultMsg keeps a fault of the same name at bit 1; the two words use separate
        /// layouts.
        /// </summary>
        MeterCommsLoss = 1 << 7,
        BusHardwareOverVoltage = 1 << 8,
        PVHardwareOverCurrent = 1 << 9,
        ReservedBit11 = 1 << 10,
        InverterHardwareOverCurrent = 1 << 11,
        ReservedBit13 = 1 << 12,
        ReservedBit14 = 1 << 13,
        NGroundVoltageFault = 1 << 14,
        DRM0Fault = 1 << 15,
        Fan1Fault = 1 << 16,
        Fan2Fault = 1 << 17,
        Fan3Fault = 1 << 18,
        Fan4Fault = 1 << 19,
        ArcFault = 1 << 20,
        SoftwarePVOverCurrent = 1 << 21,
        BatteryOverVoltage = 1 << 22,
        BatteryOverCurrent = 1 << 23,
        BatteryChargeCurrentHigh = 1 << 24,
        BatteryOverload = 1 << 25,
        BatterySoftConnectionTimeout = 1 << 26,
        OutputOverload = 1 << 27,
        BatteryOpenCircuit = 1 << 28,
        BatteryDischargeVoltageLow = 1 << 29,
        AuthorisationExpired = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 lands on the int sign bit, so any word with this flag set is negative.
        /// </summary>
        CommsLossInternalDisplayBoard = 1 << 31
    }
}
