/*
 * Describes a resolved address as an immutable value: the constructor copies each argument into a
 * getter-only property, so an instance cannot change after it is built.
 */
namespace Quanotia.Contracts.Api
{
    public class AddressDto
    {
        /// <summary>
        /// No argument is checked, so null strings pass straight through; timeZoneId is the only
        /// optional parameter and is null when a caller leaves it out.
        /// </summary>
        public AddressDto(string placeId, decimal latitude, decimal longitude, string addressLineOne, string addressLineTwo, string suburb, string state, string country, string postCode, string formattedAddress, string timeZoneId = null)
        {
            PlaceId = placeId;
            Latitude = latitude;
            Longitude = longitude;
            AddressLineOne = addressLineOne;
            AddressLineTwo = addressLineTwo;
            Suburb = suburb;
            State = state;
            Country = country;
            PostCode = postCode;
            FormattedAddress = formattedAddress;
            TimeZoneId = timeZoneId;
        }

        public string PlaceId { get; }
        public decimal Latitude { get; }
        public decimal Longitude { get; }
        public string AddressLineOne { get; }
        public string AddressLineTwo { get; }
        public string Suburb { get; }
        public string State { get; }
        public string Country { get; }
        public string PostCode { get; }
        public string FormattedAddress { get; }
        public string TimeZoneId { get; }
    }
}
