/*
 * Plain meter state code: zero normal, two waiting, three initialising; one unnamed.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum MeterTypeAndLocation : ushort
    {
        Normal = 0x0000,
        Waiting = 0x0002,
        Initialization = 0x0003
    }
}
