using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// A site and its products for the product picker; both stay null on an empty result.
    /// </summary>
    public class SiteProducts
    {
        public SiteProduct Site { get; set; }
        public List<SiteProduct> Products { get; set; }
    }
}
