/*
 * Carries a customer's id, contact fields and configuration state, all settable after
 * construction; Unconfigured builds the placeholder form, with state Unconfigured and every string
 * null.
 */
using Quanotia.Contracts.ViewModels;

namespace Quanotia.Contracts.Api
{
    public class CustomerInfoDto
    {
        public CustomerInfoDto(ConfigurationStateEnum state, string id, string firstName, string lastName, string email, string phone)
        {
            Id = id;
            State = state;
            FirstName = firstName;
            LastName = lastName;
            Email = email;
            Phone = phone;
        }

        public string Id { get; set; }
        public ConfigurationStateEnum State { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }

        public static CustomerInfoDto Unconfigured() => new CustomerInfoDto(
            ConfigurationStateEnum.Unconfigured, null, null, null, null, null);
    }
}
