/*
 * An immutable snapshot of one product and its site. The constructor assigns each argument to the
 * get-only property of the same name and checks nothing, so the values never change after
 * construction. Settings stay raw strings for the reader to parse, and only the state-of-charge
 * limits arrive typed as ExplicitSettings.
 */
using System;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Latest data about one product and its site for the private api: status, installers,
    /// address, identity card and settings, the settings kept as raw strings.
    /// </summary>
    public class SiteForEnergyData
    {
        /// <summary>
        /// There are twenty-six positional parameters, most of them strings, so swapping two
        /// neighbours still compiles and silently moves a value into the wrong property; passing
        /// arguments by name avoids that.
        /// </summary>
        public SiteForEnergyData(
            string systemId,
            string latestSystemStatus,
            DateTime lastSystemStatusReceived,
            string serialNumber,
            string nMI,
            DateTime commissioningDate,
            string originalInstallerId,
            string maintainingInstallerId,
            string desiredDeviceSettings,
            string reportedDeviceSettings,
            string latitude,
            string longitude,
            string addressLineOne,
            string addressLineTwo,
            string suburb,
            string state,
            string country,
            string postCode,
            int installationId,
            int userType,
            string modelName,
            string modelNumber,
            string firmwareVersion,
            string softwareVersion,
            string hardwareConfig,
            ExplicitSettings explicitSettings)
        {
            // No null check is made, so a null argument is simply stored as null.
            SystemId = systemId;
            LatestSystemStatus = latestSystemStatus;
            // Stored with whatever DateTimeKind the caller passed; nothing here converts it to
            // UTC.
            LastSystemStatusReceived = lastSystemStatusReceived;
            SerialNumber = serialNumber;
            NMI = nMI;
            CommissioningDate = commissioningDate;
            OriginalInstallerId = originalInstallerId;
            MaintainingInstallerId = maintainingInstallerId;
            // Settings text is kept unparsed, so malformed text shows up only when a reader parses
            // it.
            DesiredDeviceSettings = desiredDeviceSettings;
            ReportedDeviceSettings = reportedDeviceSettings;
            // Coordinates are kept as text exactly as given, not converted to numbers.
            Latitude = latitude;
            Longitude = longitude;
            AddressLineOne = addressLineOne;
            AddressLineTwo = addressLineTwo;
            Suburb = suburb;
            State = state;
            Country = country;
            PostCode = postCode;
            // These are value types, so a missing id cannot be stored here and arrives as whatever
            // number the caller chose.
            InstallationId = installationId;
            UserType = userType;
            ModelName = modelName;
            ModelNumber = modelNumber;
            FirmwareVersion = firmwareVersion;
            SoftwareVersion = softwareVersion;
            HardwareConfig = hardwareConfig;
            // Passed in whole; this class neither reads nor changes its limits.
            ExplicitSettings = explicitSettings;
        }

        public string SystemId { get; }
        public string LatestSystemStatus { get; }
        public DateTime LastSystemStatusReceived { get; }
        public string SerialNumber { get; }
        public string NMI { get; }
        public DateTime CommissioningDate { get; }
        public string OriginalInstallerId { get; }
        public string MaintainingInstallerId { get; }
        public string DesiredDeviceSettings { get; }
        public string ReportedDeviceSettings { get; }
        public string Latitude { get; }
        public string Longitude { get; }
        public string AddressLineOne { get; }
        public string AddressLineTwo { get; }
        public string Suburb { get; }
        public string State { get; }
        public string Country { get; }
        public string PostCode { get; }
        public int InstallationId { get; }
        public int UserType { get; }
        public string ModelName { get; }
        public string ModelNumber { get; }
        public string FirmwareVersion { get; }
        public string SoftwareVersion { get; }
        public string HardwareConfig { get; }
        public ExplicitSettings ExplicitSettings { get; }
    }
}
