/*
 * Same schedule request as the serial-number variant, but aimed at a site id.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class CreateScheduleRequestDto : ICreateScheduleRequestDto
    {
        public CreateScheduleRequestDto(string siteId, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
        {
            SiteId = siteId;
            UserNotes = userNotes;
            StartTimeUtc = startTimeUtc;
            Duration = duration;
            DesiredMode = desiredMode;
        }

        public string SiteId { get; }
        public string UserNotes { get; }
        /// <summary>
        /// Nullable, though always set through the constructor, which takes non-nullable arguments.
        /// </summary>
        public DateTime? StartTimeUtc { get; }
        public TimeSpan? Duration { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
