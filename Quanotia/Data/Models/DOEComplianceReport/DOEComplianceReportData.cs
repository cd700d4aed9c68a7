/*
 * Flat data bag for one row of a DOE compliance report. It holds device details (serial number,
 * status, desired and reported settings, versions) and site details (identifiers, power and
 * address). All values are public settable properties with no checks.
 */
namespace Quanotia.Data.Models.DOEComplianceReport
{
    public class DOEComplianceReportData
    {
        // Device
        public string SerialNumber { get; set; }
        /// <summary>
        /// Status and both settings snapshots are held as raw strings, not typed objects.
        /// </summary>
        public string LatestSystemStatus { get; set; }
        public string DesiredDeviceSettings { get; set; }
        public string ReportedDeviceSettings { get; set; }
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
        // Site
        public string NMI { get; set; }
        public string PublicSiteId { get; set; }
        /// <summary>
        /// Not nullable, so an unset site power reads as 0.
        /// </summary>
        public decimal SitePowerW { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string State { get; set; }
        public string PostCode { get; set; }
        public string Suburb { get; set; }
    }
}
