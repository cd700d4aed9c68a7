/*
 * Holds an installer company's name, phone number and email address as read-only strings set by
 * the constructor.
 */
namespace Quanotia.Contracts.Api.AppDashboard
{
    public class InstallerInfoDto
    {
        public InstallerInfoDto(string companyName, string phone, string email)
        {
            CompanyName = companyName;
            Phone = phone;
            Email = email;
        }

        public string CompanyName { get; }
        public string Phone { get; }
        public string Email { get; }
    }
}
