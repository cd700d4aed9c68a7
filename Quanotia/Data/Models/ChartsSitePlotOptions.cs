/*
 * Holds mutable options for plotting a site, with the dates and time zone kept as unparsed
 * strings.
 */
namespace Quanotia.Data.Models
{
    public class ChartsSitePlotOptions
    {
        public string SiteId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string TimeZone { get; set; }
    }
}
