/*
 * A stored schedule: its Guid, site, notes, absolute UTC start, duration and desired mode, all
 * fixed at construction; ScheduleWithNmiDto extends it with an NMI.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class ScheduleDto
    {
        public ScheduleDto(Guid scheduleId, string siteId, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
        {
            ScheduleId = scheduleId;
            SiteId = siteId;
            UserNotes = userNotes;
            StartTimeUtc = startTimeUtc;
            Duration = duration;
            DesiredMode = desiredMode;
        }

        public Guid ScheduleId { get; }
        public string SiteId { get; }
        public string UserNotes { get; }
        public DateTime StartTimeUtc { get; }
        public TimeSpan Duration { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
