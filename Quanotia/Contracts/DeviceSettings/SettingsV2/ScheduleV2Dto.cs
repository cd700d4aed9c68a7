using System;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// One schedule of a settings V2 device: either one-off, bounded by StartAtUtc and EndAtUtc,
    /// or recurring on DaysOfWeekActive from StartTimeOfDay for Duration, in the TzAlias zone.
    /// While it runs, the device applies DesiredScheduledSettings.
    /// </summary>
    public sealed class ScheduleV2Dto
    {
        [JsonConstructor]
        public ScheduleV2Dto(int? priority, string tzAlias, DateTime? startAtUtc, DateTime? endAtUtc, byte? daysOfWeekActive,
            TimeSpan? startTimeOfDay, TimeSpan? endTimeOfDay, TimeSpan? duration, SettingsV2DesiredBase settings)
        {
            Priority = priority;
            TzAlias = tzAlias;
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            DaysOfWeekActive = daysOfWeekActive;
            StartTimeOfDay = startTimeOfDay;
            EndTimeOfDay = endTimeOfDay;
            Duration = duration;
            DesiredScheduledSettings = settings;
        }

        [JsonProperty("priority")]
        public int? Priority { get; }

        [JsonProperty("tzAlias")]
        public string TzAlias { get; }

        [JsonProperty("startAtUtc")]
        public DateTime? StartAtUtc { get; }

        [JsonProperty("endAtUtc")]
        public DateTime? EndAtUtc { get; }

        [JsonProperty("daysOfWeekActive")]
        public byte? DaysOfWeekActive { get; }

        [JsonProperty("startTimeOfDay")]
        public TimeSpan? StartTimeOfDay { get; }

        [JsonProperty("endTimeOfDay")]
        public TimeSpan? EndTimeOfDay { get; }

        [JsonProperty("duration")]
        public TimeSpan? Duration { get; }

        [JsonProperty("settings")]
        public SettingsV2DesiredBase DesiredScheduledSettings { get; }
    }
}
