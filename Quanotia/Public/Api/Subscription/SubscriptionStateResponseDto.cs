/*
 * State result for one site, reporting IsActive and IsPartnerOnboarded, both set once in the
 * constructor.
 */
namespace Quanotia.Public.Api.Subscription
{
    public class SubscriptionStateResponseDto
    {
        public SubscriptionStateResponseDto(string siteId, bool isActive, bool isPartnerOnboarded)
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
