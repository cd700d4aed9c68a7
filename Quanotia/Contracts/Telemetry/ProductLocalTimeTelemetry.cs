using Quanotia.Public;
using System;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Class to represent an gateway's local and time zone information
    /// </summary>
    public class ProductLocalTimeTelemetry
    {
        /// <summary>
        /// LocalTime and TimeZone are stored as given, with no check that they agree with each
        /// other.
        /// </summary>
        public ProductLocalTimeTelemetry(DateTime localTime, string timeZone, LocalTimeSource source)
        {
            LocalTime = localTime;
            TimeZone = timeZone;
            Source = source;
        }

        /// <summary>
        /// Local Time
        /// </summary>
        /// <example>2020-09-14T05:40:24.0821419+02:00</example>
        public DateTime LocalTime { get; private set; }

        /// <summary>
        /// TimeZone
        /// </summary>
        /// <example>Australia/Adelaide</example>
        public string TimeZone { get; private set; }

        /// <summary>
        /// Source
        /// </summary>
        public LocalTimeSource Source { get; private set; }
    }
}
