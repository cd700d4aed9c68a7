/*
 * Base for bands that carry a raw encoded byte array plus three timing durations, and that each
 * subclass turns into a telemetry object through AsTelemetry. The constructors either keep the
 * default timings or override them. AsJsonForLogging renders the band as JSON for logs, using the
 * shared formatted settings.
 */
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Telemetry;
using static Quanotia.Utils.Serialization;

namespace Quanotia.Bands
{
    /// <summary>
    /// A <see cref="DataBand"/> is a collection of valuable data about the system.
    /// </summary>
    public abstract class DataBand<TTelemetryType> : IBand
        where TTelemetryType : ITelemetryBand
    {
        public abstract TTelemetryType AsTelemetry();

        /// <summary>
        /// Defaults kept by the single-argument constructor: the band lives 2 minutes, stays fresh
        /// 30 seconds and is reread every 10 seconds.
        /// </summary>
        public Duration TimeToLive { get; protected set; } = Duration.FromMinutes(2);

        public Duration FreshDuration { get; protected set; } = Duration.FromSeconds(30);

        public Duration ReadPeriod { get; protected set; } = Duration.FromSeconds(10);

        public DataBand(byte[] bytes)
        {
            Bytes = bytes;
        }

        public DataBand(byte[] bytes, Duration timeToLive)
        {
            Bytes = bytes;
            // When only one duration is given, time to live, freshness and read period all take
            // that same value.
            TimeToLive = timeToLive;
            FreshDuration = timeToLive;
            ReadPeriod = timeToLive;
        }

        public DataBand(byte[] bytes, Duration timeToLive, Duration freshDuration, Duration readPeriod)
        {
            Bytes = bytes;
            TimeToLive = timeToLive;
            FreshDuration = freshDuration;
            ReadPeriod = readPeriod;
        }

        /// <summary>
        /// This is the encoded raw byte stream.
        /// </summary>
        public byte[] Bytes { get; }

        public string AsJsonForLogging(bool singleLine)
        {
            var text = JsonConvert.SerializeObject(this,
                singleLine ? Formatting.None : Formatting.Indented,
                QuanotiaFormattedJsonSettings
            );
            return text;
        }
    }
}
