/*
 * One-byte connection state of a load: zero disconnected, one connected.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum LoadMode : byte
    {
        Disconnected = 0x00,
        Connected = 0x01
    }
}
