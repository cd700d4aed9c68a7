namespace Quanotia.Data.Models
{
    /// <summary>
    /// Extends SubscriberDTO with a VPP flag, state and status texts, and presentation settings
    /// such as images, colours, ordering values, a section name and an onboarding link, all as
    /// plain strings, ints and bools.
    /// </summary>
    public class SubscriberExtendedDto : SubscriberDTO
    {
        public bool IsVpp { get; set; }

        public string State { get; set; }

        public string StatusText { get; set; }

        public string MoreInfoText { get; set; }

        public string Logo { get; set; }

        public string BackgroundImg { get; set; }

        public string BackgroundImgLarge { get; set; }

        public string ButtonBackgroundColor { get; set; }

        public string ButtonFontColor { get; set; }

        public string ColorScheme { get; set; }

        public string UserAgreementBackgroundColor { get; set; }

        public string UserAgreementFontColor { get; set; }

        /// <summary>
        /// SectionOrder and SubscriptionOrder are plain ints and read as 0 when not assigned.
        /// </summary>
        public int SectionOrder { get; set; }

        public string SectionName { get; set; }

        public int SubscriptionOrder { get; set; }

        public string PartnerCompleteOnboardingUrl { get; set; }

        public string SloganImg { get; set; }
    }
}
