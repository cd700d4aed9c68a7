namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// One active product of a site with the site's Nmi and its address joined into one line.
    /// </summary>
    internal class SiteInfoRawDto
    {
        public string Product { get; set; }
        public string PublicSiteId { get; set; }
        public string Nmi { get; set; }
        public string Address { get; set; }
    }
}
