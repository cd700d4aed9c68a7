using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NodaTime;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Site-level reads and writes. A "site" is found by public site id, site system id, serial
    /// number, NMI or installation id, depending on the method.
    /// </summary>
    public interface ISiteRepository
    {
        Task<SiteForEnergyData> GetEnergyDataForOriginalPrimaryAsync(string userId, string publicSiteId);
        Task<SiteForEnergyData> GetEnergyDataFromSerialNumberAsync(string userId, string serialNumber);

        Task<SiteForDynamicEnergyData> GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string publicSiteId);

        /// <summary>
        /// Batch overload: takes an array of public site ids and returns one result per site it
        /// finds.
        /// </summary>
        Task<List<SiteForDynamicEnergyData>> GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string[] publicSiteIds);


        /// <summary>
        /// The int in the tuple comes back next to the page of sites, separate from the list
        /// itself.
        /// </summary>
        Task<(List<(string systemId, string nmi, string installationId)>, int)> GetSites(string userId, int page,
            int pageSize);

        Task<IReadOnlyList<SiteSearchDto>> GetSitesForConsumerAppAsync(string userId, int page, int pageSize, CancellationToken cancellationToken);
        Task<IReadOnlyList<SitePageSearchDto>> GetPageSitesForConsumerAppAsync(string userId, AppDashboardPageSiteReqDto request, CancellationToken cancellationToken);
        /// <summary>
        /// Goes with AddSiteIdTrustedAsync; both tie a serial number to an installation id and
        /// return a string site id.
        /// </summary>
        Task<string> EnsureSiteIdTrustedAsync(string serialNumber, int installationId);
        Task<string> GetPublicSiteIdAsync(string userId, string serialNumber, CancellationToken cancellationToken);
        /// <summary>
        /// No user check is made; the Untrusted form above takes the user id.
        /// </summary>
        Task<string> GetPublicSiteIdTrustedAsync(string serialNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Check if user has permissions to a site system id. DO NOT use this for serial number.
        /// </summary>
        Task<bool> DoesUserHaveSiteAccessAsync(string userId, string siteSystemId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Separate from DoesUserHaveSiteAccessAsync: this one takes a public site id, and its name
        /// says it covers all products on the site.
        /// </summary>
        Task<bool> DoesUserHaveSiteAccessAllProductsAsync(string userId, string publicSiteId, CancellationToken cancellationToken = default);

        Task<SiteSearchResultDto> GetSiteInfoForAppDashboardAsync(string userId, string publicSiteId,
            CancellationToken cancellationToken);

        Task<SiteSearchResultDto> GetSiteInfoForAppDashboardTrustedAsync(string publicSiteId, CancellationToken cancellationToken);
        Task<string> GetPrimaryProductForSiteAsync(string loggedInUserId, string publicSiteId, CancellationToken cancellationToken = default);
        Task<string> GetPrimaryProductForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default);
        Task<List<InverterRoleSiteId>> GetInverterRolesForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Makes NO assertion about the status of the device, i.e. might not be provisioned who knows
        /// </summary>
        Task<List<BaseAboutDevice>> GetSiteDevicesBaseAsync(string publicSiteId, string loggedInUserId,
            CancellationToken cancellationToken);
        /// <summary>
        /// Trusted form of GetSiteDevicesBaseAsync; it makes the same lack of device-status
        /// guarantee.
        /// </summary>
        Task<List<BaseAboutDevice>> GetSiteDevicesBaseTrustedAsync(string publicSiteId, CancellationToken cancellationToken);

        /// <summary>
        /// Nullable: a product with no installation id gives null instead of failing.
        /// </summary>
        Task<int?> GetInstallationIdTrustedAsync(string serialNumber);

        /// <summary>
        /// Nullable date; null means no date was found for the site.
        /// </summary>
        Task<LocalDate?> GetSupportsLoadContributorsTrustedAsync(string publicSiteId);

        /// <summary>
        /// Ensure any external cached installationId is remembered against the supplied serial number (x,y)
        /// </summary>
        Task<string> AddSiteIdTrustedAsync(string serialNumber, int installationId);

        /// <summary>
        /// Trusted, no user auth used. Gets NMI, Site Name, Timezone id & big cache flags for junctionbox installed on site 'x' + current user access 'y'
        ///  Currently is just relayed onwards on a short term cache. We need to ensure we have the most recent
        /// </summary>
        /// <param name="callerName">Do not set this it logs the name of the consumer for the junction box</param>
        Task<InstallationDetails> GetInstallationDetailsTrustedAsync(int installationId, [CallerMemberName] string callerName = "");

        /// <summary>
        /// Returns the timezone id from the .NET timezone database. This time zone identifier (ID) describing SiteTimeZoneId from TZDB or
        /// 'Australia/Sydney' if the timezone is unknown.
        /// </summary>
        Task<string> GetBclTimeZoneIdForSiteAsync(string userId, string publicSiteId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a list of products on a site, that has been modified within the last 24 hours, regardless whether the user has access
        /// to the product or not.
        /// </summary>
        Task<IReadOnlyList<string>> GetActiveDevicesOnSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken);

        /// <summary>
        /// Assumes user has site level access, If this is wrong, its entirely normal for this to return a null.
        /// SHOULD NOT be used on consumer facing APIs, replaced by IsUserAController(userid,siteid) where user doesn't require a site subscription.
        /// Used by 'site support, data access' now as we are confident all of these clients are site owners or controllers, and do not want to complicate things shipping supporting '
        /// </summary>
        Task<List<SiteProductInformationDto>> GetSiteInformationAsync(string userId, string publicSiteId, CancellationToken cancellationToken);

        /// <summary>
        /// Get the current site local date at a given site.  This is the dates as returned by the
        /// api (which takes into account daylight saving and timezone changes).
        /// </summary>
        Task<LocalDate> GetLocalDateAtSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken);

        /// <summary>
        /// Get the current site local date at a given site.  This is the dates as returned by the
        /// api (which takes into account daylight saving and timezone changes).
        /// </summary>
        Task<LocalDate?> GetInstallationLocalDateAtSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken);

        /// <summary>
        /// Get the public site Id for the devices associated with an NMI.
        /// </summary>
        Task<List<string>> GetPublicSiteIdByNmiAsync(string userId, string nmi, CancellationToken cancellationToken);

        /// <summary>
        /// Get the public site Ids associated with a set of NMIs.
        /// </summary>
        Task<List<string>> GetPublicSiteIdsByNmiAsync(string userId, string[] nmis, CancellationToken cancellationToken);

        /// <summary>
        /// The parameter named "none" is the cancellation token and can be any token, not just
        /// CancellationToken.None.
        /// </summary>
        Task<string> GetNmiAsync(string id, string serialNumber, CancellationToken none);

        /// <summary>
        /// Takes a site system id, not a public site id.
        /// </summary>
        Task<AddressDto> GetSiteAddressTrustedAsync(string siteSystemId);

        /// <summary>
        /// Gets any products in RSI or network control. Not Exact, designed as a hint to an installer/support guy.
        /// Does not error if no permissions.
        /// </summary>
        Task<List<(string Serialnumber, DateTime? LatestDeviceVersionModifiedDate, string HardwareModelType, string PowerShareRole)>> GetSiteSerialNumbersAsync(string publicSiteId, string userId);

        /// <summary>
        /// Keyed by serial number; the result lists products on that site that the user can see.
        /// </summary>
        Task<List<SiteProductInformation>> GetSiteProductsForSnAsync(string serialNumber, string userId);

        /// <summary>
        /// Gets the access counts and first site for a user.
        /// </summary>
        Task<SiteAccessOverview> GetSiteAccessCountAndFirstSiteAsync(string userId);

        /// <summary>
        /// Gets the site access details for a site.
        /// </summary>
        Task<SiteAccessDetails> GetSiteAccessDetailsAsync(string publicSiteId, string loggedInUserId);

        /// <summary>
        /// User-checked form; GetSiteProductsTrustedAsync skips the check.
        /// </summary>
        Task<List<ProductInfoLightVM>> GetSiteProducts(string publicSiteId, string loggedInUserId);
        Task<List<ProductInfoLightVM>> GetSiteProductsTrustedAsync(string publicSiteId);

        Task<SiteForDynamicEnergyData> GetLatestDynamicEnergyDataForSerialNumberAsync(string userId, string serialNumber);
        /// <summary>
        /// Batch form; callers should not assume results come back in the same order as the input.
        /// </summary>
        Task<List<SiteForDynamicEnergyData>> GetLatestDynamicEnergyDataForSerialNumbersAsync(string userId, string[] serialNumbers);

        /// <summary>
        /// This is essentially a general site search function that can find products between nmi, site.
        /// Expected that once deployed, the system will no longer use nmi, or model as a search mechanism because serial is superior.
        /// </summary>
        Task<List<InverterConfigurationData>> GetConfigurationsBySiteIds(string executingUserId, string[] siteIds);

        /// <summary>
        /// Same result type as GetConfigurationsBySiteIds, but chosen by serial numbers.
        /// </summary>
        Task<List<InverterConfigurationData>> GetConfigurationsBySerialNumbers(string executingUserId, string[] serialNumbers);

        /// <summary>
        /// Same result type, but looked up by NMI.
        /// </summary>
        Task<List<InverterConfigurationData>> GetConfigurationsByNmis(string executingUserId, string[] nmis);

        Task<SiteInfoDto> GetSiteInfoAsync(string loggedInUserId, string publicSiteId);

        /// <summary>
        /// Takes a single product string and a site id, and no user id.
        /// </summary>
        Task MergeProductsToSiteAsync(string siteId, string product);

        /// <summary>
        /// Time of last configuration on a site, which includes off peak hours.
        /// </summary>
        /// <returns>DateTime in UTC</returns>
        Task<DateTime> GetLastConnectionTimeLocalAsync(string publicSiteId, string loggedInUserId);

        /// <summary>
        /// Get collated site information for device control for smart energy for all the sites that 'loggedInUserId' has access to
        /// </summary>
        Task<List<CollatedSiteProductInfo>> GetCollatedSitesOrProducts(string loggedInUserId);

        /// <summary>
        /// Battery inverter details for one site, checked against the user.
        /// </summary>
        Task<List<BatteryInverterInformationDto>> GetBatteryInfo(string userId, string publicSiteId);

        /// <summary>
        /// Gets any site meta data that can be found for the supplied serial number + user access 'y'
        /// </summary>
        Task<List<SiteCoordinatorSiteData>> GetSiteDataForSerialNumberAsync(string loggedInUserId, string serialNumber);

        /// <summary>
        /// Gets Inverter Configuration/Event data for diagnostics.
        /// </summary>
        /// <param name="serialNumbers">An array of Serial Numbers to query with.
        /// Highly recommended not to exceed 8 serial numbers as performance degrades significantly.
        /// </param>
        Task<List<InverterConfigurationData>> GetInverterData(string executingUserId, string[] serialNumbers);

        /// <summary>
        /// The internal site id is nullable; callers may pass null when no internal id is known.
        /// </summary>
        Task<string> GetSiteLfdi(Guid? internalSiteId);

        /// <summary>
        /// Gets the Features for a given site, to be used within the user's app dashboard
        /// </summary>
        Task<SiteFeaturesDto> GetFeaturesForAppDashboardAsync(string userId, string publicSiteId);
    }
}
