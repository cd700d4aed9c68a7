/*
 * Meter communication status; zero, the default, means comms failed.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SGMeterStatus : ushort
    {
        CommsFailed = 0x0000,
        CommsOk = 0x0001,
        Scanning = 0x0002,
        NotFound = 0x0003
    }
}
