/*
 * Address fields with public setters; RegisterInverterAddressDto derives from it and assigns all
 * six in its constructor.
 */
namespace Quanotia.Public.Api
{
    public class BaseAddress
    {
        public string AddressLineOne { get; set; }

        public string AddressLineTwo { get; set; }

        public string Suburb { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string PostCode { get; set; }
    }
}
