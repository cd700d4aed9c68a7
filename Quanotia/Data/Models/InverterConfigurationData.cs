/*
 * Immutable snapshot of one inverter's configuration, set once in the constructor. It covers
 * identity (system id, serial number, NMI, device twin id), the latest status text and when it
 * arrived, and desired and reported device settings as raw strings. It also holds model, firmware,
 * software and hardware config text, parsed ExplicitSettings, a Windows time zone id and an
 * optional cloud platform name.
 */
using System;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Data.Models
{
    public class InverterConfigurationData
    {
        /// <summary>
        /// cloudPlatformName is the only optional parameter and defaults to null, so callers that
        /// omit it get a null CloudPlatformName.
        /// </summary>
        public InverterConfigurationData(string systemId, 
            string latestSystemStatus, 
            DateTime lastSystemStatusReceived, 
            string serialNumber, 
            string nMI, 
            string desiredDeviceSettings, 
            string reportedDeviceSettings, 
            string modelName,
            string firmwareVersion, 
            string softwareVersion, 
            string hardwareConfig,
            ExplicitSettings explicitSettings,
            string deviceTwinId,
            string windowsTimeZoneId,
            string cloudPlatformName = null)
        {
            SystemId = systemId;
            LatestSystemStatus = latestSystemStatus;
            LastSystemStatusReceived = lastSystemStatusReceived;
            SerialNumber = serialNumber;
            NMI = nMI;
            // Desired and reported settings stay as unparsed strings; nothing here compares or
            // deserializes them.
            DesiredDeviceSettings = desiredDeviceSettings;
            ReportedDeviceSettings = reportedDeviceSettings;
            ModelName = modelName;
            FirmwareVersion = firmwareVersion;
            SoftwareVersion = softwareVersion;
            HardwareConfig = hardwareConfig;
            ExplicitSettings = explicitSettings;
            DeviceTwinId = deviceTwinId;
            // The time zone id is stored as given and not turned into a TimeZoneInfo here, so an
            // unknown id raises no error at construction.
            WindowsTimeZoneId = windowsTimeZoneId;
            CloudPlatformName = cloudPlatformName;
        }

        public string SystemId { get; }
        public string LatestSystemStatus { get; }
        public DateTime LastSystemStatusReceived { get; }
        public string SerialNumber { get; }
        public string NMI { get; }
        public string DesiredDeviceSettings { get; }
        public string ReportedDeviceSettings { get; }
        public string ModelName { get; }
        public string FirmwareVersion { get; }
        public string SoftwareVersion { get; }
        public string HardwareConfig { get; }
        public ExplicitSettings ExplicitSettings { get; }
        public string DeviceTwinId { get; }
        public string WindowsTimeZoneId { get; }
        public string CloudPlatformName { get; }
    }
}
