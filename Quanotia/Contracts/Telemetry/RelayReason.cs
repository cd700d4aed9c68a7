/*
 * Why a relay holds its state, with zero as Default.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum RelayReason
    {
        Default = 0,
        DesiredBase = 1,
        Schedule = 2,
        DesiredOverride = 3,
        NotInstalled = 4,
        SmartRelay = 5
    }
}
