using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Reported telemetry on progress through the current battery firmware
    /// update process if there is one.
    /// </summary>
    public class BatteryFirmwareUpdateTelemetry
    {
        /// <summary>
        /// This parameterless constructor exists for deserialisation, which fills the private
        /// setters through JsonProperty.
        /// </summary>
        public BatteryFirmwareUpdateTelemetry() { }

        /// <summary>
        /// Constructs a new battery firmware progress ready for serialisation.
        /// </summary>
        /// <param name="progress">
        /// Progress on steps of list processing, e.g. where battery is being
        /// updated in a parallel configuration.
        /// </param>
        /// <param name="status">
        /// Current status as a string.
        /// </param>
        /// <param name="configurationId">
        /// String identifying what update configuration was used by the update
        /// process.
        /// </param>
        /// <param name="startedAt">Null if never started.</param>
        /// <param name="completedAt">
        /// Null if never completed; also null if started but not yet completed.
        /// </param>
        public BatteryFirmwareUpdateTelemetry(
            List<IndividualFirmwareUpdateTelemetry> progress,
            string status,
            string configurationId,
            DateTime? startedAt,
            DateTime? completedAt)
        {
            // No validation is done here; if completedAt is set, startedAt is not checked against
            // it.
            Progress = progress;
            Status = status;
            ConfigurationId = configurationId;
            StartedAt = startedAt;
            CompletedAt = completedAt;
        }

        /// <summary>
        /// Progress on steps of list processing, e.g. where battery is being
        /// updated in a parallel configuration.
        /// </summary>
        [JsonProperty]
        public List<IndividualFirmwareUpdateTelemetry> Progress { get; private set; }

        /// <summary>
        /// Current status as a string.
        /// </summary>
        [JsonProperty]
        public string Status { get; private set; }

        /// <summary>
        /// String identifying what update configuration was used by the update
        /// process.
        /// </summary>
        [JsonProperty]
        public string ConfigurationId { get; private set; }

        /// <summary>
        /// Null when never started.
        /// </summary>
        [JsonProperty]
        public DateTime? StartedAt { get; private set; }

        /// <summary>
        /// Null when never completed; also null if update started but not yet
        /// completed.
        /// </summary>
        [JsonProperty]
        public DateTime? CompletedAt { get; private set; }
    }
}
