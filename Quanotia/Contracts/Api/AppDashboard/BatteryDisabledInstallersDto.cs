namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// The maintaining installer of one device, to contact about its battery.
    /// </summary>
    public class BatteryDisabledInstallersDto
    {
        public BatteryDisabledInstallersDto(InstallerInfoDto installer, string serialNumber)
        {
            Installer = installer;
            SerialNumber = serialNumber;
        }

        public InstallerInfoDto Installer { get; }
        public string SerialNumber { get; }
    }
}
