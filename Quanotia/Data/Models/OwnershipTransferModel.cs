/*
 * Settable request data naming a product by serial number, the new owner's user id, and that
 * person's email, name and phone.
 */
namespace Quanotia.Data.Models
{
    public class OwnershipTransferModel
    {
        public string SerialNumber { get; set; }
        public string NewOwnerUserId { get; set; }
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
    }
}
