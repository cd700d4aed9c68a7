/*
 * Pairs a device identity with its list of system statuses. The constructor keeps both references
 * as given, with no copy and no null check.
 */
using System.Collections.Generic;
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Quanotia.Dashboard
{
    public class BaseDeviceWithStatuses
    {
        public BaseDeviceWithStatuses(BaseAboutDeviceLite device, List<SystemStatusWithTelemetry> statuses)
        {
            BaseAboutDevice = device;
            Statuses = statuses;
        }

        public BaseAboutDeviceLite BaseAboutDevice { get; }
        public List<SystemStatusWithTelemetry> Statuses { get; }
    }
}
