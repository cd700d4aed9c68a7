/*
 * Combines device telemetry, product aggregate and local-time telemetry with a processing
 * timestamp under schema version 3.2. OptOut serialization writes every public property, including
 * ProductLocalTimeTelemetry, which has no attribute.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class RossTelemetry
    {
        /// <summary>
        /// As the only constructor, Json.NET uses it when deserializing and matches its parameters
        /// to JSON properties by name.
        /// </summary>
        public RossTelemetry(RossDeviceTelemetry rossDeviceTelemetry, ProductAggregateTelemetry productAggregateTelemetry,
            ProductLocalTimeTelemetry productLocalTimeTelemetry,
            DateTime timestampProcessedUtc)
        {
            RossDeviceTelemetry = rossDeviceTelemetry;
            ProductAggregateTelemetry = productAggregateTelemetry;
            ProductLocalTimeTelemetry = productLocalTimeTelemetry;
            TimestampProcessedUtc = timestampProcessedUtc;
        }

        [JsonProperty]
        public Version SchemaVersion { get; } = new Version(3, 2);

        [JsonProperty]
        public RossDeviceTelemetry RossDeviceTelemetry { get; private set; }

        [JsonProperty]
        public ProductAggregateTelemetry ProductAggregateTelemetry { get; private set; }

        public ProductLocalTimeTelemetry ProductLocalTimeTelemetry { get; private set; }

        [JsonProperty]
        public DateTime TimestampProcessedUtc { get; set; }
    }
}
