/*
 * Both kinds of schedule in one response: repeating DailyScheduleDto entries and dated ScheduleDto
 * entries, stored as passed.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Schedule
{
    public class ListSchedulesResponseDto
    {
        public ListSchedulesResponseDto(List<DailyScheduleDto> dailySchedules, List<ScheduleDto> schedules)
        {
            DailySchedules = dailySchedules;
            Schedules = schedules;
        }

        public List<DailyScheduleDto> DailySchedules { get; }
        public List<ScheduleDto> Schedules { get; }
    }
}
