/*
 * Immutable base view model for one schedule entry, with an id, a start and end time, optional
 * repeat days and a time zone name. The inverter and smart relay schedule items build on it.
 */
using System;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class GenericScheduleItemViewModel
    {
        /// <summary>
        /// Stores the arguments as given and does no checks, so an end earlier than the start, or a
        /// null id or time zone, is passed through.
        /// </summary>
        public GenericScheduleItemViewModel(string id, DateTimeOffset startTime, DateTimeOffset endTime, ScheduleDays? scheduleDays, string timezone)
        {
            Id = id;
            StartTime = startTime;
            EndTime = endTime;
            ScheduleDays = scheduleDays;
            Timezone = timezone;
        }

        public string Id { get; }
        public DateTimeOffset StartTime { get; }
        public DateTimeOffset EndTime { get; }
        public ScheduleDays? ScheduleDays { get; }
        public string Timezone { get; }
    }
}
