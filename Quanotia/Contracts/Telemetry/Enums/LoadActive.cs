/*
 * Three-value on/off state for a load, with zero as None.
 */
namespace Quanotia.Contracts.Telemetry.Enums
{
    public enum LoadActive
    {
        None = 0,
        On = 1,
        Off = 2
    }
}
