/*
 * Gathers a product's identity, installation address, online and warranty state, owner and
 * maintaining company ids, status and many access and feature flags into one settable object.
 * Nothing here computes or cross-checks the flags, so their meaning comes entirely from whoever
 * fills them in.
 */
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Api;
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class ProductMasterDTO
    {
        public string SerialNumber { get; set; }

        public string ProductFriendlyName { get; set; }

        public AddressDto InstallationAddress { get; set; }

        /// <summary>
        /// Every bool here is false until assigned, so an unset access flag reads as no access.
        /// </summary>
        public bool IsOnline { get; set; }

        public bool IsInWarranty { get; set; }

        public bool HasAccessToUserAccess { get; set; }

        public bool HasAccessToAdmin { get; set; }

        public bool HasAccessToAdminaAndInstaller { get; set; }

        public bool HasAccessToElectrical { get; set; }

        public bool HasAccessToDeviceControl { get; set; }

        public bool HasAccessToNetwork { get; set; }

        public bool HasAccessToMonitor { get; set; }

        public bool HasEditOnElectrial { get; set; }

        public string ProductOwnerId { get; set; }

        public string CurrentMaintainingCompanyId { get; set; }

        public ProductStatus ProductStatus { get; set; }

        public bool HasAccessToLoadDisaggregation { get; set; }

        public bool HasAccessToCharts { get; set; }

        public bool HasAccessToOriginalCharts { get; set; }

        public bool IsRoss2OrAbove { get; set; }

        public bool ProductHasControlCapability { get; set; }

        public bool IsPortalRefreshEnabled { get; set; }

        public bool HasAccessToAnalysis { get; set; }

        public bool ShowVppSubscriptions { get; set; }
    }
}
