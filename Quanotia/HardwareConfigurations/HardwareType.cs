/*
 * Byte-backed device category: inverter, batteries, or Unknown as the zero default.
 */
namespace Quanotia.HardwareConfigurations
{
    public enum HardwareType : byte
    {
        Unknown = 0,
        Inverter = 1,
        Batteries = 2,
    }
}
