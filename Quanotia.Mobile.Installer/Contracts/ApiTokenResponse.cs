/*
 * Carries a token reply: an access token and its lifetime, or an error with description.
 */
namespace Quanotia.Mobile.Installer.Contracts
{
    public class ApiTokenResponse
    {
        public string Access_Token { get; set; }
        public int Expires_In { get; set; }
        public string Error { get; set; }
        public string Error_Description { get; set; }
    }
}
