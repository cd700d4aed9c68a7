/*
 * Top-level grid-tie telemetry message with a schema version, a fresh MessageId per instance and
 * an error list. The constructor creates the inverter and board sections, so both are non-null
 * right after construction.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    [JsonObject(MemberSerialization.OptOut)]
    public class GridTieTransportTelemetry
    {
        /// <summary>
        /// Defaults to version 4.1 unless a setter or a deserialised value replaces it.
        /// </summary>
        [JsonProperty] public Version SchemaVersion { get; set; } = new Version(4, 1);
        [JsonProperty] public Guid MessageId { get; set; } = Guid.NewGuid();
        [JsonProperty] public List<ErrorTelemetry> Errors { get; } = new List<ErrorTelemetry>();

        public GridTieTransportTelemetry()
        {
            this.Inverter = new InverterTelemetry();
            this.OuijaBoard = new OuijaBoardTelemetry();
        }

        [JsonProperty]
        public DateTime TimestampUtc { get; set; }
        [JsonProperty]
        public InverterTelemetry Inverter { get; set; }
        [JsonProperty]
        public OuijaBoardTelemetry OuijaBoard { get; set; }
        /// <summary>
        /// Unlike the other properties it has no JsonProperty attribute, and the constructor leaves
        /// it null.
        /// </summary>
        public EmsTelemetry Ems { get; set; }
    }
}
