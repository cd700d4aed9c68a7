using System;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Flat row behind the dashboard banner: status, identity, PV sizes as text, settings and the
    /// model's display name.
    /// </summary>
    internal class DashboardBannerData : ExplicitSettingsModel
    {
        public string LatestSystemStatus { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public string SerialNumber { get; set; }
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
        public string PVSize1 { get; set; }
        public string PVSize2 { get; set; }
        public string PVSize3 { get; set; }
        public string ElectricalConfiguration { get; set; }
        public string DesiredDeviceSettings { get; set; }
        public string ReportedDeviceSettings { get; set; }
        public string DeviceSettingsIntent { get; set; }
        public string ModelDisplayName { get; set; }
    }
}
