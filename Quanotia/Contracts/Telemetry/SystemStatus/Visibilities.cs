/*
 * Three visibility levels. DETAILED is value 0 and hence the default.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public enum Visibilities
    {
        DETAILED,
        SIMPLE,
        NONE
    }
}
