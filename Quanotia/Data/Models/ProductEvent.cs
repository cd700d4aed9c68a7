/*
 * Settable record of one product event: a long id, serial number, UTC time, type code, user id and
 * details text. It also holds the old site, address and installation ids and the new site and
 * address ids, all as strings.
 */
using System;

namespace Quanotia.Data.Models
{
    public class ProductEvent
    {
        public long Id { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimestampUtc { get; set; }
        public string TypeCode { get; set; }
        public string UserId { get; set; }
        public string Details { get; set; }
        public string OldSiteId { get; set; }
        public string OldSiteAddressId { get; set; }
        public string OldInstallationId { get; set; }
        public string OldInstallationAddressId { get; set; }
        public string OldInstallationSiteId { get; set; }
        public string NewSiteId { get; set; }
        public string NewAddressId { get; set; }
    }
}
