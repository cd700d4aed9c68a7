using Quanotia.Public.Api.OperatingEnvelope;
using Xunit;

namespace Quanotia.Tests
{
    // Part 007: public API DTOs and their validation.
    public class QuanotiaPublicTests
    {
        private static readonly DateTime Now = new DateTime(2026, 12, 14, 12, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void OperatingEnvelopeRequestNeedsStartEndAndOneLimit()
        {
            CreateOperatingEnvelopeWithNmiRequestDto Request(DateTime start, int? maxExportW) =>
                new CreateOperatingEnvelopeWithNmiRequestDto("event", "NMI", start, Now.AddHours(1), null, maxExportW, null, null, null);

            Assert.StartsWith("At least one", Request(Now, null).BasicValidate(Now));
            Assert.Null(Request(Now, 0).BasicValidate(Now));
            Assert.StartsWith("Start time cannot be so far in the past", Request(Now.AddDays(-1).AddHours(-1), 0).BasicValidate(Now));
        }
    }
}
