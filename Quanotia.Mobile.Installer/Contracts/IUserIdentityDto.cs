namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Read-only view of the signed-in user's identity.
    /// </summary>
    public interface IUserIdentityDto
    {
        public string UserId { get; }

        /// <summary>
        /// Whether ot not this user is an electrical veteran. 
        /// </summary>
        public bool IsElectricallyCertified { get; }
    }
}
