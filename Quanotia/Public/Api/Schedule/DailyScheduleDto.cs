/*
 * A repeating schedule for a site: a start time as a TimeSpan, a duration, the days flagged in
 * DaysActive and an IANA time zone name, unlike ScheduleDto, which uses an absolute UTC start.
 */
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class DailyScheduleDto
    {
        public DailyScheduleDto(string siteId, TimeSpan startTime, TimeSpan duration, ScheduleDays daysActive, string timezoneIANA, QuanotiaPowerModeDto desiredMode)
        {
            SiteId = siteId;
            StartTime = startTime;
            Duration = duration;
            DaysActive = daysActive;
            TimezoneIANA = timezoneIANA;
            DesiredMode = desiredMode;
        }

        public string SiteId { get; }
        public TimeSpan StartTime { get; }
        public TimeSpan Duration { get; }
        public ScheduleDays DaysActive { get; }
        public string TimezoneIANA { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
