namespace Quanotia.Data.Models
{
    /// <summary>
    /// The latest system status of one product of a site, kept as the stored JSON text.
    /// </summary>
    public class SiteForDynamicEnergyData
    {
        public SiteForDynamicEnergyData(string systemStatus, string serialNumber, string siteId)
        {
            SystemStatus = systemStatus;
            SerialNumber = serialNumber;
            SiteId = siteId;
        }

        public string SystemStatus { get; }
        public string SerialNumber { get; }
        public string SiteId { get; }
    }
}
