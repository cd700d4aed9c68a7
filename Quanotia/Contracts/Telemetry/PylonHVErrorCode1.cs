/*
 * Bit flags for battery error conditions, stored as a 32-bit value though only bits 0 to 11 are
 * named.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum PylonHVErrorCode1 : uint
    {
        /// <summary>
        /// No zero member, so a clear code formats as 0.
        /// </summary>
        VoltageSensorError = 1 << 00,
        TemperatureSensorError = 1 << 01,
        InternalCommunicationsError = 1 << 02,
        InputOverVoltageError = 1 << 03,
        InputReversePolarityError = 1 << 04,
        RelayError = 1 << 05,
        BatteryDamageError = 1 << 06,
        SwitchOffCircuitError = 1 << 07,
        BMICError = 1 << 08,
        InternalBusError = 1 << 09,
        PowerOnSelfTestError = 1 << 10,
        AddChipErrorMark = 1 << 11
    }
}
