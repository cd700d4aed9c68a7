/*
 * Reason code for the last reboot; zero means none.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum SGRebootCode : ushort
    {
        None = 0x0000,
        Unknown = 0x0001,
        PowerOutage = 0x0002,
        FirmwareUpdate = 0x0003,
        Error = 0x0004
    }
}
