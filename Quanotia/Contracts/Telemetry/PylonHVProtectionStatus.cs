/*
 * Bit flags for active battery protections in 16 bits: cell, pile and module voltage, charge and
 * discharge temperature, current and short circuit.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum PylonHVProtectionStatus : ushort
    {
        BatteryCellUnderVoltageProtection = 1 << 00,
        BatteryCellOverVoltageProtection = 1 << 01,
        PileUnderVoltageProtection = 1 << 02,
        PileOverVoltageProtection = 1 << 03,
        ChargeUnderTempProtection = 1 << 04,
        ChargeOverTempProtection = 1 << 05,
        DischargeUnderTempProtection = 1 << 06,
        DischargeOverTempProtection = 1 << 07,
        ChargeOverCurrentProtection = 1 << 08,
        DischargeOverCurrentProtection = 1 << 09,
        ShortCircuitProtection = 1 << 10,
        /// <summary>
        /// Bit 11 has no member, so a value with it set formats as a plain number.
        /// </summary>
        ModuleOverTempProtection = 1 << 12,
        ModuleUnderVoltageProtection = 1 << 13,
        ModuleOverVoltageProtection = 1 << 14
    }
}
