/*
 * Holds the undecoded byte payloads of a cabinet's temperature and fan-state band frames, the same
 * two bands that BatteryCabinetBandsTelemetry holds decoded.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class BatteryCabinetRawBandsTelemetry
    {
        public BatteryCabinetRawBandsTelemetry() { }

        /// <summary>
        /// The constructor stores each frame as given, with no null checks.
        /// </summary>
        public BatteryCabinetRawBandsTelemetry(TelemetryBandFrame<byte[]> temperatureBand, TelemetryBandFrame<byte[]> fanStateBand)
        {
            TemperatureBand = temperatureBand;
            FanStateBand = fanStateBand;
        }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> TemperatureBand { get; private set; }

        [JsonProperty]
        public TelemetryBandFrame<byte[]> FanStateBand { get; private set; }
    }
}
