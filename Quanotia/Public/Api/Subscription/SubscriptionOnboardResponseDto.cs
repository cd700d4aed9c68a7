/*
 * Onboard result for one site, with the same fields as the offboard and state responses.
 */
namespace Quanotia.Public.Api.Subscription
{
    public class SubscriptionOnboardResponseDto
    {
        public SubscriptionOnboardResponseDto(string siteId, bool isActive, bool isPartnerOnboarded)
        {
            SiteId = siteId;
            IsActive = isActive;
            IsPartnerOnboarded = isPartnerOnboarded;
        }

        public string SiteId { get; }
        public bool IsActive { get; }
        public bool IsPartnerOnboarded { get; }
    }
}
