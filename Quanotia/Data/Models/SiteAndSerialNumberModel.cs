/*
 * Pairs a site id with a serial number; the derived class adds optional site export limit fields.
 */
namespace Quanotia.Data.Models
{
    public class SiteAndSerialNumberModel
    {
        public string SerialNumber { get; set; }

        public string SiteId { get; set; }
    }

    public class SiteAndSerialNumberWithExportLimit : SiteAndSerialNumberModel
    {
        public bool? HasSiteLimit { get; set; }

        /// <summary>
        /// Nullable, so a missing limit stays distinct from a limit of zero.
        /// </summary>
        public decimal? SiteExportLimitW { get; set; }

        public string SiteExportLimitType { get; set; }
    }
}
