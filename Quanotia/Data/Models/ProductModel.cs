/*
 * Holds a product's latest status and telemetry payloads as raw strings, the time the last status
 * arrived, and optional hub partition, sequence and enqueue metadata.
 */
using System;

namespace Quanotia.Data.Models
{
    public class ProductModel
    {
        public string SerialNumber { get; set; }

        public string LatestSystemStatus { get; set; }

        public string LatestRossTelemetry { get; set; }

        public string LatestRossDeviceTelemetry { get; set; }

        public DateTime? LastSystemStatusReceived { get; set; }

        public string HubPartitionKey { get; set; }

        public long? HubSequenceNumber { get; set; }

        public DateTime? HubEnqueuedTimeUtc { get; set; }
    }
}
