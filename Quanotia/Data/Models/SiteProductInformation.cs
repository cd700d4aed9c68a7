using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// One product of a site with when it last reported and the user's name for it.
    /// </summary>
    public class SiteProductInformation
    {
        public string SiteId { get; set; }
        public string Product { get; set; }
        public DateTime? LastSystemStatusReceived { get; set; }
        public string ProductFriendlyName { get; set; }
    }
}
