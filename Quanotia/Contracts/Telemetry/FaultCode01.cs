/*
 * Sixteen-bit fault word whose every bit from 0 to 15 has a name, so any ushort value decodes
 * fully; faults combine by bitwise OR and None means no bit set.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode01 : ushort
    {
        None                        = 0,
        /// <summary>
        /// New flags must stay within bits 0 to 15, because the underlying type is ushort and all
        /// sixteen are already taken.
        /// </summary>
        NoPowerGrid                 = 1 << 0,
        GridOvervoltage             = 1 << 1,
        GridUndervoltage            = 1 << 2,
        GridOverfrequency           = 1 << 3,
        GridUnderfrequency          = 1 << 4,
        GridImbalance               = 1 << 5,
        GridFrequencyJitter         = 1 << 6,
        GridCountercurrent          = 1 << 7,
        GridCurrentTrackingFault    = 1 << 8,
        MeterCommunicationFailed    = 1 << 9,
        FailSafe                    = 1 << 10,
        MeterSelectionAnomaly       = 1 << 11,
        EPMHardLimitProtection      = 1 << 12,
        G100CurrentOverlimit        = 1 << 13,
        G100VoltageFault            = 1 << 14,
        GridPhaseAnomaly            = 1 << 15
    }
}
