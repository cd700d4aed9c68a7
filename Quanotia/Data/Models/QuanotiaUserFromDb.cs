/*
 * Holds a user's id, type and many feature and status flags as settable properties with no logic.
 * Each bool is false until assigned, so an unset feature reads as off.
 */
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    public class QuanotiaUserFromDb
    {
        public string UserId { get; set; }

        /// <summary>
        /// An enum property, so when it is not assigned it holds the enum's zero value.
        /// </summary>
        public UserType UserType { get; set; }

        public bool HasGroupFeature { get; set; }

        public bool HasGroupControl { get; set; }

        public bool HasSubContractorFeature { get; set; }

        public bool HasVPPFeature { get; set; }

        public bool HasOptimisationFeature { get; set; }

        public bool HasEmbeddedNetworkFeature { get; set; }

        public bool HasLoadDisaggregationFeature { get; set; }

        public bool IsActive { get; set; }

        public bool IsElectricalCertified { get; set; }

        public bool CanAddOtherSupportUsers { get; set; }

        public bool IsLargeInstaller { get; set; }

        public bool HasAnalysis { get; set; }

        public bool HasPartnerConnect { get; set; }

        public bool IsSitesOn { get; set; }

        public bool HasUserAgreedToTermsAndConditions { get; set; }

        public bool IsLargeInstallerPaginated { get; set; }

        public bool IsUsingSimpleSearch { get; set; }

        public bool ShowPartnerVPP { get; set; }
    }
}
