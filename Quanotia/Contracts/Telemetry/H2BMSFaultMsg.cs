/*
 * Thirty-two-bit BMS fault word in which every bit 0 to 31 has a name, two of them reserved, so
 * any int value decodes into named flags combined by OR.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2BMSFaultMsg : int
    {
        None = 0,
        BMSInternalCommsLoss = 1 << 0,
        BatterySequenceError = 1 << 1,
        DischargeOverCurrentProtect = 1 << 2,
        ChargingOverCurrentProtect = 1 << 3,
        TotalVoltageLowerLimitProtect = 1 << 4,
        TotalVoltageUpperLimitProtect = 1 << 5,
        CellUnderVoltageProtect = 1 << 6,
        CellOverVoltageProtect = 1 << 7,
        BMSHardwareError = 1 << 8,
        ChargeCellUnderTemperatureProtect = 1 << 9,
        ChargeCellOverTemperatureProtect = 1 << 10,
        DischargeCellUnderTemperatureProtect = 1 << 11,
        DischargeCellOverTemperatureProtect = 1 << 12,
        RelayError = 1 << 13,
        PreChargeError = 1 << 14,
        InsulationError = 1 << 15,
        BMSSupplierIncompatible = 1 << 16,
        BatteryCellSupplierIncompatible = 1 << 17,
        BatteryCellImcompatibility = 1 << 18,
        VoltageInconsistency = 1 << 19,
        CircuitBreakerOpen = 1 << 20,
        TemperatureImbalance = 1 << 21,
        CellImbalanceLevel1 = 1 << 22,
        CellImbalanceLevel2 = 1 << 23,
        BMSOverTemperatureProtect = 1 << 24,
        ShortCircuitProtect = 1 << 25,
        TotalPressureMatchingFailed = 1 << 26,
        SystemLockout = 1 << 27,
        FuseFaultProtect = 1 << 28,
        ChargingPortHighVoltageFaultProtect = 1 << 29,
        /// <summary>
        /// Bits 30 and 31 carry reserved names, so a value with them set still formats by name.
        /// </summary>
        ReservedBit126 = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 lands on the int sign bit, making this flag int.MinValue and any word with
        /// it set negative.
        /// </summary>
        ReservedBit127 = 1 << 31
    }
}
