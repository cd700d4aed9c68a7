namespace Quanotia.Subscriptions
{
    /// <summary>
    /// Explicit numbers keep stored events stable; each start/complete pair applies to one side
    /// only, either Quanotia or the partner.
    /// </summary>
    public enum SubscriptionEvent
    {
        Unknown = 0,

        QuanotiaStartOnboarding = 1,

        PartnerStartOnboarding = 2,

        QuanotiaCompleteOnboarding = 3,

        PartnerCompleteOnboarding = 4,

        ActivateSubscription = 5,

        QuanotiaStartOffboarding = 6,

        PartnerStartOffboarding = 7,

        QuanotiaCompleteOffboarding = 8,

        PartnerCompleteOffboarding = 9,

        DeactivateSubscription = 10,
    }
}
