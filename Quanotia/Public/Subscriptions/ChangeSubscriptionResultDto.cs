/*
 * Serial number and subscription id returned by a subscription change.
 */
namespace Quanotia.Public.Subscriptions
{
    public class ChangeSubscriptionResultDto
    {
        public string SerialNumber { get; set; }
        public int SubscriptionId { get; set; }
    }
}
