/*
 * Exception type with a message-only constructor and one that also wraps the underlying inner
 * exception.
 */
namespace Quanotia.Mobile.Installer.Contracts
{
    public class InternetConnectivityException : System.Exception
    {
        public InternetConnectivityException(string message) : base(message) { }

        public InternetConnectivityException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
