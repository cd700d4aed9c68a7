/*
 * Schedule request aimed at an NMI; unlike the site and serial-number variants it implements no
 * interface and keeps the start time and duration non-nullable.
 */
using System;

namespace Quanotia.Public.Api.Schedule
{
    public class CreateScheduleRequestDtoByNmi
    {
        public CreateScheduleRequestDtoByNmi(string nmi, string userNotes, DateTime startTimeUtc, TimeSpan duration, QuanotiaPowerModeDto desiredMode)
        {
            Nmi = nmi;
            UserNotes = userNotes;
            StartTimeUtc = startTimeUtc;
            Duration = duration;
            DesiredMode = desiredMode;
        }

        public string Nmi { get; }
        public string UserNotes { get; }
        public DateTime StartTimeUtc { get; }
        public TimeSpan Duration { get; }
        public QuanotiaPowerModeDto DesiredMode { get; }
    }
}
