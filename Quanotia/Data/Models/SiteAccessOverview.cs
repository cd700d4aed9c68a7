/*
 * Summarises a user's site access as a count and the public id of the first site.
 */
namespace Quanotia.Data.Models
{
    public class SiteAccessOverview
    {
        public int NumberOfSitesUserHasAccessTo { get; set; }

        public string PublicSiteIdOfFirstSite { get; set; }
    }
}
