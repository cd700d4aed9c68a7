/*
 * Holds a company user's id, email, company name, ABN and phone as settable strings, with no logic
 * or checks.
 */
namespace Quanotia.Data.Models
{
    public class CompanyUserDto
    {
        public string RbId { get; set; }

        public string Email { get; set; }

        public string CompanyName { get; set; }

        public string ABN { get; set; }

        public string Phone { get; set; }
    }
}
