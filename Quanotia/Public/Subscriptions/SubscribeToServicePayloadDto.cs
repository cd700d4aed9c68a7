/*
 * Subscription request for a device, with subscription id, premise id and installer id.
 */
namespace Quanotia.Public.Subscriptions
{
    public class SubscribeToServicePayloadDto
    {
        public string SerialNumber { get; set; }
        public int SubscriptionId { get; set; }
        public string PremiseId { get; set; }
        public string InstallerId { get; set; }
    }
}
