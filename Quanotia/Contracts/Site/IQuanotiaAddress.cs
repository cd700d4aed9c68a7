namespace Quanotia.Contracts.Site
{
    /// <summary>
    /// Represents an adress that is serializable with Quanotia ToA
    /// </summary>
    public interface IQuanotiaAddress
    {
        /// <summary>
        /// Latitude and Longitude are strings, so callers parse them and must handle empty or
        /// malformed text.
        /// </summary>
        string GooglePlaceId { get; set; }
        
        string AddressLineOne { get; set; }

        string AddressLineTwo { get; set; }

        string Suburb { get; set; }

        string State { get; set; }

        string Country { get; set; }

        string PostCode { get; set; }

        string Latitude { get; set; }

        string Longitude { get; set; }

        string TimeZoneId { get; set; }
    }
}
