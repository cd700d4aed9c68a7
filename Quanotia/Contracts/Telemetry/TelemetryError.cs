/*
 * Describes one telemetry error by its type, a text description and an optional numeric code.
 */
namespace Quanotia.Contracts.Telemetry
{
    public class TelemetryError
    {
        public RossDeviceTelemetryError Type { get; set; }

        public string Description { get; set; }

        public uint? ErrorCode { get; set; }
    }
}
