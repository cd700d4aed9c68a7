/*
 * ScheduleDto plus the NMI; the base constructor fills every other field before Nmi is set.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class ScheduleWithNmiDto : ScheduleDto
    {
        public ScheduleWithNmiDto(Guid scheduleId, string siteId, string nmi, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
            : base(scheduleId, siteId, userNotes, startTimeUtc, duration, desiredMode)
        {
            Nmi = nmi;
        }

        public string Nmi { get; }
    }
}
