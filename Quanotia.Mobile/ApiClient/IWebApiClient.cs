using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Mobile.ApiClient
{
    /// <summary>
    /// Provides an API bridge between Javelin and the Quanotia Web API allowing authenticated and controlled API calls from
    /// the mobile device
    /// </summary>
    public interface IWebApiClient
    {
        /// <summary>
        /// Sends the <see cref="HttpRequestMessage"/>  using re-usable HttpClient and allows for user-defined processing of the response
        /// </summary>
        /// <typeparam name="T">Type in which to deserialize the http response as</typeparam>
        /// <param name="httpRequestMessage">Well-formatted http request message</param>
        /// <param name="cancellationToken">Cooperative cancellation mechanism</param>
        /// <returns>Deserialized object from Json response</returns>
        Task<T> SendAsync<T>(HttpRequestMessage httpRequestMessage,
            CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Creates an <see cref="HttpContent"/> type using a JSON serialized payload. Requires the content type header to be set
        /// </summary>
        /// <param name="payload">The object to serialize</param>
        /// <returns></returns>
        HttpContent CreateJsonHttpContent(object payload);
    }
}
