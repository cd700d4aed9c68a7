/*
 * Bit flags for generator, grid, temperature, communication, battery, AC bus and fan faults, in 16
 * bits.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SPHFault01 : ushort
    {
        None = 0x0000,
        GeneratorDryContactFailure = 0x0001,
        GeneratorVoltageFailure = 0x0002,
        GridOvervoltageFault = 0x0004,
        /// <summary>
        /// Jumps from 0x0004 to 0x0010, so bit 3 has no member.
        /// </summary>
        OverTemperatureFault = 0x0010,
        DspCanCommsFailure = 0x0020,
        ARMCommsFailure = 0x0040,
        GridUndervoltageFault = 0x0080,
        UnderTemperatureFault = 0x0100,
        PowerGridOverfrequencyFault = 0x0200,
        GridUnderfrequencyFault = 0x0400,
        BatteryFailure = 0x0800,
        ACBusFault = 0x1000,
        FanFailure = 0x2000
    }
}
