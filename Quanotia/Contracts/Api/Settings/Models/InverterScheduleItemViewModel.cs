/*
 * Inverter schedule entry that adds an operation mode, a power value in watts and an optional
 * priority to the shared schedule fields. The base constructor stores the common fields before
 * this one sets its own.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class InverterScheduleItemViewModel : GenericScheduleItemViewModel
    {
        public InverterScheduleItemViewModel(string id, DateTimeOffset startTime, DateTimeOffset endTime, ScheduleDays? scheduleDays, string timezone, InverterScheduleOperationModeEnum mode, long powerInWatts, int? priority) : base(id, startTime, endTime, scheduleDays, timezone)
        {
            Mode = mode;
            PowerInWatts = powerInWatts;
            Priority = priority;
        }

        /// <summary>
        /// With Newtonsoft's StringEnumConverter the mode is written as its enum member name rather
        /// than its number, and must be read back the same way.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public InverterScheduleOperationModeEnum Mode { get; }

        public long PowerInWatts { get; }
        public int? Priority { get; }
    }
}
