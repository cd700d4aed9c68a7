/*
 * Same pairing as ListSchedulesResponseDto, but with the NMI-bearing schedule types in both lists.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Schedule
{
    public class ListSchedulesResponseWithNmiDto
    {
        public ListSchedulesResponseWithNmiDto(List<DailyScheduleWithNmiDto> dailySchedules, List<ScheduleWithNmiDto> schedules)
        {
            DailySchedules = dailySchedules;
            Schedules = schedules;
        }

        public List<DailyScheduleWithNmiDto> DailySchedules { get; }
        public List<ScheduleWithNmiDto> Schedules { get; }
    }
}
