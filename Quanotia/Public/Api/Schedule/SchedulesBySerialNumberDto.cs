/*
 * Repeating and dated schedules of the serial-number kind, as two lists stored as passed.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api.Schedule
{
    public class SchedulesBySerialNumberDto
    {
        public SchedulesBySerialNumberDto(List<DailyScheduleSnDto> dailySchedules, List<ScheduleSnDto> schedules)
        {
            DailySchedules = dailySchedules;
            Schedules = schedules;
        }

        public List<DailyScheduleSnDto> DailySchedules { get; }
        public List<ScheduleSnDto> Schedules { get; }
    }
}
