/*
 * Logging severities in increasing order, Verbose=0 through Fatal=5.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    public enum LogLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
