/*
 * Which firmware component a record refers to; Unknown is 0.
 */
namespace Quanotia.Contracts.DeviceManagement
{
    public enum FirmwareType
    {
        Unknown,
        Software,
        Inverter,
        Meter,
        Battery
    }
}
