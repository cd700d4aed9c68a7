/*
 * Sixteen-bit fault word with all bits 0 to 15 named; a raw register value casts directly to it
 * and HasFlag tests one fault.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum FaultCode07 : ushort
    {
        None = 0,
        DCReverseConnectionFault = 1 << 0,
        /// <summary>
        /// The trailing 2 keeps this name distinct from the similar bit 11 in FaultCode05; they are
        /// separate flags in separate words.
        /// </summary>
        BatteryOvervoltageHardwareFailure2 = 1 << 1,
        BatteryOvercurrentHardwareFailure = 1 << 2,
        BusMidpointOvercurrentHardwareFailure = 1 << 3,
        BatteryStartupFailure = 1 << 4,
        DC3WayAverageOvercurrent = 1 << 5,
        DC4ChannelAverageOvercurrent = 1 << 6,
        SoftStartTimeoutFault = 1 << 7,
        DepartureTimeoutFault = 1 << 8,
        DRMNotConnected = 1 << 9,
        ACBK_N2PE_ERR = 1 << 10,
        DSPHardwareMismatch = 1 << 11,
        AFCICommsException = 1 << 12,
        AFCI_CTModuleAbnormality = 1 << 13,
        MulMasterSetErr = 1 << 14,
        SlvCommErr = 1 << 15

    }
}
