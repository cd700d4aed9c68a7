/*
 * Pairs a cabinet's decoded band frames with the raw byte frames of the same two bands, so one
 * entry holds both forms of the readings.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class IndividualBatteryCabinetTelemetry
    {
        public IndividualBatteryCabinetTelemetry() { }

        public IndividualBatteryCabinetTelemetry(BatteryCabinetBandsTelemetry bands, BatteryCabinetRawBandsTelemetry rawBands)
        {
            Bands = bands;
            RawBands = rawBands;
        }

        [JsonProperty]
        public BatteryCabinetBandsTelemetry Bands { get; private set; }

        [JsonProperty]
        public BatteryCabinetRawBandsTelemetry RawBands { get; private set; }
    }
}
