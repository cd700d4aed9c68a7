/*
 * Exception for API responses that either wraps an underlying exception or carries the exception
 * type and message reported by the server.
 */
namespace Quanotia.Mobile.Installer.Contracts
{
    public class ApiResponseException : System.Exception
    {
        public ApiResponseException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Sets no InnerException; the server's type and message are kept separately in the two
        /// read-only properties.
        /// </summary>
        public ApiResponseException(string message, string serverExceptionType, string serverExceptionMessage) : base(message)
        {
            ServerExceptionMessage = serverExceptionMessage;
            ServerExceptionType = serverExceptionType;
        }

        public string ServerExceptionType { get; }

        public string ServerExceptionMessage { get; }
    }
}
