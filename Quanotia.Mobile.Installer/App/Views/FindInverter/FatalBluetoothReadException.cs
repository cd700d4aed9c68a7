/*
 * Exception type that passes a message and the causing inner exception straight to
 * System.Exception.
 */
namespace Quanotia.Mobile.Installer.App.Views.FindInverter
{
    public class FatalBluetoothReadException : System.Exception
    {
        public FatalBluetoothReadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
