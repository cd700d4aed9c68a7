namespace Quanotia.Subscriptions
{
    /// <summary>
    /// State of Subscription (between Partner and Welbezo)
    /// Normal Flow: Inactive > QuanotiaOnboarded > PartnerOnboarded > Onboarded > Active > QuanotiaOffboarded > PartnerOffboarded > Offboarded > Inactive
    /// </summary>
    public enum SubscriptionState
    {
        /// <summary>
        /// Normal State: Subscription hasn't been setup.
        /// </summary>
        Inactive,

        /// <summary>
        /// Both sides must onboard before Onboarded; which side comes first may vary, so the event
        /// order can differ from the listed flow.
        /// </summary>
        QuanotiaOnboarded,

        PartnerOnboarded,

        /// <summary>
        /// Normal State: Device is in SetupMode to be provisioned or be swapped.
        /// </summary>
        Onboarded,

        /// <summary>
        /// Normal State: Device is in NormalMode to serve customer.
        /// </summary>
        Active,

        /// <summary>
        /// Offboarding mirrors onboarding: the Quanotia side first, then the partner side.
        /// </summary>
        QuanotiaOffboarded,

        /// <summary>
        /// Normal State: Subscription is just offboarded
        /// </summary>
        PartnerOffboarded,

        /// <summary>
        /// Normal State: Subscription has been offboarded for a while
        /// </summary>
        Offboarded,

        /// <summary>
        /// Steps the subscription event processing acts on: each side completing on- or
        /// offboarding, and the site being activated or deactivated.
        /// </summary>
        PartnerCompletetOnboarding,

        QuanotiaCompletetOnboarding,

        SiteActive,

        PartnerCompletetOffboarding,

        QuanotiaCompletetOffboarding,

        SiteInactive,
    }
}
