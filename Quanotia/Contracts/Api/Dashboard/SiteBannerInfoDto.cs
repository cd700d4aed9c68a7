/*
 * Mutable site details for a banner: site id, address, customer name and its list of products.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class SiteBannerInfoDto
    {
		public string SiteId { get; set; }
		public string Address { get; set; }
		public string CustomerName { get; set; }
		public List<SiteBannerProductInfoDto> Products { get; set; }
    }
}
