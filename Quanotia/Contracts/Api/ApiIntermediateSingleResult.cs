/*
 * Holds either a value with status OK or a message with status BadRequest; the constructors are
 * private, so OK and InvalidOperation are the only ways to build one, and each leaves the other
 * member at its default (Issue null, or Data as default(T)).
 */
using System.Net;

namespace Quanotia.Contracts.Api
{
    public class ApiIntermediateSingleResult<T>
    {
        private ApiIntermediateSingleResult(HttpStatusCode status, string returnToClient)
        {
            Status = status;
            Issue = returnToClient;
        }

        private ApiIntermediateSingleResult(HttpStatusCode status, T returnToClient)
        {
            Status = status;
            Data = returnToClient;
        }

        public HttpStatusCode Status { get; }
        public string Issue { get; }
        public T Data { get; }

        public static ApiIntermediateSingleResult<T> OK(T data) => new ApiIntermediateSingleResult<T>(HttpStatusCode.OK, data);
        public static ApiIntermediateSingleResult<T> InvalidOperation(string toReturnToClient) => new ApiIntermediateSingleResult<T>(HttpStatusCode.BadRequest, toReturnToClient);
    }
}
