/*
 * Numeric error codes for a meter test, each assigned an explicit value starting at 1, so 0 has no
 * name.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public enum MeterTestErrorCode
    {
        NoCtCommunication = 1,
        NoBmsCommunication = 2,
        NoInverterCommunication = 3,
        NoGridConnection = 4,
        CancellationRequested = 5,
        Timeout = 6,
        BatteriesNotReady = 7,
        /// <summary>
        /// Value 8 is skipped. A received 8 still casts to this enum without an exception, but it
        /// matches no member.
        /// </summary>
        InverterDetectionFailed = 9,
        BatteriesNotResponding = 10,
        BatteriesInAutoCharge = 11,
        NoCloudCommunication = 12,
        NeedsNoSolarQuanotia = 13,
        NeedsMoreSolarThirdParty = 14,
        TurnOffAllOtherSiteInverters = 15,
        TurnOffNonAcCoupledSiteInverters = 16
    }
}
