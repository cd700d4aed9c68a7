/*
 * Battery firmware update stage codes, 0x000C to 0x000F; lower values unnamed.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum PylonHVFirmwareUpdateState : ushort
    {
        MasterToSlave = 0x000C,
        MasterUpgrading = 0x000D,
        MasterToSlaveFail = 0x000E,
        SlaveUpgradeFail = 0x000F
    }
}
