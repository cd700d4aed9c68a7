/*
 * Owner contact details for an inverter registration; the constructor copies its four arguments
 * unchecked, and every property keeps a public setter, so values can change afterwards.
 */
namespace Quanotia.Public.Api.RegisterInverter
{
    public class RegisterInverterOwnerDto
    {
        public RegisterInverterOwnerDto(string firstName, string lastName, string email, string phone)
        {
            FirstName = firstName;
            LastName = lastName;
            Email = email;
            Phone = phone;
        }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }
    }
}
