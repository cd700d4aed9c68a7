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

        /// <summary>
        /// Events of the subscription state machine: None is no event yet; each side's onboarding
        /// or offboarding comes first or after the other side's.
        /// </summary>
        None = 11,

        QuanotiaOnboardedEvent = 12,

        PartnerOnboardedEvent = 13,

        QuanotiaOnboardedAfterPartnerEvent = 14,

        PartnerOnboardedAfterQuanotiaEvent = 15,

        ProductUserCanLoginEvent = 16,

        QuanotiaOffboardedEvent = 17,

        PartnerOffboardedEvent = 18,

        QuanotiaOffboardedAfterPartnerEvent = 19,

        PartnerOffboardedAfterQuanotiaEvent = 20,

        SubscriptionDeactivatedEvent = 21,
    }
}
