namespace Quanotia.Data.Models
{
    /// <summary>
    /// Features shown on a site's app dashboard.
    /// </summary>
    public class SiteFeaturesDto
    {
        public bool HasReports { get; set; }
        public bool ShowPartnerVPP { get; set; }
    }
}
