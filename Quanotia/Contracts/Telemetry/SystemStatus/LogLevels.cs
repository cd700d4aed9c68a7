/*
 * Five log levels; LEVEL1 is zero, each next level adds one.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public enum LogLevels
    {
        LEVEL1 = 0,
        LEVEL2 = 1,
        LEVEL3 = 2,
        LEVEL4 = 3,
        LEVEL5 = 4
    }
}
