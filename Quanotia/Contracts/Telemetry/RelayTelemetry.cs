/*
 * Carries a relay's boolean state and an optional reason, which is null when none is given; OptOut
 * serializes every public member.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Relay telemetry message
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class RelayTelemetry
    {
        public RelayTelemetry(bool state, RelayReason? reason)
        {
            State = state;
            Reason = reason;
        }
        public bool State { get; set; }
        public RelayReason? Reason { get; set; }
    }
}
