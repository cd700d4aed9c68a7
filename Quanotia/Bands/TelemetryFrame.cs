namespace Quanotia.Bands
{
    using System;

    /// <summary>
    /// The smallest unit block of transferrable data from the Gateway to the core
    /// TelemetryObject equivalent on the device(s)
    /// </summary>
    public class TelemetryFrame
    {
        /// <summary>
        /// Instantiates a new Telemetry Frame
        /// </summary>
        /// <param name="name">The Name of this Telemetry Frame</param>
        /// <param name="timestampUtc">The UTC timestamp of this Telemetry Frame</param>
        /// <param name="data">The String blob of data</param>
        public TelemetryFrame(string name, DateTime timestampUtc, string data)
        {
            // Values are stored as given, with no null or empty checks.
            this.Name = name;
            // The DateTime Kind is not checked, so a caller can store local time under this UTC
            // name.
            this.TimestampUtc = timestampUtc;
            this.Data = data;
        }

        /// <summary>
        /// The Name of this Telemetry Frame (ie, "BCL Data") - is used to map to Controller and Classes
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The UTC timestamp of this Telemetry Frame.
        /// </summary>
        public DateTime TimestampUtc { get; private set; }

        /// <summary>
        /// The String blob of data with its fields colon ":" separated. Special case "nu"/"na" for not-used or
        /// not-applicable is supported for device-backed classes implicitly casting to NULL.
        /// </summary>
        public string Data { get; }
    }
}
