/*
 * Nominal voltage code; codes do not follow voltage order, 230 is three.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum UpsStdVoltType : ushort
    {
        Volt_208 = 0x0000,
        Volt_220 = 0x0001,
        Volt_240 = 0x0002,
        Volt_230 = 0x0003
    }
}
