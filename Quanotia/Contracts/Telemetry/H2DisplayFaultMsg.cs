/*
 * Thirty-two-bit display fault word with all bits 0 to 31 named, reserved ones included, so each
 * set bit formats by name.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2DisplayFaultMsg : int
    {
        None = 0,
        InternalCommsFailureMasterSlave = 1 << 0,
        MeterCommsLoss = 1 << 1,
        MemoryFault = 1 << 2,
        RTCFault = 1 << 3,
        BMSFault = 1 << 4,
        BMSCommsLost = 1 << 5,
        CTEquipmentFault = 1 << 6,
        AFCIBoardCommsLoss = 1 << 7,
        /// <summary>
        /// Bits 8 to 10, 19 to 22 and 28 to 31 are reserved but still named, so masks and
        /// formatting cover the whole word.
        /// </summary>
        ReservedBit73 = 1 << 8,
        ReservedBit74 = 1 << 9,
        ReservedBit75 = 1 << 10,
        /// <summary>
        /// Voltage faults come in over and under pairs per line: L1 at bits 11 and 12, L2 at 13 and
        /// 14, L3 at 15 and 16.
        /// </summary>
        GridOverVoltageL1 = 1 << 11,
        GridUnderVoltageL1 = 1 << 12,
        GridOverVoltageL2 = 1 << 13,
        GridUnderVoltageL2 = 1 << 14,
        GridOverVoltageL3 = 1 << 15,
        GridUnderVoltageL3 = 1 << 16,
        GridOverFrequency = 1 << 17,
        GridUnderFrequency = 1 << 18,
        ReservedBit84 = 1 << 19,
        ReservedBit85 = 1 << 20,
        ReservedBit86 = 1 << 21,
        ReservedBit87 = 1 << 22,
        GridOutage = 1 << 23,
        PVInputModeFault = 1 << 24,
        PVHardwareOverCurrent = 1 << 25,
        SlavePVOverVoltage = 1 << 26,
        BusHardwareOverVoltage = 1 << 27,
        ReservedBit93 = 1 << 28,
        ReservedBit94 = 1 << 29,
        ReservedBit95 = 1 << 30,
        /// <summary>
        /// 1 &lt;&lt; 31 is the int sign bit, so this flag alone equals int.MinValue.
        /// </summary>
        ReservedBit96 = 1 << 31
    }
}
