/*
 * Holds one product's configuration row as settable properties. It adds ids, status, settings text
 * and identity-card columns to the four state-of-charge limits it inherits, which
 * AsExplicitSettings turns into an ExplicitSettings.
 */
using System;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Flat row of a product's configuration, read by column name.
    /// </summary>
    internal class InverterConfigurationDataInternal : ExplicitSettingsModel
    {
        public string SystemId { get; set; }
        public string LatestSystemStatus { get; set; }
        public DateTime LastSystemStatusReceived { get; set; }
        public string SerialNumber { get; set; }
        public string NMI { get; set; }
        /// <summary>
        /// Both settings columns stay raw text; nothing in this class parses them.
        /// </summary>
        public string DesiredDeviceSettings { get; set; }
        public string ReportedDeviceSettings { get; set; }
        public int InstallationId { get; set; }
        public int UserType { get; set; }
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
        public string DeviceTwinId { get; set; }
        public string CloudPlatformName { get; set; }
        public string TimeZoneId { get; set; }
    }
}
