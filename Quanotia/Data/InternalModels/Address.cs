namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// One row of dbo.Addresses. Latitude and longitude are stored as text.
    /// </summary>
    internal class Address
    {
        public string GooglePlaceId { get; set; }
        public string AddressLineOne { get; set; }
        public string AddressLineTwo { get; set; }
        public string Suburb { get; set; }
        public string State { get; set; }
        public string PostCode { get; set; }
        public string Country { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string TimeZoneId { get; set; }
    }
}
