/*
 * Sets an OAuth bearer Authorization header on request headers, then returns the same collection
 * so calls can chain.
 */
using System.Net.Http.Headers;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Api
{
    public static class HttpHeaderExtensions
    {
        public static HttpRequestHeaders WithOAuthBearerToken(this HttpRequestHeaders headers, string token)
        {
            headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return headers;
        }
    }
}
