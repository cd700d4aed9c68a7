/*
 * Agreement result as two settable flags, Agree and Subscribe.
 */
namespace Quanotia.Public.Subscriptions
{
    public class SubscriptionAgreementResultDto
    {
        public bool Agree { get; set; }
        public bool Subscribe { get; set; }
    }
}
