/*
 * Immutable telemetry health summary for one serial number, holding the last telemetry time and
 * the minutes since then. For each of three audiences (Rb, installer, home user) it keeps an
 * incident count and a nullable unhealthy-at time. All values come through the constructor.
 */
using System;

namespace Quanotia.Data.Models
{
    public class MetricsTelemetryModel
    {
        public MetricsTelemetryModel(string serialNumber, DateTime lastTelemetryUtc, int minutesSinceLastTelemetry,
            int incidentsForRb, int incidentsForInstaller, int incidentsForHomeUser,
            DateTime? unhealthyAtUtcRb, DateTime? unhealthyAtUtcInstaller, DateTime? unhealthyAtUtcHomeUser)
        {
            SerialNumber = serialNumber;
            LastTelemetryUtc = lastTelemetryUtc;
            MinutesSinceLastTelemetry = minutesSinceLastTelemetry;
            IncidentsForRb = incidentsForRb;
            IncidentsForInstaller = incidentsForInstaller;
            IncidentsForHomeUser = incidentsForHomeUser;
            UnhealthyAtUtcRb = unhealthyAtUtcRb;
            UnhealthyAtUtcInstaller = unhealthyAtUtcInstaller;
            UnhealthyAtUtcHomeUser = unhealthyAtUtcHomeUser;
        }

        public string SerialNumber { get; }
        public DateTime LastTelemetryUtc { get; }
        public int MinutesSinceLastTelemetry { get; }
        public int IncidentsForRb { get; }
        public int IncidentsForInstaller { get; }
        public int IncidentsForHomeUser { get; }
        /// <summary>
        /// Each UnhealthyAtUtc value is null when none was supplied, while the incident counts are
        /// plain ints and cannot be null.
        /// </summary>
        public DateTime? UnhealthyAtUtcRb { get; }
        public DateTime? UnhealthyAtUtcInstaller { get; }
        public DateTime? UnhealthyAtUtcHomeUser { get; }
    }
}
