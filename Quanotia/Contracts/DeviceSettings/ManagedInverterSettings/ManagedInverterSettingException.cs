/*
 * Defines the exception for managed inverter setting failures, with the three usual constructors
 * that pass any message and inner exception to System.Exception.
 */
namespace Quanotia.Contracts.DeviceSettings.ManagedInverterSettings
{
    public class ManagedInverterSettingException : System.Exception
    {
        public ManagedInverterSettingException()
        {
        }

        public ManagedInverterSettingException(string message)
            : base(message)
        {
        }

        public ManagedInverterSettingException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
