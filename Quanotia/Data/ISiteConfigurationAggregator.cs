/*
 * Contract for combining per-device data into site-level results: site overview, battery status,
 * renewable percent, banner, N-day and monthly history, chart points and meter data. Most methods
 * take the public site id and a list that pairs each device or product with its own data. Each
 * returns one merged result for the site.
 */
using System.Collections.Generic;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;

namespace Quanotia.Data
{
    public interface ISiteConfigurationAggregator
    {
        AllAboutSiteOverview ProcessSiteOverview(string publicSiteId, List<AllAboutDevice> siteDevices);

        /// <summary>
        /// Takes an overview such as the one ProcessSiteOverview returns, plus the site energy flow
        /// and a day-count threshold.
        /// </summary>
        BatteryStatusDto ProcessSiteBatteryStatus(AllAboutSiteOverview allAboutSiteOverview, EnergyFlowDto siteFlow,
            int numberOfConsecutiveDaysBatteriesMismatchedToDisabled);

        // the return is the renewable percent
        decimal? ProcessSiteRenewablePercent(string publicSiteId, List<ProductWithDailyCache> productsWithDailies);

        BannerInfoDto ProcessBannerInfo(string publicSiteId, string displayName, AddressDto address, List<DashboardBannerSpecification> deviceBannerDetails);

        IEnumerable<TotalsDto> ProcessSiteNDayHistory(string publicSiteId, List<(AllAboutDevice device, IEnumerable<TotalsDto> deviceHistories)> deviceHistories, int twiceDays);

        IEnumerable<ChartDataPoint> ProcessChartData(string publicSiteId, List<ProductWithChartData> deviceDataPoints, long startEpoch, long endEpoch, long siteChartMaxLookAheadAllowanceInSec);

        IEnumerable<MonthlySiteDataDto> ProcessMonthlySiteDataDto(
            List<(AllAboutDevice device, IEnumerable<MonthlySiteDataDto> deviceHistories)> deviceHistories);

        IEnumerable<CsipSiteMeterData> ProcessMeterData(List<CsipProductWithMeterData> deviceDataPoints, long startEpoch, long endEpoch);
    }
}
