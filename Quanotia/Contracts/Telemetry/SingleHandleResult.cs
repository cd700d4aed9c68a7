/*
 * Result code of a single check; zero means invalid.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SingleHandleResult : ushort
    {
        Invalid = 0,
        BadTestingConditions = 1,
        Testing = 2,
        Normal = 3
    }
}
