/*
 * Flattened site row for energy data that extends ExplicitSettingsModel. It holds system status
 * and when that status was received, serial number, NMI, commissioning date, installer ids,
 * desired and reported device settings as strings, location and address, installation id, user
 * type, and device model, firmware, software and hardware details.
 */
using System;

namespace Quanotia.Data.InternalModels
{
    internal class SiteForEnergyDataInternal : ExplicitSettingsModel
    {
        public string SystemId { get; set; }
        public string LatestSystemStatus { get; set; }
        public DateTime LastSystemStatusReceived { get; set; }
        public string SerialNumber { get; set; }
        public string NMI { get; set; }
        public DateTime CommissioningDate { get; set; }
        public string OriginalInstallerId { get; set; }
        public string MaintainingInstallerId { get; set; }
        public string DesiredDeviceSettings { get; set; }
        public string ReportedDeviceSettings { get; set; }
        /// <summary>
        /// Latitude and longitude are held as strings, so any numeric use needs parsing first.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostCode { get; set; }
        public int InstallationId { get; set; }
        public int UserType { get; set; }
        public string ModelName { get; set; }
        public string ModelNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
    }
}
