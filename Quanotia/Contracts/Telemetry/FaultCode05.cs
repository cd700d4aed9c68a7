/*
 * Sixteen-bit protection fault word in which all bits 0 to 15 carry a name; None, the zero value,
 * is the only value with no fault set.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode05 : ushort
    {
        None = 0,
        PowerGridDisturbance = 1 << 0,
        DCComponentTooLarge = 1 << 1,
        OverTemperatureProtection = 1 << 2,
        RelayDetectionProtection = 1 << 3,
        UnderTemperatureProtection = 1 << 4,
        PVInsulationFailure = 1 << 5,
        /// <summary>
        /// The leading underscore lets the name start with a digit, which a C# identifier cannot.
        /// </summary>
        _12VUndervoltageProtection = 1 << 6,
        LeakageCurrentProtection = 1 << 7,
        LeakageCurrentSelfProtection = 1 << 8,
        DSPInitializationProtection = 1 << 9,
        DSP_BProtection = 1 << 10,
        BatteryOvervoltageHardwareFailure = 1 << 11,
        LLCHardwareOvercurrent = 1 << 12,
        GridInstantaneousOvercurrent = 1 << 13,
        CANCommunicationFailed = 1 << 14,
        DSPCommunicationFailed = 1 << 15
    }
}
