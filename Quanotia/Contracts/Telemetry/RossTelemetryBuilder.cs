/*
 * Wraps a RossTelemetry, parsing it with the device builder's telemetry settings and writing it
 * back with the same settings.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    public class RossTelemetryBuilder
    {
        public RossTelemetryBuilder(RossTelemetry rossTelemetry)
        {
            Data = rossTelemetry;
        }

        public RossTelemetryBuilder(string data)
        {
            Data = JsonConvert.DeserializeObject<RossTelemetry>(data, RossDeviceTelemetryBuilder.JsonSerializerSettings);
            // Only an empty, non-null DataBands list with at least one raw band triggers the
            // rebuild; null DataBands and battery comms units are not checked here.
            if (Data?.RossDeviceTelemetry?.Inverter?.DataBands?.Count == 0
                && (Data?.RossDeviceTelemetry?.Inverter?.RawDataBands?.Count ?? 0) > 0)
            {
                // Null banded frames, that have raw frames, needs to be rebuilt
                Data.RossDeviceTelemetry.RebuildDataBackedBands();
            }
        }

        public RossTelemetry Data { get; private set; }

        public string Json => JsonConvert.SerializeObject(Data, RossDeviceTelemetryBuilder.JsonSerializerSettings);
    }
}
