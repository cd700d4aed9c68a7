/*
 * Byte code for grid power direction; not flags, one value applies.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum GridInOutFlag : byte
    {
        Idle = 0,
        ToGrid = 1,
        FromGrid = 2
    }
}
