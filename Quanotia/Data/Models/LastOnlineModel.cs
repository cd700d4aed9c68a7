/*
 * Settable record of a serial number's last telemetry time, the minutes since it arrived, and an
 * online flag.
 */
using System;

namespace Quanotia.Data.Models
{
    public class LastOnlineModel
    {
        public string SerialNumber { get; set; }
        public DateTime LastTelemetryUtc { get; set; }
        public int MinutesSinceLastTelemetry { get; set; }
        public bool Online { get; set; }
    }
}
