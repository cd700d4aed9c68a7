/*
 * A 16-bit switch where only 0 and 0xAA55 are named; any other value casts without a matching
 * name.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum AA55 : ushort
    {
        Disabled = 0x0000,
        Enabled = 0xAA55
    }
}
