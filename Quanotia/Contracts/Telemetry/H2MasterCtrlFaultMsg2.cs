/*
 * Second thirty-two-bit master controller fault word, every bit 0 to 31 named with bits 16, 19, 24
 * and 25 reserved, so any int value decodes fully.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2MasterCtrlFaultMsg2 : int
    {
        None = 0,
        RelayFault = 1 << 0,
        MemoryFault = 1 << 1,
        HighTemperature = 1 << 2,
        LowTemperature = 1 << 3,
        InternalCommsFailure = 1 << 4,
        GroundFaultDetectionEquipmentFault = 1 << 5,
        DCLeakageDetectionEquipmentFault = 1 << 6,
        CurrentDetectionEquipmentFault = 1 << 7,
        /// <summary>
        /// Grid voltage faults pair over and under per line: L1 at bits 8 and 9, L2 at 10 and 11,
        /// L3 at 12 and 13.
        /// </summary>
        GridOverVoltageL1 = 1 << 8,
        GridUnderVoltageL1 = 1 << 9,
        GridOverVoltageL2 = 1 << 10,
        GridUnderVoltageL2 = 1 << 11,
        GridOverVoltageL3 = 1 << 12,
        GridUnderVoltageL3 = 1 << 13,
        GridSustainedOverVoltage = 1 << 14,
        OffgridOutputUnderVoltage = 1 << 15,
        ReservedBit49 = 1 << 16,
        GridOverFrequency = 1 << 17,
        GridUnderFrequency = 1 << 18,
        ReservedBit52 = 1 << 19,
        /// <summary>
        /// DC voltage at bits 20 to 22 and DC current at 27 to 29 each take one bit per line, L1 to
        /// L3.
        /// </summary>
        HighDCVoltageL1 = 1 << 20,
        HighDCVoltageL2 = 1 << 21,
        HighDCVoltageL3 = 1 << 22,
        GridOutage = 1 << 23,
        ReservedBit57 = 1 << 24,
        ReservedBit58 = 1 << 25,
        GroundLeakageFault = 1 << 26,
        HighDCCurrentL1 = 1 << 27,
        HighDCCurrentL2 = 1 << 28,
        HighDCCurrentL3 = 1 << 29,
        IsolationFault = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 is the int sign bit, so this flag makes the whole value negative.
        /// </summary>
        BusVoltageUnbalanced = 1 << 31
    }
}
