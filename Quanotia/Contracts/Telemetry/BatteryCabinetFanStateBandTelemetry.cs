/*
 * Carries one fan-state band value, whether the cabinet fan is on, as an ITelemetryBand serialised
 * under opt-out member serialisation.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class BatteryCabinetFanStateBandTelemetry : ITelemetryBand
    {
        public BatteryCabinetFanStateBandTelemetry(bool isFanOn)
        {
            IsFanOn = isFanOn;
        }

        public bool IsFanOn { get; private set; }
    }
}
