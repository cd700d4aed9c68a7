/*
 * Settable row linking an inverter serial number to its role, optional site Guid, device ids and
 * version.
 */
using System;

namespace Quanotia.Data.Models
{
    public class InverterRoleSiteId
    {
        public string SerialNumber { get; set; }
        public string Role { get; set; }
        public Guid? SiteId { get; set; }
        public string Version { get; set; }
        public string DeviceId { get; set; }
        public string PublicSiteId { get; set; }
        /// <summary>
        /// Starts null and is not derived from the Version string here.
        /// </summary>
        public Version VersionObject { get; set; } = null;
    }
}
