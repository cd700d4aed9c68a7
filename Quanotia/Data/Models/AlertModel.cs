/*
 * Holds the current snapshot of one alert for a device serial number, set once in the constructor
 * and read through getter-only properties.
 */
using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// An Alert of a certain type. Shows its current state.
    /// </summary>
    public class AlertModel
    {
        public AlertModel(Guid id, string serialNumber, AlertState state, MonitorCondition monitorCondition, string monitorConditionType)
        {
            Id = id;
            SerialNumber = serialNumber;
            State = state;
            MonitorCondition = monitorCondition;
            MonitorConditionType = monitorConditionType;
        }

        public Guid Id { get; }
        public string SerialNumber { get; }
        public AlertState State { get; }
        /// <summary>
        /// MonitorCondition and MonitorConditionType are stored separately, and nothing checks that
        /// they agree.
        /// </summary>
        public MonitorCondition MonitorCondition { get; }
        public string MonitorConditionType { get; }
    }
}
