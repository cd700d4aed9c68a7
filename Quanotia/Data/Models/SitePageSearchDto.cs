namespace Quanotia.Data.Models
{
    /// <summary>
    /// One site found by a consumer app search, with its inverters as a JSON array.
    /// </summary>
    public class SitePageSearchDto
    {
        public string Id { get; set; }
        public string AddressFormatted { get; set; }
        public string SystemOwnerName { get; set; }
        public string Inverters { get; set; }
    }
}
