/*
 * Declares the asynchronous site dashboard queries: device lists, live info, energy flow, battery
 * status, gauges, history, banners, products, monthly charts and reports, and debug data, plus a
 * product merge and a state-of-charge check. Every member takes the logged-in user's ID and most
 * take a site ID; several accept an optional global grid-export limit, and some have no
 * cancellation token.
 */
using Quanotia.Contracts.Api.Dashboard;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Dashboard.ViewModels;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;
using System.Collections.Generic;
using Quanotia.Data.Models;

namespace Quanotia.Services
{
    public interface ISiteDashboardService
    {
        Task<List<BaseAboutDevice>> GetSiteDevicesBaseAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken);
        Task<List<AllAboutDevice>> GetSiteDevicesAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken);
        /// <summary>
        /// The device settings service documents this overload as the access check to call before
        /// reading a site's power ramp limit. Its int argument is required, which keeps it distinct
        /// from the two-string overload below.
        /// </summary>
        Task<AppDashboardLiveSiteInfoDto> GetSiteInfoAsync(string publicSiteId, string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<AppDashboardLiveSiteInfoDto> GetLiveSiteInfoAsync(string publicSiteId, string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<EnergyFlowDto> GetSiteEnergyFlowAsync(string publicSiteId, string loggedInUserId, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<EnergyFlowExtendedDto> GetSiteEnergyFlowExtendedAsync(string publicSiteId, string loggedInUserId, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<BatteryStatusDto> GetSiteBatteryStatusAsync(string publicSiteId, string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<RenewableGaugeDto> GetRenewableGaugeAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken = default(CancellationToken));
        Task<SystemHistoryDto> GetSite7DayHistoryAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken = default(CancellationToken));
        Task<AppDashboardSiteHistoryDto> GetSite7DayHistoryAppAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken = default(CancellationToken));
        Task<BannerInfoDto> GetSiteBannerInfoAsync(string publicSiteId, string loggedInUserId, bool loggedUserIsHomeOwner, CancellationToken cancellationToken = default(CancellationToken));
        Task<SiteBannerInfoDto> GetSiteBannerInfoWithProductsAsync(string publicSiteId, string loggedInUserId, bool loggedUserIsHomeOwner, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// This takes no cancellation token, nor do GetSiteOfflineInvertersAsync, the two-string
        /// GetSiteInfoAsync, MergeProductsToSiteAsync, GetSiteProductDtoAsync and IsUpdateSocTo100,
        /// so the caller cannot cancel those calls.
        /// </summary>
        Task<SiteProducts> GetSiteProductsWithSiteAsync(string publicSiteId, string userId);
        /// <summary>
        /// The site ID and serial number are both optional and default to null, so callers pick one
        /// by named argument; the int argument comes before them and is required.
        /// </summary>
        Task<AppDashboardDebugLiveSiteInfoContainerDto> GetAppDashboardLiveDebugDataAsync(string loggedInUserId, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, string publicSiteId = null, string serialNumber = null, int? globalCurrentGridExportLimit = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<DataForDashboard> GetDebugDataForDashboard(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken = default(CancellationToken));
        Task<List<ProductInfoLightVM>> GetSiteOfflineInvertersAsync(string loggedInUserId, string siteId);
        /// <summary>
        /// With exactly two string arguments, overload resolution picks this form, which expects
        /// the user ID first; passing the site ID first still compiles but swaps the IDs.
        /// </summary>
        Task<SiteInfoDto> GetSiteInfoAsync(string loggedInUserId, string siteId);
        /// <summary>
        /// Argument order is site, product, then user, unlike the user-first form above.
        /// </summary>
        Task MergeProductsToSiteAsync(string siteId, string product, string loggedInUserId);
        Task<ProductMasterDTO> GetSiteProductDtoAsync(string publicSiteId, string loggedInUserId);
        Task<AppDashboardMonthlySiteHistoryDto> GetMonthlyChartAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken);
        Task<AppDashboardMonthlySiteHistoryDto> GetMonthlyChartAsyncByWeb(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken);
        /// <summary>
        /// start and end are strings that default to null, so omitting them passes null for both
        /// bounds.
        /// </summary>
        Task<AppDashboardMonthlyReportContainerDto> GetMonthlyReportAsync(string publicSiteId, string loggedInUserId, string start = null, string end = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<AppDashboardMonthlyReportContainerDto> GetMonthlyReportWithoutConfigAsync(string publicSiteId, string loggedInUserId, string start = null, string end = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The threshold and state of charge are nullable decimals, and the user ID comes last
        /// here.
        /// </summary>
        Task<bool> IsUpdateSocTo100(string siteId, decimal? batteryFullThreshold, decimal? soc, string status, string loggeduserId);
        Task<AppDashboardSiteTodayUsageDto> GetSiteTodayUsageAppAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
