using System.Collections.Generic;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Basic information about a site: its address on one line, Nmi, public id and products.
    /// </summary>
    public class SiteInfoDto
    {
        public string Address { get; set; }
        public string Nmi { get; set; }
        public string Site { get; set; }
        public List<string> Products { get; set; }
    }
}
