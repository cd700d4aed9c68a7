using System.Collections.Generic;
using Newtonsoft.Json;
using Quanotia.Bands;

namespace Quanotia.Contracts.Batteries
{
    /// <summary>
    /// Battery comms unit telemetry as serialised by Newtonsoft.Json. The setters are private or
    /// internal, so the [JsonProperty] attributes are what let the deserialiser fill them.
    /// </summary>
    public class BatteryCommsUnitTelemetry
    {
        /// <summary>
        /// Newtonsoft.Json uses this parameterless constructor when deserialising. Removing it
        /// would make the serialiser look for the other constructor instead.
        /// </summary>
        public BatteryCommsUnitTelemetry() // only required for serialisation
        {
        }

        public BatteryCommsUnitTelemetry(List<TelemetryFrame> rawDataBands, Dictionary<string, BatteryAggregatesTelemetry> aggregates)
        {
            // DataBands is not set here and stays null until internal code assigns it.
            RawDataBands = rawDataBands;
            Aggregates = aggregates;
        }

        [JsonProperty] public List<TelemetryFrame> RawDataBands { get; private set; }
        /// <summary>
        /// Only code in this assembly can set this, because the setter is internal.
        /// </summary>
        [JsonProperty] public List<IDataFrame<DataBackedBand>> DataBands { get; internal set; }

        // Stores the id of the hourly status bands for which telemetry was searched to generate these aggregates. This is intended to allow the data source to
        // determine whether new telemetry has arrived since the aggregates wer last generated.
        [JsonProperty] public Dictionary<string, BatteryAggregatesTelemetry> Aggregates { get; internal set; }
    }
}
