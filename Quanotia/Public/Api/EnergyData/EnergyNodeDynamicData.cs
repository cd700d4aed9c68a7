/*
 * Base record for one timestamped reading. Subclasses add the measured values. JsonProperty Order
 * -2 makes Json.NET write TimestampUtc before properties that keep the default order.
 */
using Newtonsoft.Json;
using Quanotia.Public.Metadata;
using System;

namespace Quanotia.Public.Api.EnergyData
{
    public class EnergyNodeDynamicData
    {
        public EnergyNodeDynamicData(DateTime timestampUtc)
        {
            TimestampUtc = timestampUtc;
        }

        [JsonProperty(Order = -2), MelreRa("Updated time")]
        public DateTime TimestampUtc { get; }
    }
}
