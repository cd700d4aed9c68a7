/*
 * Telemetry error kind; zero is Inverter, and None is three.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum RossDeviceTelemetryError
    {
        Inverter = 0,
        Battery = 1,
        DataNotInRange = 2,
        None = 3
    }
}
