/*
 * Plain numbered event codes starting at 1; zero has no name.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum EventCode : int
    {
        GeneralEvent = 1,
        SetMeterCheckSentSuccess = 2,
        SetMeterCheckSentFailed = 3
    }
}
