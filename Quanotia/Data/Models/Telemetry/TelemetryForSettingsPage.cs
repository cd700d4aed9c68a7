using System;
using System.Collections.Generic;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Data.Models.Telemetry
{
    /// <summary>
    /// Exposed here for the Settings page, but not endorsing to be used anywhere else for now.
    /// </summary>
    public class TelemetryForSettingsPage
    {
        /// <summary>
        /// Lists are kept as passed and may be null.
        /// </summary>
        public TelemetryForSettingsPage(DateTime timestampUtc, List<ErrorTelemetry> errors, List<EventTelemetry> events)
        {
            TimestampUtc = timestampUtc;
            Errors = errors;
            Events = events;
        }

        /// <summary>
        /// One UTC timestamp for the whole batch of errors and events.
        /// </summary>
        public DateTime TimestampUtc { get; }

        public List<ErrorTelemetry> Errors { get; }

        public List<EventTelemetry> Events { get; }
    }
}
