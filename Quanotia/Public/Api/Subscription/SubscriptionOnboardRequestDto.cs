/*
 * Onboard request with the same three identifiers as the offboard and state requests: site id,
 * serial number and NMI.
 */
namespace Quanotia.Public.Api.Subscription
{
    public class SubscriptionOnboardRequestDto
    {
        public SubscriptionOnboardRequestDto(string siteId, string serialNumber, string nmi)
        {
            SiteId = siteId;
            SerialNumber = serialNumber;
            Nmi = nmi;
        }

        public string SiteId { get; }
        public string SerialNumber { get; }
        public string Nmi { get; }
    }

}
