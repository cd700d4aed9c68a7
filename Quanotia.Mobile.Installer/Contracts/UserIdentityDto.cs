/*
 * Mutable implementation of IUserIdentityDto holding a user id, an email and a certification flag.
 */
namespace Quanotia.Mobile.Installer.Contracts
{
    public class UserIdentityDto : IUserIdentityDto
    {        
        public string UserId { get; set; }
        public bool IsElectricallyCertified { get; set; }
        public string Email { get; set; }
    }
}
