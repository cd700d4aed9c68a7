/*
 * Address for an inverter registration, built in one call; the constructor only copies its six
 * arguments into the setters inherited from BaseAddress, with no checks.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterAddressDto : BaseAddress
    {
        public RegisterInverterAddressDto(string addressLineOne, string addressLineTwo, string suburb, string state, string country, string postCode)
        {
            AddressLineOne = addressLineOne;
            AddressLineTwo = addressLineTwo;
            Suburb = suburb;
            State = state;
            Country = country;
            PostCode = postCode;
        }
    }
}
