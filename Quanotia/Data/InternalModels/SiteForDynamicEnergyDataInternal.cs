/*
 * Site row with system status, a numeric user type, serial number and site id.
 */
namespace Quanotia.Data.InternalModels
{
    internal class SiteForDynamicEnergyDataInternal
    {
        public string SystemStatus { get; set; }
        public int UserType { get; set; }
        public string SerialNumber { get; set; }
        public string SiteId { get; set; }
    }
}
