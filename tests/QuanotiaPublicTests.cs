/*
 * Exercises the public API's data types directly, without services: operating-envelope request
 * validation, relay schedule issues, the compliance report's CSV row and the id lookup on a
 * multiple-result element. The validators take the current time as an argument. Every case passes
 * the fixed Now, so each result is the same on any day.
 */
using Quanotia.Api.OperatingEnvelope;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Public.Api;
using Quanotia.Public.Api.OperatingEnvelope;
using Quanotia.Public.Api.Relays;
using Xunit;

namespace Quanotia.Tests
{
    // Part 007: public API DTOs and their validation.
    public class QuanotiaPublicTests
    {
        /// <summary>
        /// Fixed UTC instant. The requests and schedules are built relative to it, and the same
        /// value goes to the validators as the current time.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2026, 12, 14, 12, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void OperatingEnvelopeRequestNeedsStartEndAndOneLimit()
        {
            // Local factory that varies only the start and the export limit. The end stays one
            // hour after Now and every other limit stays null.
            CreateOperatingEnvelopeWithNmiRequestDto Request(DateTime start, int? maxExportW) =>
                new CreateOperatingEnvelopeWithNmiRequestDto("event", "NMI", start, Now.AddHours(1), null, maxExportW, null, null, null);

            Assert.StartsWith("At least one", Request(Now, null).BasicValidate(Now));
            // A limit of zero counts as present. Only a request with every limit null is refused.
            Assert.Null(Request(Now, 0).BasicValidate(Now));
            // A start 25 hours before Now is refused, while a start at Now passes.
            Assert.StartsWith("Start time cannot be so far in the past", Request(Now.AddDays(-1).AddHours(-1), 0).BasicValidate(Now));
        }

        [Fact]
        public void OperatingEnvelopeRequestRejectsPastEndAndLongEventId()
        {
            Assert.StartsWith("End time cannot be in the past",
                new CreateOperatingEnvelopeWithNmiRequestDto("event", "NMI", Now.AddHours(-2), Now.AddHours(-1), null, 0, null, null, null).BasicValidate(Now));
            // An id of 129 characters is refused. The message is checked by prefix only.
            Assert.StartsWith("Max length for event id",
                new CreateOperatingEnvelopeWithNmiRequestDto(new string('e', 129), "NMI", Now, Now.AddHours(1), null, 0, null, null, null).BasicValidate(Now));
        }

        /// <summary>
        /// Each row holds hour offsets from Now for the absolute start and end, the recurring start
        /// hour, the duration in hours, the days, and the expected issue text. A null issue means
        /// the schedule is accepted.
        /// </summary>
        [Theory]
        [InlineData(0, 2, null, null, null, null)]
        [InlineData(null, null, 8, 2, ScheduleDays.Monday, null)]
        [InlineData(0, 2, 8, null, null, "A schedule must be either absolute or recurring")]
        [InlineData(null, null, null, null, null, "No data")]
        [InlineData(null, 2, null, null, null, "StartUtc is missing")]
        [InlineData(2, 1, null, null, null, "StartUtc is after EndUtc")]
        [InlineData(-3, -2, null, null, null, "Schedule ends in the past")]
        [InlineData(null, null, 8, null, ScheduleDays.Monday, "DurationRecurring is missing")]
        public void RelayScheduleIsAbsoluteOrRecurring(int? startHours, int? endHours, int? startRecurringHours, int? durationHours, ScheduleDays? days, string issue)
        {
            var schedule = new SetRelayScheduleDto(Guid.NewGuid(), days,
                startHours == null ? null : Now.AddHours(startHours.Value), endHours == null ? null : Now.AddHours(endHours.Value),
                startRecurringHours == null ? null : TimeSpan.FromHours(startRecurringHours.Value),
                durationHours == null ? null : TimeSpan.FromHours(durationHours.Value));

            Assert.Equal(issue, schedule.GetIssues(Now));
        }

        [Fact]
        public void ComplianceRowMatchesTheCsvHeader()
        {
            var row = new OperatingEnvelopeComplianceReportRow("NMI1", "S1", 5000, new DateTime(2026, 1, 2, 3, 4, 5), "1 Main St", null,
                "SA", "5000", "Adelaide", true, null, "No", "Yes", "Generating", "ok");

            // Strings are quoted, and a null string becomes an empty quoted field. The number and
            // the other null stay unquoted, and the date is written with a trailing Z.
            Assert.Equal("\"NMI1\",\"S1\",5000,\"2026-01-02T03:04:05Z\",\"1 Main St\",\"\",\"SA\",\"5000\",\"Adelaide\",\"True\",,\"No\",\"Yes\",\"Generating\",\"ok\"",
                row.ToCSVRecord());
            // Splitting on commas counts the columns correctly here only because no field holds a
            // comma.
            Assert.Equal(OperatingEnvelopeComplianceReportRow.GetCSVFileHeader().Split(',').Length, row.ToCSVRecord().Split(',').Length);
            // The three-argument row fills the two ids and the last column. Every other field is
            // written empty, quoted or unquoted in the same way as above.
            Assert.Equal("\"N\",\"S\",,\"\",\"\",\"\",\"\",\"\",\"\",\"\",,\"\",\"\",\"\",\"why\"", new OperatingEnvelopeComplianceReportRow("N", "S", "why").ToCSVRecord());
        }

        [Fact]
        public void MultipleResultElementIdComesFromDataOrError()
        {
            var id = new RelayControlId("SN1", 1);
            Assert.Same(id, new ResultMultipleElement2<RelayControlSetSingleResponseDto, RelayControlId>(new RelayControlSetSingleResponseDto(id)).GetId());
            Assert.Same(id, new ResultMultipleElement2<RelayControlSetSingleResponseDto, RelayControlId>(new ResultMultipleElementError2<RelayControlId>(id, "offline")).GetId());
            // With no data and a null id on the error, GetId throws a plain Exception.
            Assert.Throws<Exception>(() => new ResultMultipleElement2<RelayControlSetSingleResponseDto, RelayControlId>(new ResultMultipleElementError2<RelayControlId>(null, "x")).GetId());
        }
    }
}
