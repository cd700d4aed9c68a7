/*
 * Holds battery aggregates as nullable values: peak input and output power, each paired with a
 * nullable UTC timestamp, and a voltage; JsonProperty makes Json.NET serialise each one.
 */
using System;
using Newtonsoft.Json;
using Quanotia.Bands;
using Quanotia.Units;

namespace Quanotia.Contracts.Batteries
{
    public class BatteryAggregatesTelemetry
    {
        [JsonProperty] public Watt? MaxInputP { get; set; }
        [JsonProperty] public DateTime? MaxInputPTimestampUtc { get; set; }
        [JsonProperty] public Watt? MaxOutputP { get; set; }
        [JsonProperty] public DateTime? MaxOutputPTimestampUtc { get; set; }
        [JsonProperty] public Volt? HighestMinCellVoltageWhileIdle { get; set; }
    }
}
