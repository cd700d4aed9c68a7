/*
 * Holds one read-only row that pairs an alert with a single recorded action and the time of the
 * device's last system status. Every value is set once through the constructor and exposed by
 * getter-only properties.
 */
using NodaTime;
using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Model for querying the Alert Action View in the database.
    /// Used for retrieving and reporting - should be read only.
    /// </summary>
    public class AlertActionModel
    {
        /// <summary>
        /// No argument is checked, so null strings and null times are stored exactly as given.
        /// </summary>
        public AlertActionModel(Guid alertId, string serialNumber, string watchdogDeviceId, string monitorConditionType,
            string action, string actionResult, string actionDetails, DateTime? actionCreatedOnUtc,
            DateTime? lastSystemStatusReceived)
        {
            AlertId = alertId;
            SerialNumber = serialNumber;
            WatchdogDeviceId = watchdogDeviceId;
            MonitorConditionType = monitorConditionType;
            Action = action;
            ActionResult = actionResult;
            ActionDetails = actionDetails;
            ActionCreatedOnUtc = actionCreatedOnUtc;
            LastSystemStatusReceived = lastSystemStatusReceived;
        }

        public Guid AlertId { get; }
        public string SerialNumber { get; }
        public string WatchdogDeviceId { get; }
        public string MonitorConditionType { get; }
        public string Action { get; }
        public string ActionResult { get; }
        public string ActionDetails { get; }
        /// <summary>
        /// Nullable DateTime, so a row can be built with no action time or status time;
        /// ActionTakenModel records its time as a NodaTime Instant instead.
        /// </summary>
        public DateTime? ActionCreatedOnUtc { get; }
        public DateTime? LastSystemStatusReceived { get; }
    }
}
