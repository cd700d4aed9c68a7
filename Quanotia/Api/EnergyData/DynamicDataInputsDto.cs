/*
 * Bundles a site's public id and status with its telemetry, keeping only the telemetry's system
 * status, which goes to the base constructor.
 */
using NodaTime;
using Quanotia.Contracts.Telemetry;
using Quanotia.Data.Models;
using Quanotia.Public.Api;
using Quanotia.Public.Api.EnergyData;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Api.EnergyData
{
    public class DynamicDataInputsDto : Telemetries
    {
        public string PublicSiteId { get; }
        public SiteStatus SiteStatus { get; }
        /// <summary>
        /// A null telemetries argument does not throw here; null is passed on as the system status.
        /// </summary>
        public DynamicDataInputsDto(string publicSiteId, Telemetries telemetries, SiteStatus siteStatus)
            : base(telemetries?.SystemStatus)
        {
            // publicSiteId is stored as given, null included.
            this.PublicSiteId = publicSiteId;
            this.SiteStatus = siteStatus;
        }
    }
}
