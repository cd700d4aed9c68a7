/*
 * Holds a repeating power-mode window: a local time of day and duration, active on chosen days in
 * a named IANA time zone, with the inverter mode pair to apply.
 */
namespace Quanotia.Contracts.Api.Settings
{
    using System;
    using Quanotia.Contracts.Api.Settings;
    using Quanotia.Contracts.DeviceSettings;

    public class DailyPowerModeSchedule
    {
        public DailyPowerModeSchedule(string id, TimeSpan startTimeLocal, TimeSpan duration, ScheduleDays daysOfWeekActive, string timeZoneIANA, InverterModePair mode)
        {
            this.Id = id;
            this.StartTimeLocal = startTimeLocal;
            this.Duration = duration;
            this.DaysOfWeekActive = daysOfWeekActive;
            this.TimeZoneIANA = timeZoneIANA;
            this.Mode = mode;
        }

        public string Id { get; }
        public TimeSpan StartTimeLocal { get; }
        public TimeSpan Duration { get; }
        /// <summary>
        /// This is the only settable property, so the active days can change after construction.
        /// </summary>
        public ScheduleDays DaysOfWeekActive { get; set; }
        public string TimeZoneIANA { get; }

        public InverterModePair Mode { get; }
    }
}
