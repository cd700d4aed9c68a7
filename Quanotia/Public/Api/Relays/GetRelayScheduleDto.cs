/*
 * Carries one relay schedule out to callers as a plain object whose constructor copies its six
 * arguments straight into settable properties, with no checks. Either the absolute pair
 * StartUtc/EndUtc or the three recurring fields are expected to hold values, and the unused group
 * is left null.
 */
using Quanotia.Public.Api.Schedule;
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Public.Api.Relays
{
    /// <summary>
    /// Relay schedule as returned. It uses either the absolute UTC fields or the recurring fields.
    /// </summary>
    public class GetRelayScheduleDto
    {
        public string Id { get; set; }

        public ScheduleDays? DaysOfWeekActive { get; set; }

        public DateTime? StartUtc { get; set; }

        public DateTime? EndUtc { get; set; }

        public TimeSpan? StartRecurring { get; set; }

        public TimeSpan? DurationRecurring { get; set; }

        public GetRelayScheduleDto(string id, ScheduleDays? daysOfWeekActive, DateTime? startUtc, DateTime? endUtc, TimeSpan? startRecurring, TimeSpan? durationRecurring)
        {
            Id = id;
            DaysOfWeekActive = daysOfWeekActive;
            StartUtc = startUtc;
            EndUtc = endUtc;
            StartRecurring = startRecurring;
            DurationRecurring = durationRecurring;
        }
    }
}
