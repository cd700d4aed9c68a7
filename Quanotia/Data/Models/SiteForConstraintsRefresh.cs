/*
 * Carries a site's internal and public ids, device model and firmware, constraints version and
 * JSON, desired settings and optional update timing, all as settable properties with no logic.
 */
using System;

namespace Quanotia.Data.Models
{
    public class SiteForConstraintsRefresh
    {
        public Guid InternalSiteId { get; set; }

        public string PublicSiteId { get; set; }

        public string SerialNumber { get; set; }

        public string DeviceId { get; set; }

        public string ModelName { get; set; }

        public string FirmwareVersion { get; set; }

        /// <summary>
        /// A plain int, so it reads as 0 when not assigned.
        /// </summary>
        public int ConstraintsVersion { get; set; }

        public DateTime? UpdateAfterUtc { get; set; }

        public string ConstraintsJson { get; set; }

        public string DesiredDeviceSettings { get; set; }

        public DateTime? ConstraintsLastUpdatedUtc { get; set; }
    }
}
