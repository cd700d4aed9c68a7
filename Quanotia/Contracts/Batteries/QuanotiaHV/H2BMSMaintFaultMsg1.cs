/*
 * Single-bit flags for the first 32-bit maintenance fault word reported by the HV battery
 * management system. Each member holds its own bit, so several faults combine with bitwise OR and
 * are tested with HasFlag or a mask. A decoded value can carry any mix of faults at once, for
 * example FuseFault | FanFault = 256 + 8388608 = 8388864.
 */
using System;

namespace Quanotia.Contracts.Batteries.QuanotiaHV
{
    /// <summary>
    /// Represents the bitfield values of the HV Battery Maintenance Fault Message 1
    /// </summary>
    [Flags]
    public enum H2BMSMaintFaultMsg1 : int
    {
        /// <summary>
        /// Zero sets no bits, so HasFlag(None) is true for every value; to detect a fault-free
        /// word, compare with == None.
        /// </summary>
        None = 0,
        Normal = 1,
        SBMUHardwareFault = 2,
        SBMUBatteryFault = 4,
        SBMUCommunicationFault = 8,
        TemperatureSamplingFault = 16,
        MainNegativeRelayFault = 32,
        MainPositiveRelayFault = 64,
        PrechargeFault = 128,
        FuseFault = 256,
        EmergencyStop = 512,
        CurrentSamplingAnomaly = 1024,
        TotalVoltageSamplingAnomaly = 2048,
        FloatChargeWarning = 4096,
        CellOvervoltage = 8192,
        CellUndervoltage = 16384,
        ExtremeHighTemperature = 32768,
        RelayForcedControl = 65536,
        Reserved = 131072,
        SBAUCommunicationAnomaly = 262144,
        EMSCommunicationAnomaly = 524288,
        EMSOrPCSForcedControl = 1048576,
        PCSCommunicationAnomaly = 2097152,
        DisplayCommunicationAnomaly = 4194304,
        FanFault = 8388608,
        InsufficientBatteryClusters = 16777216,
        ExcessiveBatteryClusters = 33554432,
        SBAUQFCircuitBreakerFault = 67108864,
        InitializationBlock = 134217728,
        MaintenanceCharging = 268435456,
        HVBoxTempSamplingFault = 536870912,
        PassiveBalancingFault = 1073741824,
        /// <summary>
        /// Because the enum is int-backed, bit 31 can only be written as this negative literal, and
        /// any word with this flag set is negative, so a check such as value &gt; 0 misses it.
        /// </summary>
        ActiveBalancingFault = -2147483648, // 0x80000000 as signed int
        SBCUQFCircuitBreakerFault = 1 // This overlaps with Normal
    }
}
