/*
 * Defines combinable telemetry warning flags as a uint, where each member owns one distinct bit.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// There is no zero member.
    /// </summary>
    [Flags]
    public enum SGWarningCode : uint
    {
        PVInsulationAbnormal = 0x00000001,
        LoggerEEPROMFail = 0x00000002,
        ArcFaultDetection = 0x00000004,
        SingleTrackerDetect = 0x00000008,
        OutputPowerTooLow = 0x00000010,
        DataLoggerLost = 0x00000020,
        MeterLost = 0x00000040,
        /// <summary>
        /// The eight members use only the low byte of the uint.
        /// </summary>
        InverterLost = 0x00000080
    }
}
