/*
 * Holds one battery's peak input and output power, each with the UTC time it occurred, identified
 * by Index; a missing peak or time is null.
 */
using Newtonsoft.Json;
using Quanotia.Units;
using System;

namespace Quanotia.Contracts.Telemetry
{
    public class PylonBatteryAggregateTelemetry
    {
        public PylonBatteryAggregateTelemetry(int index, Watt? maxInputP, DateTime? maxInputPTimestampUtc, Watt? maxOutputP, DateTime? maxOutputPTimestampUtc)
        {
            Index = index;
            MaxInputP = maxInputP;
            MaxInputPTimestampUtc = maxInputPTimestampUtc;
            MaxOutputP = maxOutputP;
            MaxOutputPTimestampUtc = maxOutputPTimestampUtc;
        }
        /// <summary>
        /// The setters are private, so JsonProperty on each property is what allows Json.NET to
        /// assign it during deserialization.
        /// </summary>
        [JsonProperty]
        public int Index { get; private set; }
        [JsonProperty]
        public Watt? MaxInputP { get; private set; }
        [JsonProperty]
        public DateTime? MaxInputPTimestampUtc { get; private set; }
        [JsonProperty]
        public Watt? MaxOutputP { get; private set; }
        [JsonProperty]
        public DateTime? MaxOutputPTimestampUtc { get; private set; }
    }
}
