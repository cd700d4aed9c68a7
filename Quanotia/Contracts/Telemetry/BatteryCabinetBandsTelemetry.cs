/*
 * Holds the decoded temperature and fan-state band frames of one battery cabinet for JSON.
 * Json.NET fills the private setters through the JsonProperty attributes, so the parameterless
 * constructor can be used for deserialisation.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class BatteryCabinetBandsTelemetry
    {
        public BatteryCabinetBandsTelemetry() { }

        public BatteryCabinetBandsTelemetry(TelemetryBandFrame<BatteryCabinetTemperatureBandTelemetry> temperatureBand, TelemetryBandFrame<BatteryCabinetFanStateBandTelemetry> fanStateBand)
        {
            TemperatureBand = temperatureBand;
            FanStateBand = fanStateBand;
        }

        [JsonProperty]
        public TelemetryBandFrame<BatteryCabinetTemperatureBandTelemetry> TemperatureBand { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<BatteryCabinetFanStateBandTelemetry> FanStateBand { get; private set; }
    }
}
