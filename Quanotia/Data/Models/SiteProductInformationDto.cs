/*
 * An immutable description of one device of a site, made in a single constructor call that assigns
 * each of twenty-two arguments to the get-only property of the same name without validation.
 * Settings, intent and electrical configuration stay raw strings for the reader to parse; only the
 * explicit state-of-charge limits arrive typed as ExplicitSettings.
 */
using System;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Everything known about one device of a site: inverter, network, PV, installer and settings,
    /// the settings kept as raw strings.
    /// </summary>
    public class SiteProductInformationDto
    {
        /// <summary>
        /// Many neighbouring parameters share a type, such as the runs of strings and the two
        /// nullable ints, so swapped arguments still compile; pass them by name.
        /// </summary>
        public SiteProductInformationDto(
            string inverterSerialNumber,
            string inverterModelName,
            DateTime inverterInstallDate,
            decimal inverterBatterySoc0To100,
            string systemStatus,
            string networkName,
            string softwareVersion,
            int? networkConnectionType,
            int? networkSignalStrength,
            decimal totalPvSizekW,
            string solarPanelManufacturer,
            string solarPanelType,
            string maintainingInstallerId,
            string desiredDeviceSettings,
            long? desiredVersion,
            string reportedDeviceSettings,
            string deviceSettingsIntent,
            DateTime? reportedLastUpdated,
            string electricalConfiguration,
            string inverterFirmwareVersion,
            string hardwareConfigurationName,
            ExplicitSettings explicitSettings)
        {
            InverterSerialNumber = inverterSerialNumber;
            InverterModelName = inverterModelName;
            InverterInstallDate = inverterInstallDate;
            // No clamp is applied, so a value outside 0 to 100 is kept as given.
            InverterBatterySoc0To100 = inverterBatterySoc0To100;
            SystemStatus = systemStatus;
            NetworkName = networkName;
            SoftwareVersion = softwareVersion;
            // Nullable; null is kept as null and no default is put in its place.
            NetworkConnectionType = networkConnectionType;
            NetworkSignalStrength = networkSignalStrength;
            // Not nullable, so a device without a known PV size has to be given some number, such
            // as zero.
            TotalPvSizekW = totalPvSizekW;
            SolarPanelManufacturer = solarPanelManufacturer;
            SolarPanelType = solarPanelType;
            MaintainingInstallerId = maintainingInstallerId;
            DesiredDeviceSettings = desiredDeviceSettings;
            // Nothing here ties this version number to the desired settings text; the caller
            // supplies both.
            DesiredVersion = desiredVersion;
            ReportedDeviceSettings = reportedDeviceSettings;
            DeviceSettingsIntent = deviceSettingsIntent;
            // Null when the caller had no reported time; it is not defaulted.
            ReportedLastUpdated = reportedLastUpdated;
            ElectricalConfiguration = electricalConfiguration;
            InverterFirmwareVersion = inverterFirmwareVersion;
            HardwareConfigurationName = hardwareConfigurationName;
            // Kept as given; this class neither reads nor changes the limits.
            ExplicitSettings = explicitSettings;
        }

        public string InverterSerialNumber { get; }
        public string InverterModelName { get; }
        public DateTime InverterInstallDate { get; }
        public decimal InverterBatterySoc0To100 { get; }
        public string SystemStatus { get; }
        public string NetworkName { get; }
        public string SoftwareVersion { get; }
        public int? NetworkConnectionType { get; }
        public int? NetworkSignalStrength { get; }
        public decimal TotalPvSizekW { get; }
        public string SolarPanelManufacturer { get; }
        public string SolarPanelType { get; }
        public string MaintainingInstallerId { get; }
        public string DesiredDeviceSettings { get; }
        public long? DesiredVersion { get; }
        public string ReportedDeviceSettings { get; }
        public string DeviceSettingsIntent { get; }
        public DateTime? ReportedLastUpdated { get; }
        public string ElectricalConfiguration { get; }
        public string InverterFirmwareVersion { get; }
        public string HardwareConfigurationName { get; }
        public ExplicitSettings ExplicitSettings { get; }
    }
}
