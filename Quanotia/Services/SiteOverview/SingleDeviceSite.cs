/*
 * Builds site-level results for a site with one device by taking the first entry of each input
 * list and copying its values, mostly unchanged, into site DTOs. Nothing is merged across devices:
 * the overview, battery status, banner, history, chart and meter results all come from that one
 * entry, and the renewable percentage is delegated to SiteOverviewHelper. ProcessSiteBatteryStatus
 * reads DeviceDetails from an overview, so the overview it gets must hold at least one device. The
 * logger is the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;

namespace Quanotia.Services.SiteOverview
{
    public class SingleDeviceSite : ISiteConfigurationAggregator
    {
        private readonly ILoggerService logger;

        public SingleDeviceSite(ILoggerService logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Returns null for a null list; otherwise every site-level flag and value is copied from
        /// the first device, and the whole list is only passed through to the result.
        /// </summary>
        public AllAboutSiteOverview ProcessSiteOverview(string publicSiteId, List<AllAboutDevice> siteDevices)
        {
            if (siteDevices == null)
            {
                return null;
            }
            var allAboutDevice = siteDevices.FirstOrDefault();
            // When the specification is absent, connected PV is assumed supported rather than
            // unsupported.
            var supportsConnectedPv = allAboutDevice.Specification?.SupportsConnectedPV ?? true;

            var hasSolar = allAboutDevice.HasSolar;
            var hasBatteries = allAboutDevice.HasBatteries;
            var supportsLoadContribution = allAboutDevice.SupportsLoadContributorsSince;
            var dataForDashboard = allAboutDevice.DataForDashboard;
            var maximumPossiblePvOutput = allAboutDevice.MaximumPossiblePVOutput;
            var isBatteryMismatchProtectionEnabled = allAboutDevice.IsBatteryMismatchProtectionEnabled;

            // Unlike connected PV, these two flags default to false when the specification is
            // absent.
            var isMeasuringThirdPartyInverter = allAboutDevice.Specification?.IsMeasuringThirdPartyInverter ?? false;
            var isInAcCoupledMode = allAboutDevice.Specification?.IsInAcCoupledMode ?? false;
            var allAboutSite = new AllAboutSiteOverview(
                publicSiteId,
                dataForDashboard,
                siteDevices,
                allAboutDevice.TodaysDateInLocalTime,
                supportsConnectedPv,
                maximumPossiblePvOutput,
                hasSolar,
                hasBatteries,
                isBatteryMismatchProtectionEnabled,
                supportsLoadContribution,
                isMeasuringThirdPartyInverter,
                isInAcCoupledMode
            );

            return allAboutSite;
        }

        /// <summary>
        /// Combines the first device in the overview's DeviceDetails with the live state in
        /// siteFlow; online status, last status time and battery presence come from siteFlow rather
        /// than from the device.
        /// </summary>
        public BatteryStatusDto ProcessSiteBatteryStatus(AllAboutSiteOverview allAboutSiteOverview, EnergyFlowDto siteFlow, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled)
        {
            var dashboardDevice = allAboutSiteOverview.DeviceDetails.FirstOrDefault();

            // Mismatch minutes are passed only when the device has mismatch protection enabled;
            // otherwise null is passed, whatever the battery summary holds.
            var dateTimeDisabled = SiteOverviewHelper.GetDateTimeDisabled(
                dashboardDevice.IsBatteryMismatchProtectionEnabled ? dashboardDevice.DataForDashboard.BatterySummary?.MismatchedTimeMinutes : null,
                numberOfConsecutiveDaysBatteriesMismatchedToDisabled,
                dashboardDevice.DataForDashboard.TimeZone,
                siteFlow.DateLastStatusReceivedUtc);

            var batteryStatus = new BatteryStatusDto(
                allAboutSiteOverview.PublicSiteId,
                siteFlow.IsOnline,
                siteFlow.DateLastStatusReceivedUtc,
                Convert.ToDecimal(allAboutSiteOverview.DataForDashboard?.BatterySummary?.SoC ?? 0) / SiteOverviewHelper.HundredPercent,
                siteFlow.HasBatteries ? siteFlow.BatteryStatus?.ToString() : "No Battery",
                dashboardDevice.BatteryBackUp,
                siteFlow.HasBatteries,
                dateTimeDisabled,
                false);
            return batteryStatus;
        }

        public decimal? ProcessSiteRenewablePercent(string publicSiteId, List<ProductWithDailyCache> productsWithDailies)
        {
            // The helper receives this class's logger along with the products and their daily
            // data.
            return SiteOverviewHelper.GetRenewablePercentageOnDifferentPhases(publicSiteId, productsWithDailies, logger);
        }

        public BannerInfoDto ProcessBannerInfo(string publicSiteId, string customerName, AddressDto address, List<DashboardBannerSpecification> deviceBannerDetails)
        {
            // The banner uses only the first specification; PvSizeW and BatteryCapacityWh are read
            // with .Value, so both must be set.
            var device = deviceBannerDetails.FirstOrDefault();
            var pvSize = device.PvSizeW.Value;
            var batteryCapacity = device.BatteryCapacityWh.Value;
            // Falls back to the model's ToString() when there is no display name.
            var modelDisplayName = device.ModelDisplayName ?? device.Model.ToString();
            var batterySource = device.BatteryCapacitySource;
            
            var bannerInfo = new BannerInfoDto(
                string.Empty,
                address.FormattedAddress,
                modelDisplayName,
                customerName,
                pvSize,
                batterySource,
                batteryCapacity,
                string.Empty);

            return bannerInfo;
        }

        public IEnumerable<TotalsDto> ProcessSiteNDayHistory(string publicSiteId, List<(AllAboutDevice device, IEnumerable<TotalsDto> deviceHistories)> deviceHistories, int twiceDays)
        {
            // Returns the first device's history as it stands; for an empty list FirstOrDefault
            // yields the default tuple, so null is returned.
            return deviceHistories.FirstOrDefault().deviceHistories;
        }

        public IEnumerable<ChartDataPoint> ProcessChartData(string publicSiteId, List<ProductWithChartData> deviceDataPoints, long startEpoch, long endEpoch, long siteChartMaxLookAheadAllowanceInSec)
        {
            // First throws InvalidOperationException on an empty list, where the history methods
            // use FirstOrDefault instead.
            var singleDeviceChartData = deviceDataPoints.First().ChartData;
            return singleDeviceChartData;
        }

        public IEnumerable<MonthlySiteDataDto> ProcessMonthlySiteDataDto(List<(AllAboutDevice device, IEnumerable<MonthlySiteDataDto> deviceHistories)> deviceHistories)
        {
            // As with the N-day history, an empty list gives the default tuple and so a null
            // result.
            return deviceHistories.FirstOrDefault().deviceHistories;
        }

        public IEnumerable<CsipSiteMeterData> ProcessMeterData(List<CsipProductWithMeterData> deviceDataPoints, long startEpoch, long endEpoch)
        {
            // SingleOrDefault gives null for an empty list, which leads to the empty result below,
            // but it throws when the list holds more than one product.
            var csipMeterDataList =
                deviceDataPoints
                    .SingleOrDefault()?.CsipMeterData;

            if (csipMeterDataList == null)
            {
                return new List<CsipSiteMeterData>();
            }

            // Each reading is copied field for field, with Guid.Empty and an empty string in the
            // first two positions; Select is lazy, so the copying happens when the caller
            // enumerates the result.
            var response = csipMeterDataList.Select(d =>
                new CsipSiteMeterData(
                    Guid.Empty,
                    string.Empty,
                    d.StartEpoch,
                    d.EndEpoch,
                    d.MeterPhaseData,
                    d.IsDeenergized,
                    d.InverterModeValue,
                    d.InverterEsWorkMode,
                    d.GridStatus,
                    d.PVStatus,
                    d.BatteryStatus,
                    d.RemainingBatteryCapacity,
                    d.UsableBatteryCapacity)
            );

            return response;
        }
    }
}
