namespace Quanotia.Data.Models
{
    /// <summary>
    /// A consumer app site search: the text to look for and which zero-based page of results.
    /// </summary>
    public class AppDashboardPageSiteReqDto
    {
        public string Keyword { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}
