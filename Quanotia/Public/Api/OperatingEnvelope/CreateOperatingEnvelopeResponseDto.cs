/*
 * Immutable reply to an operating-envelope create request. It echoes the site id, Nmi and event id
 * and carries an error message, all set once through the constructor.
 */
namespace Quanotia.Public.Api.OperatingEnvelope
{
    public class CreateOperatingEnvelopeResponseDto

    {
        public CreateOperatingEnvelopeResponseDto(
            string siteId,
            string nmi,
            string eventId,
            string errorMessage)
        {
            SiteId = siteId;
            Nmi = nmi;
            EventId = eventId;
            ErrorMessage = errorMessage;
        }

        public string SiteId { get; }

        public string Nmi { get; }

        public string EventId { get; }

        public string ErrorMessage { get; }
    }
}
