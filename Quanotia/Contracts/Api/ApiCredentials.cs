/*
 * Carries a client id and secret as two settable strings.
 */
namespace Quanotia.Contracts.Api
{
    public class ApiCredentials
    {
        public string client_id { get; set; }
        public string client_secret { get; set; }
    }
}
