/*
 * Kinds of issue noted while converting raw telemetry; not flags, so each value names one issue,
 * with codes 1 to 18.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public enum ConversionIssueType
    {
        /// <summary>
        /// Zero is DoNotUse, so a default or unset value is not a real issue.
        /// </summary>
        DoNotUse = 0,
        InvalidTotalPowerFactor = 1,
        MissingGridData = 2,
        UnsupportedInverter = 3,
        Arm10ETotalsSwapped = 4,
        MissingBatteryType = 5,
        UnsupportedBatteries = 6,
        UnknownBatteries = 7,
        MissingOrUnknownPVStatus = 8,
        MissingOrUnknownACLoadStatus = 9,
        MissingOrUnknownBackLoadStatus = 10,
        MissingOrUnknownWorkMode = 11,
        MissingOrUnknownPowerMode = 12,
        InvalidPhasePowerFactor = 13,
        ImprovedSocCalculation = 14,
        AdjustedSoCTo100Percent = 15,
        MissingRTCTime = 16,
        MissingOrUnkonwnInverterStatus = 17,
        CatastrophicConversionFailure = 18
    }
}
