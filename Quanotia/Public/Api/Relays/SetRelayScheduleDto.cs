/*
 * Holds a relay schedule sent in to be added, and GetIssues checks it before use. GetIssues first
 * sorts the object into absolute or recurring mode by which nullable fields are set, and rejects a
 * mix of both or no data at all. It then tests only the fields of the chosen mode and returns the
 * first problem as a message, or null when none is found. The caller supplies the current time, so
 * the check for an end in the past depends on that argument.
 */
using Quanotia.Public.Api.Schedule;
using Quanotia.Contracts.DeviceSettings;
using System;

namespace Quanotia.Public.Api.Relays
{
    /// <summary>
    /// Relay schedule to add. It must be purely absolute (StartUtc and EndUtc) or purely recurring
    /// (days, start and duration).
    /// </summary>
    public class SetRelayScheduleDto
    {
        public Guid? Id { get; set; }

        public ScheduleDays? DaysOfWeekActive { get; set; }

        public DateTime? StartUtc { get; set; }

        public DateTime? EndUtc { get; set; }

        public TimeSpan? StartRecurring { get; set; }

        public TimeSpan? DurationRecurring { get; set; }

        public SetRelayScheduleDto(Guid id, ScheduleDays? daysOfWeekActive, DateTime? startUtc, DateTime? endUtc, TimeSpan? startRecurring, TimeSpan? durationRecurring)
        {
            Id = id;
            DaysOfWeekActive = daysOfWeekActive;
            StartUtc = startUtc;
            EndUtc = endUtc;
            StartRecurring = startRecurring;
            DurationRecurring = durationRecurring;
        }

        /// <returns>null if it is valid, or an issue string</returns>
        public string GetIssues(DateTime nowUtc)
        {
            // Setting even one field of a group counts as using that mode, so a lone StartUtc
            // still makes the schedule absolute and is then reported as missing EndUtc.
            bool usingAbsolute = (StartUtc.HasValue || EndUtc.HasValue);
            bool usingRecurring = (DaysOfWeekActive.HasValue || StartRecurring.HasValue || DurationRecurring.HasValue);
            if (usingAbsolute && usingRecurring)
            {
                return "A schedule must be either absolute or recurring";
            }
            else if(!usingAbsolute && !usingRecurring)
            {
                return "No data";
            }
            else
            {
                if (StartUtc.HasValue || EndUtc.HasValue)
                {
                    if (!StartUtc.HasValue)
                    {
                        return "StartUtc is missing";
                    }
                    else if (!EndUtc.HasValue)
                    {
                        return "EndUtc is missing";
                    }
                    else if (StartUtc.Value > EndUtc.Value)
                    {
                        return "StartUtc is after EndUtc";
                    }
                    else if (EndUtc.Value - StartUtc.Value < System.TimeSpan.FromSeconds(1))
                    {
                        return "Schedule too short";
                    }
                    else if (EndUtc.Value < nowUtc)
                    {
                        return "Schedule ends in the past";
                    }
                }
                else
                {
                    // Recurring mode only checks that each value is present, so values such as a
                    // zero or negative DurationRecurring are not rejected here.
                    if (!DaysOfWeekActive.HasValue)
                    {
                        return "DaysOfWeekActive is missing";
                    }
                    else if (!StartRecurring.HasValue)
                    {
                        return "StartRecurring is missing";
                    }
                    else if (!DurationRecurring.HasValue)
                    {
                        return "DurationRecurring is missing";
                    }
                }
            }
            return null;
        }
    }
}
