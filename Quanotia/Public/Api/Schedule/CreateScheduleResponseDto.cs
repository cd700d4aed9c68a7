/*
 * Carries the Guid assigned to a created schedule.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class CreateScheduleResponseDto
    {
        public CreateScheduleResponseDto(Guid scheduleId)
        {
            ScheduleId = scheduleId;
        }

        public Guid ScheduleId { get; }
    }
}
