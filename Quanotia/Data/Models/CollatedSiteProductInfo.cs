using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Product;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// One or more products which collectively form part of a Site. At the moment, assumes it is one or more Watchdogs, but this could be extended to handle composite sites.
    /// </summary>
    public class CollatedSiteProductInfo
    {   
        public CollatedSiteProductInfo()
        {
            Products = new List<ProductInfo>();
        }

        /// <summary>
        /// Shallow copy: Products is the same list instance, so adding to or removing from it
        /// affects both objects.
        /// </summary>
        public CollatedSiteProductInfo(CollatedSiteProductInfo siteProductInfo)
        {
            CollationType = siteProductInfo.CollationType;
            CollationId = siteProductInfo.CollationId;
            Products = siteProductInfo.Products;
        }

        public string CollationType { get; set; }
        public string CollationId { get; set; }

        /// <summary>
        /// Site-level identity and address come from the first product only; with no products these
        /// are null.
        /// </summary>
        public string PublicSiteId => Products?.FirstOrDefault()?.PublicSiteId;

        public string Nmi => Products?.FirstOrDefault()?.Nmi;

        public AddressDto InstallationAddress => Products?.FirstOrDefault()?.InstallationAddress;

        public bool IsRegistered => Products?.Any(p => p.IsRegistered) ?? false;

        /// <summary>
        /// All() is true for an empty list, so a site with an empty Products list counts as online;
        /// null Products gives false.
        /// </summary>
        public bool IsOnline => Products?.All(p => p.IsOnline) ?? false;

        public ProductStatus ProductStatus
        {
            get
            {
                // Order matters: pending outranks connectivity, and only products meant to have
                // internet decide online or offline.
                if (IsRegistered)
                {
                    if (Products.Any(p => p.IsPending))
                    {
                        return ProductStatus.Pending_Installation;
                    }

                    if (Products.Any(p => p.IsSupposedToHaveInternetConnection))
                    {
                        return IsOnline ? ProductStatus.Online : ProductStatus.Offline;
                    }
                    return ProductStatus.Off_Communications;
                }

                return ProductStatus.Not_Registered;
            }
        }
        
        public bool IsOwnerHomeUser => Products?.Any(p => p.IsOwnerHomeUser) ?? false;

        /// <summary>
        /// Name of the owner of this site.
        /// </summary>
        public string OwnerName {
            get
            {
                // Distinct names of home-user owners; one name is returned as is, several are
                // joined with " & ".
                var ownerNames = Products?.Where(p => p.IsOwnerHomeUser)?.Select(p=>p.OwnerName)?.Distinct();

                if (ownerNames != null && ownerNames.Count() == 1)
                {
                    return ownerNames.First();
                }
                else if (ownerNames == null || ownerNames.Count() == 0)
                {
                    // With no home-user owner, falls back to the owner of the product with the
                    // latest MaintainintInstallerSinceUtc.
                    return Products?.OrderByDescending(p => p.MaintainintInstallerSinceUtc)?.FirstOrDefault()?.OwnerName;
                }
                else
                {
                    return string.Join(" & ",ownerNames);
                }
            }
        }

        /// <summary>
        /// List of ProductInfo representing Watchdog's (or (future) other products) that make up a site.
        /// </summary>
        public List<ProductInfo> Products { get; set; }
    }
}
