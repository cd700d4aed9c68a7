/*
 * Setting change for site-level options: a modbus server switch, the inverter role, an execution
 * interval and a map of peers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quanotia.Contracts.Api.Settings
{
    public class SiteSettingsChangeRequestDto : SettingChangeRequestDto
    {
        /// <summary>
        /// The JsonProperty names fix the camelCase keys that Newtonsoft.Json reads and writes,
        /// whatever the C# property is called.
        /// </summary>
        [JsonProperty("modbusServerEnable")]
        public bool ModbusServerEnable { get; set; }

        [JsonProperty("inverterRole")]
        public string InverterRole { get; set; }

        [JsonProperty("executionInterval")]
        public string ExecutionInterval { get; set; }

        [JsonProperty("peers")]
        public Dictionary<string,PeerInfoDto> Peers { get; set; }
    }

    /// <summary>
    /// One peer entry, holding only its hostname; peers are keyed by a string in the dictionary
    /// above.
    /// </summary>
    public class PeerInfoDto
    {
        public string Hostname { get; set; }
    }
}
