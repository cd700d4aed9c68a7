/*
 * Reply to saving customer information, giving the installation id and customer user id and
 * reporting whether the email went out.
 */
namespace Quanotia.Contracts.Api
{
    public class SaveCustomerInformationResponseDto
    {
        public int InstallationId { get; set; }
        public string CustomerUserId { get; set; }

        /// <summary>
        /// Derived rather than stored: true when EmailExceptionMessage is null or empty, and false
        /// as soon as any message is set.
        /// </summary>
        public bool EmailDelivered => string.IsNullOrEmpty(EmailExceptionMessage);

        public string EmailExceptionMessage { get; set; }
    }
}
