using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Describes a peer's desired state.
    /// </summary>
    public record PeerDesiredSettings(
        [property: JsonProperty("hostname")] string Hostname);
}
