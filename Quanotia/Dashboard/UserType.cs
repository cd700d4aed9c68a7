using System.ComponentModel.DataAnnotations;

namespace Quanotia.Dashboard
{
    /// <summary>
    /// Each user of the portal has a defined user type, which determines the
    /// access rights that users of each user type have.
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// An individual user having an account on the Web portal site.
        /// </summary>
        [Display(Name = "Home User", Order = 0)]
        HomeUser,

        /// <summary>
        /// An employee user is designated for each employee of the company, i.e. external
        /// system support users with access to system monitoring for all products
        /// provisioned under the company.
        /// </summary>
        [Display(Name = "Employee", Order = 1)]
        Employee,

        /// <summary>
        /// An installer company user is designated for a system installer working for a company.
        /// The installed system are mostly off grid. This could also be applied to IPP or tenant
        /// landlords.
        /// </summary>
        [Display(Name = "Installer Company", Order = 2)]
        InstallerCompany,

        /// <summary>
        /// A support user is designated for a an end user to get a support from cloud.
        /// </summary>
        [Display(Name = "Support User", Order = 3)]
        SupportUser,
        /// <summary>
        /// A  consumer
        /// </summary>
        [Display(Name = "Consumer", Order = 4)]
        Consumer,

        /// <summary>
        /// Web Job
        /// </summary>
        [Display(Name = "Web Job", Order = 5)]
        WebJob,

        /// <summary>
        /// Used by the factory app
        /// </summary>
        [Display(Name = "Factory App", Order = 6)]
        FactoryApp,

        /// <summary>
        /// A user allowed the settings changes that other users are refused.
        /// </summary>
        [Display(Name = "Super User", Order = 7)]
        SuperUser,
    }
}
