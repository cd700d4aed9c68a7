/*
 * Bit flags for which battery circuits, buzzer, heater, current limiter and fan are on; bits 0 to
 * 6.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum PylonHVSwitchValueIndicate : ushort
    {
        DischargeCircuitOn = 1 << 0,
        ChargeCircuitOn = 1 << 1,
        PreChargeCircuitOn = 1 << 2,
        BuzzerOn = 1 << 3,
        HeatingFilmOn = 1 << 4,
        CurrentLimitingModuleOn = 1 << 5,
        FanOn = 1 << 6
    }
}
