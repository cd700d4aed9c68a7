using NodaTime;

namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Dto with relevant api credentials
    /// </summary>
    public class ApiCredentialsDto
    {
        /// <summary>
        /// Expiry instant. After which, the token is no longer valid and can be discarded.
        /// </summary>
        public Instant Expiry { get; set; }

        /// <summary>
        /// The Api bearer token as Base64
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// The user's email + login name, if available
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// The user's password
        /// </summary>
        public string Password { get; set; }
    }
}
