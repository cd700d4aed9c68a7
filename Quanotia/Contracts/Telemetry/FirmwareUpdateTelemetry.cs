using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Reported telemetry on progress through the current firmware update
    /// process if there is one.
    /// </summary>
    public class FirmwareUpdateTelemetry
    {
        /// <summary>
        /// This parameterless constructor exists for deserialisation, which fills the private
        /// setters.
        /// </summary>
        public FirmwareUpdateTelemetry() { }

        /// <summary>
        /// Constructs a new firmware update progress ready for serialisation.
        /// </summary>
        /// <param name="arm">
        /// A progress update reported via the ARM processor.
        /// </param>
        /// <param name="dsp">
        /// Same as above but for the DSP.
        /// </param>
        /// <param name="criteria">
        /// Allows tracking of criteria checked (such as checksumming).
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
        public FirmwareUpdateTelemetry(
            List<IndividualFirmwareUpdateTelemetry> arm,
            List<IndividualFirmwareUpdateTelemetry> dsp,
            Dictionary<string, bool> criteria,
            string status,
            string configurationId,
            DateTime? startedAt,
            DateTime? completedAt)
        {
            // No checks are made. ARM, DSP and Criteria may each be null, and the two timestamps
            // are not compared with each other.
            ARM = arm;
            DSP = dsp;
            Criteria = criteria;
            Status = status;
            ConfigurationId = configurationId;
            StartedAt = startedAt;
            CompletedAt = completedAt;
        }

        /// <summary>
        /// A progress update reported via the ARM processor.
        /// </summary>
        [JsonProperty]
        public List<IndividualFirmwareUpdateTelemetry> ARM { get; private set; }

        /// <summary>
        /// Same as above but for the DSP.
        /// </summary>
        [JsonProperty]
        public List<IndividualFirmwareUpdateTelemetry> DSP { get; private set; }

        /// <summary>
        /// Allows tracking of criteria checked (such as checksumming).
        /// </summary>
        [JsonProperty]
        public Dictionary<string, bool> Criteria { get; private set; }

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
