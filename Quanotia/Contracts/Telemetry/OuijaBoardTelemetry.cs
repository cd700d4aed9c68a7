using System;
using Newtonsoft.Json;
using Quanotia.Utils;

namespace Quanotia.Contracts.Telemetry {
    /// <summary>
    /// Device-level status reported by a field device, covering versions, uptime, clock, network
    /// and temperature.
    /// </summary>
    public class OuijaBoardTelemetry
    {
        /// <summary>
        /// Stays null until set, so readers must allow a missing version.
        /// </summary>
        public Version RossVersion { get; set; } = null;

        /// <summary>
        /// Unsigned, so uptime can never be negative.
        /// </summary>
        public ulong RossUpTimeMilliseconds { get; set; }

        public Version OSVersion { get; set; }

        public string HardwareVersion { get; set; }

        /// <summary>
        /// Read and written through LocalDateTimeOffsetConverter rather than the default date
        /// handling.
        /// </summary>
        [JsonConverter(typeof(LocalDateTimeOffsetConverter))]
        public DateTimeOffset? WindowsTime { get; set; }

        public string TimeZone { get; set; }
        
        /// <summary>
        /// Stored beside TimeZone, and nothing here checks that the two agree.
        /// </summary>
        public TimeSpan Offset { get; set; }

        public string ComputerName { get; set; }

        /// <summary>
        /// A single address, while IPs may list several and may be null.
        /// </summary>
        public string IP { get; set; }

        public string[] IPs { get; set; }
        
        /// <summary>
        /// Indicates if the ouija has synced it's time with an NTP server on the network.
        /// This allows us ensure the time it reports on it's dashboard and it's relayed 
        /// timestamps are accurate.
        /// </summary>
        public bool? HasTimeSynced { get; set; }
        
        /// <summary>
        /// A log of how many times the ouija has restarted the ross and oidq applications.
        /// </summary>
        public int SoftwareTimeEpoch { get; set; }
        
        /// <summary>
        /// A reading from the ouijas internal thermometer
        /// </summary>
        public float Temperature { get; set; }
    }
}
