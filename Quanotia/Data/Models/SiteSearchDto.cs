namespace Quanotia.Data.Models
{
    /// <summary>
    /// One active product of a site found for the consumer app.
    /// </summary>
    public class SiteSearchDto
    {
        public string Id { get; set; }
        public string SerialNumber { get; set; }
        public string SystemOwnerId { get; set; }
        public string AddressFormatted { get; set; }
    }
}
