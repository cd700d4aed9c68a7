/*
 * Meter model code, with zero as the default PA120.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum MeterTypeCode
    {
        PA120 = 0,
        PA300 = 1
    }
}
