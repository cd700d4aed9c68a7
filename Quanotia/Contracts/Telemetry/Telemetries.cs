/*
 * Holds an optional system status, given directly or converted from a string by
 * Conversion.ConvertStatus; a null or empty string leaves it null.
 */
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Utils;

namespace Quanotia.Contracts.Telemetry
{
    public class Telemetries
    {
        public Telemetries(string systemStatus)
        {
            SystemStatus = !string.IsNullOrEmpty(systemStatus) ? Conversion.ConvertStatus(systemStatus) : null;
        }

        public Telemetries(SystemStatus.SystemStatus systemStatus)
        {
            SystemStatus = systemStatus;
        }

        public SystemStatus.SystemStatus SystemStatus { get; }
    }
}
