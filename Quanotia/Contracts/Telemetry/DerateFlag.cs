/*
 * Ushort derate codes: Normal is zero and each other value is one separate bit.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum DerateFlag: ushort
    {
        Normal = 0x0000,
        OverFrequency = 0x0001,
        UnderFrequency = 0x0002,
        OverVoltage = 0x0004
    }
}
