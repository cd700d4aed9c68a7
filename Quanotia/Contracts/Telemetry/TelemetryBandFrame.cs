/*
 * Pairs a UTC timestamp with one data sample of any type; Json.NET deserializes it through the
 * constructor.
 */
using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class TelemetryBandFrame<T>
    {
        public TelemetryBandFrame(DateTime timestampUtc, T data)
        {
            TimestampUtc = timestampUtc;
            Data = data;
        }

        [JsonProperty]
        public DateTime TimestampUtc { get; private set; }

        [JsonProperty]
        public T Data { get; private set; }
    }
}
