/*
 * Names single-bit fault flags in a 32-bit signed value, so several faults combine with bitwise OR
 * and are tested with HasFlag or a mask.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum ErrorMessage : int
    {
        None = 0,
        GFCIDeviceCheckFailure = 1 << 0,
        ACHCTCheckFailure = 1 << 1,
        /// <summary>
        /// Bit 2 is skipped, as are bits 5, 20, 21, 24 and 26 to 28; a raw value with those bits
        /// set has no name here.
        /// </summary>
        DCIConsistencyFailure = 1 << 3,
        GFCIConsistencyFailure = 1 << 4,
        GFCIDeviceFailure = 1 << 6,
        RelayDeviceFailue = 1 << 7,
        ACHCTFailure = 1 << 8,
        UtilityLoss = 1 << 9,
        GroundIFailure = 1 << 10,
        DCBusHigh = 1 << 11,
        InternalFanFailure = 1 << 12,
        OverTemperature = 1 << 13,
        AutoTestFailure = 1 << 14,
        PVOverVoltage = 1 << 15,
        ExternalFanFailure = 1 << 16,
        VacFailure = 1 << 17,
        IsolationFailure = 1 << 18,
        DCInjectionHigh = 1 << 19,
        FacConsistencyFailure = 1 << 22,
        VacConsistencyFailure = 1 << 23,
        RelayCheckFailure = 1 << 25,
        FACFailure = 1 << 29,
        EEPROMROrWFailure = 1 << 30,
        /// <summary>
        /// Shifting 1 into bit 31 of an int gives int.MinValue, so any value holding this flag is
        /// negative.
        /// </summary>
        InternalCommunicationFailure = 1 << 31
    }
}
