/*
 * Exception type signalling no active user account, built from a message alone or with an inner
 * exception.
 */
namespace Quanotia.Mobile.Installer.Contracts
{
    public class NoActiveUserAccountException : System.Exception
    {
        public NoActiveUserAccountException(string message) : base(message) { }

        public NoActiveUserAccountException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
