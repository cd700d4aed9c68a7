/*
 * Sixteen-bit DC and current fault word with every bit 0 to 15 named, so each ushort value maps to
 * a set of named faults combined by OR.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode04 : ushort
    {
        None                    = 0,
        DCOvervoltage           = 1 << 0,
        DCBusOvervoltage        = 1 << 1,
        UnevenDCBusVoltage      = 1 << 2,
        DCBusUndervoltage       = 1 << 3,
        /// <summary>
        /// Bit 4 is a separate flag from bit 2 despite the similar name; both can be set at once.
        /// </summary>
        DCBusUnevenVoltage2     = 1 << 4,
        DirectCurrentAPassingVurrent = 1 << 5,
        DirectCurrentBPassingCurrent = 1 << 6,
        DCInputDisturbance      = 1 << 7,
        GridOvercurrent         = 1 << 8,
        IGBTOvercurrent         = 1 << 9,
        GridDisturbance02       = 1 << 10,
        ArcSelfTestProtection   = 1 << 11,
        ArcFaultReservation     = 1 << 12,
        GridCurrentSamplingAnomaly = 1 << 13,
        DSPSelfTestException    = 1 << 14,
        BatteryDischargeOvercurrent = 1 << 15
    }
}
