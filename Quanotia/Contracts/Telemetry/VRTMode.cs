/*
 * Voltage ride-through choice; value 3 equals 1 plus 2, enabling both.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum VRTMode : ushort
    {
        Disabled = 0x0000,
        OnlyLowVoltageRideThrough = 0x0001,
        OnlyHighVoltageRideThrough = 0x0002,
        EnableBoth = 0x0003
    }
}
