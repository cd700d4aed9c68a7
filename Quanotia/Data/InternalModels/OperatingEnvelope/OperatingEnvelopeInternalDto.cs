/*
 * Carries one operating envelope event for a site. It holds the UTC time window; optional import,
 * export, charge, discharge and generation limits; the targeted site and group; publication and
 * reported times; status; and the site's devices.
 */
using System;
using System.Collections.Generic;
using Quanotia.Dashboard;
using Quanotia.Public.Api.OperatingEnvelope;

namespace Quanotia.Data.InternalModels.OperatingEnvelope
{
    public class OperatingEnvelopeInternalDto
    {
        public string EventId { get; set; }
        public DateTime StartAtUtc { get; set; }
        public DateTime EndAtUtc { get; set; }
        public int? MaxImportPowerW { get; set; }
        public int? MaxExportPowerW { get; set; }
        public Guid InternalSiteId { get; set; }
        public string PublicSiteId { get; set; }
        public string Nmi { get; set; }
        public string GroupName { get; set; }
        public int? MaxDischargePowerW { get; set; }
        public int? MaxChargePowerW { get; set; }
        public int? MaxGenerationPowerVA { get; set; }
        public bool IsNetworkLevel { get; set; }
        public DateTime PublishedTimeUtc { get; set; }
        public DateTime? ReportedStartUtc { get; set; }
        public DateTime? ReportedFinishUtc { get; set; }
        public OperatingEnvelopeStatus? Status { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add devices without a null check.
        /// </summary>
        public List<BaseAboutDeviceLite> SiteDevices { get; set; } = new List<BaseAboutDeviceLite>();
    }
}
