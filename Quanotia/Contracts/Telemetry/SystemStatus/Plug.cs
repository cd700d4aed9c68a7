using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// For holding status of collect-and-return statistics for a smart plug.
    /// </summary>
    public class Plug : IoTDevice
    {
        /// <summary>
        /// Adds nothing; every status field is inherited from IoTDevice.
        /// </summary>
        public Plug()
        {
        }
    }
}
