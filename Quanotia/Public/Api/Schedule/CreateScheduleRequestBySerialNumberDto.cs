/*
 * Request to create a schedule for a device named by serial number, starting at a UTC time for a
 * given duration with a desired power mode.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class CreateScheduleRequestBySerialNumberDto : ICreateScheduleRequestDto
    {
        public CreateScheduleRequestBySerialNumberDto(string serialNumber, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
        {
            SerialNumber = serialNumber;
            UserNotes = userNotes;
            StartTimeUtc = startTimeUtc;
            Duration = duration;
            DesiredMode = desiredMode;
        }

        public string SerialNumber { get; }
        public string UserNotes { get; }
        /// <summary>
        /// Nullable, but this constructor takes non-nullable values, so here it always holds one.
        /// </summary>
        public DateTime? StartTimeUtc { get; }
        public TimeSpan? Duration { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
