/*
 * Byte code for grid state; values 3 and above have no name.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum GridMode : byte
    {
        Loss = 0,
        OK = 1,
        Fault = 2
    }
}
