/*
 * Mutable description of a system's configuration: serial number, model, software and firmware
 * versions, and PV panel and battery details.
 */
namespace Quanotia.Contracts.Api.Consumer
{
    public class SystemConfig
    {
        public string SerialNumber { get; set; }

        public string Model { get; set; }

        public string ROSSVersion { get; set; }

        public string FirmwareVersion { get; set; }

        public string WindowsVersion { get; set; }

        public int PVPanelCount { get; set; }

        public int PVTotalWatts { get; set; }

        public string BatteryType { get; set; }

        public int BatteryCount { get; set; }
    }
}
