using System.Collections.Generic;

namespace Quanotia.Data.Logging
{
    /// <summary>
    /// Ids an entry is about, handed to the logger as a dictionary of the ones that are set.
    /// </summary>
    public class LogProperties
    {
        public string ProductId { get; set; }
        public string PublicSiteId { get; set; }

        public IDictionary<string, string> AsDictionary()
        {
            var properties = new Dictionary<string, string>();
            if (ProductId != null) properties[nameof(ProductId)] = ProductId;
            if (PublicSiteId != null) properties[nameof(PublicSiteId)] = PublicSiteId;
            return properties;
        }
    }
}
