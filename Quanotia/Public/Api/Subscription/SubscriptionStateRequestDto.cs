/*
 * Request for subscription state, carrying site id, serial number and NMI, fixed at construction.
 */
namespace Quanotia.Public.Api.Subscription
{
    public class SubscriptionStateRequestDto
    {
        public SubscriptionStateRequestDto(string siteId, string serialNumber, string nmi)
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
