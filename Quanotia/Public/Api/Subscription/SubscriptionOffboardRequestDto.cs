/*
 * Request to offboard a subscription, identifying the target by site id, serial number and NMI,
 * fixed at construction.
 */
namespace Quanotia.Public.Api.Subscription
{
    public class SubscriptionOffboardRequestDto
    {
        public SubscriptionOffboardRequestDto(string siteId, string serialNumber, string nmi)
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
