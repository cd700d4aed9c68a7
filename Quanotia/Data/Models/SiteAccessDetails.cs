/*
 * Describes one user's access to one site: the site's public id and online state, owner and
 * maintaining installer ids, read and read-write flags for each area, and the user's type and
 * feature flags. Read and ReadWrite are independent properties, and nothing here ties one to the
 * other.
 */
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class SiteAccessDetails
    {
        public string PublicSiteId { get; set; }

        public bool IsOnline { get; set; }

        public string ProductOwnerId { get; set; }

        public string MaintainingInstallerId { get; set; }

        public bool HasElectricalRead { get; set; }

        public bool HasElectricalReadWrite { get; set; }

        public bool HasNetworkRead { get; set; }

        public bool HasNetworkReadWrite { get; set; }

        public bool HasDeviceControlRead { get; set; }

        public bool HasDeviceControlReadWrite { get; set; }

        /// <summary>
        /// A separate read and read-write pair for system-generated device control, kept alongside
        /// the plain device control pair above.
        /// </summary>
        public bool HasSystemGeneratedDeviceControlRead { get; set; }

        public bool HasSystemGeneratedDeviceControlReadWrite { get; set; }

        public bool HasMonitorRead { get; set; }

        public bool HasMonitorReadWrite { get; set; }

        public UserType UserType { get; set; }

        public bool IsSitesOn { get; set; }

        public bool IsLargeInstaller { get; set; }

        public bool HasVPPFeature { get; set; }

        public bool HasEmbeddedNetworkFeature { get; set; }

        public bool HasLoadDisaggregationFeature { get; set; }

        public bool HasAnalysis { get; set; }

        public bool HasPartnerConnect { get; set; }
    }
}
