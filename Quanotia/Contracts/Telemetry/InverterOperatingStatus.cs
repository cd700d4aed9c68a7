/*
 * Sixteen-bit state codes 0 to 7, not flags; the zero default is Stopped.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum InverterOperatingStatus : ushort
    {
        Stopped = 0,
        OpenLoop = 1,
        SoftStart = 2,
        GridConnected = 3,
        OffGrid = 4,
        DepartureandMerger = 5,
        BackupBypass = 6,
        Generator = 7
    }
}
