/*
 * A schedule that also names the device serial number; it does not derive from ScheduleDto, so it
 * repeats those fields itself.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class ScheduleSnDto
    {
        /// <summary>
        /// Leaves every property at its default, and since these properties have no setters they
        /// stay that way.
        /// </summary>
        public ScheduleSnDto() { }

        public ScheduleSnDto(Guid scheduleId, string siteId, string serialNumber, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
        {
            ScheduleId = scheduleId;
            SiteId = siteId;
            SerialNumber = serialNumber;
            UserNotes = userNotes;
            StartTimeUtc = startTimeUtc;
            Duration = duration;
            DesiredMode = desiredMode;
        }

        public Guid ScheduleId { get; }
        public string SiteId { get; }
        public string SerialNumber { get; }
        public string UserNotes { get; }
        public DateTime StartTimeUtc { get; }
        public TimeSpan Duration { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
