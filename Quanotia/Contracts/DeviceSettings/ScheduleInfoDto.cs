/*
 * Describes one schedule entry: a priority, an optional UTC start and end, a daily start time and
 * duration, the active days, and an action name with an integer parameter. It is immutable,
 * serialized with short JSON names and compared by value over all eight members.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NodaTime;

namespace Quanotia.Contracts.DeviceSettings
{
    public class ScheduleInfoDto : IEquatable<ScheduleInfoDto>
    {
        public const int UserSchedulePriority = 2;
        public const int QuanotiaSchedulePriority = 3;

        /// <summary>
        /// Kept as a constant so the attribute on EndAtUtc and other code can share the same JSON
        /// name.
        /// </summary>
        public const string EndAtUtcJsonName = "e";

        /// <summary>
        /// The properties are getter-only, so this constructor is the only way values get in, both
        /// for callers and for Json.NET; a missing ActionParameter arrives as 0.
        /// </summary>
        [JsonConstructor]
        public ScheduleInfoDto(int? priority, DateTime? startAtUtc, DateTime? endAtUtc, TimeSpan? dailyStartTime, TimeSpan? scheduleDuration, ScheduleDays? daysOfWeekActive, string actionName, int actionParameter)
        {
            Priority = priority;
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            DailyStartTime = dailyStartTime;
            ScheduleDuration = scheduleDuration;
            DaysOfWeekActive = daysOfWeekActive;
            ActionName = actionName;
            ActionParameter = actionParameter;
        }

        [JsonProperty("p")]
        public int? Priority { get; }

        [JsonProperty("s")]
        public DateTime? StartAtUtc { get; }

        [JsonProperty(EndAtUtcJsonName)]
        public DateTime? EndAtUtc { get; }

        [JsonProperty("st")]
        public TimeSpan? DailyStartTime { get; }

        [JsonProperty("d")]
        public TimeSpan? ScheduleDuration { get; }

        [JsonProperty("da")]
        public ScheduleDays? DaysOfWeekActive { get; }

        [JsonProperty("a")]
        public string ActionName { get; }

        [JsonProperty("ap")]
        public int ActionParameter { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as ScheduleInfoDto);
        }

        /// <summary>
        /// DateTime equality compares ticks only, so two values with the same clock reading but a
        /// different Kind count as equal. ActionName uses ordinal string ==, and a null member
        /// equals only null.
        /// </summary>
        public bool Equals(ScheduleInfoDto other)
        {
            return other != null &&
                   EqualityComparer<int?>.Default.Equals(Priority, other.Priority) &&
                   EqualityComparer<DateTime?>.Default.Equals(StartAtUtc, other.StartAtUtc) &&
                   EqualityComparer<DateTime?>.Default.Equals(EndAtUtc, other.EndAtUtc) &&
                   EqualityComparer<TimeSpan?>.Default.Equals(DailyStartTime, other.DailyStartTime) &&
                   EqualityComparer<TimeSpan?>.Default.Equals(ScheduleDuration, other.ScheduleDuration) &&
                   EqualityComparer<ScheduleDays?>.Default.Equals(DaysOfWeekActive, other.DaysOfWeekActive) &&
                   ActionName == other.ActionName &&
                   ActionParameter == other.ActionParameter;
        }

        /// <summary>
        /// Hashes exactly the members Equals compares, so equal entries hash alike; integer
        /// overflow wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1306289790;
            hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(Priority);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(StartAtUtc);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(EndAtUtc);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(DailyStartTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(ScheduleDuration);
            hashCode = hashCode * -1521134295 + EqualityComparer<ScheduleDays?>.Default.GetHashCode(DaysOfWeekActive);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ActionName);
            hashCode = hashCode * -1521134295 + ActionParameter.GetHashCode();
            return hashCode;
        }
    }
}
