/*
 * Immutable pair holding a SystemStatus snapshot and its RossTelemetry. The constructor stores
 * both references once, with no null checks or other validation.
 */
using Microsoft.Extensions.Caching.Memory;
using Quanotia.Contracts;
using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class SystemStatusWithTelemetry
    {
        public SystemStatusWithTelemetry(SystemStatus systemStatus, RossTelemetry rossTelemetry)
        {
            SystemStatus = systemStatus;
            RossTelemetry = rossTelemetry;
        }

        public SystemStatus SystemStatus { get; }
        public RossTelemetry RossTelemetry { get; }
    }
}
