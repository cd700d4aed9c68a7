/*
 * Describes an immutable recurring power-mode schedule for the device with the given serial
 * number. The constructor sets every get-only property once, and nothing validates the values.
 */
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Public.Api.Schedule
{
    /// <summary>
    /// Daily schedule like DailyScheduleDto, but keyed by inverter serial number instead of site
    /// id.
    /// </summary>
    public class DailyScheduleSnDto
    {
        public DailyScheduleSnDto(string serialNumber, TimeSpan startTime, TimeSpan duration, ScheduleDays daysActive, string timezoneIANA, QuanotiaPowerModeDto desiredMode)
        {
            SerialNumber = serialNumber;
            StartTime = startTime;
            Duration = duration;
            DaysActive = daysActive;
            TimezoneIANA = timezoneIANA;
            DesiredMode = desiredMode;
        }

        public string SerialNumber { get; }
        /// <summary>
        /// A time of day read in the TimezoneIANA zone, not UTC. The schedule then runs for
        /// Duration on each day flagged in DaysActive.
        /// </summary>
        public TimeSpan StartTime { get; }
        public TimeSpan Duration { get; }
        public ScheduleDays DaysActive { get; }
        public string TimezoneIANA { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
