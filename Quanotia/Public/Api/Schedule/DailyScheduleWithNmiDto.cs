/*
 * Extends the daily site schedule with an NMI string. The base constructor stores the shared
 * schedule fields first, then Nmi is set, and all values stay read-only afterward.
 */
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Public.Api.Schedule
{
    /// <summary>
    /// Daily schedule that also carries the site's NMI.
    /// </summary>
    public class DailyScheduleWithNmiDto : DailyScheduleDto
    {
        public DailyScheduleWithNmiDto(string siteId, string nmi, TimeSpan startTime, TimeSpan duration, ScheduleDays daysActive, string timezoneIANA, QuanotiaPowerModeDto desiredMode)
            : base(siteId, startTime, duration, daysActive, timezoneIANA, desiredMode)
        {
            Nmi = nmi;
        }

        public string Nmi { get; }
    }
}
