/*
 * Combines the per-device data of a site whose devices all share one phase into site-level
 * results: the dashboard overview, battery status, renewable share, day and month histories, chart
 * series and CSIP meter records. Most merging is delegated to SiteOverviewHelper. This class
 * decides which values come from the single device whose PhaseRole is Coordinator (export limit,
 * grid load, sold and bought energy, site-side meter readings) and which are summed or merged
 * across every device. The chart and meter methods walk the requested range in 60-second steps,
 * advancing one enumerator per device. The only state the instance holds is the logger, which
 * every failure path reports to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Dashboard;
using Quanotia.Extensions.Logging;
using Quanotia.Services.SiteOverview;
using Quanotia.Units;
namespace Quanotia.Services.SiteConfigurations
{
    /// <summary>
    /// Aggregator for same-phase multi-device sites. Each method is independent and holds no
    /// per-call state, so one instance can serve many sites.
    /// </summary>
    public class MultiSiteAllSamePhase : ISiteConfigurationAggregator
    {
        private readonly ILoggerService logger;

        public MultiSiteAllSamePhase(ILoggerService logger)
        {
            // The logger is required because ProcessSiteOverview, ProcessChartData and
            // ProcessMeterData report failures through it instead of throwing.
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public BannerInfoDto ProcessBannerInfo(string publicSiteId, string displayName, AddressDto address, List<DashboardBannerSpecification> deviceBannerDetails)
        {
            // Banner content is built by the shared helper from the display name, the address and
            // the per-device banner details.
            return SiteOverviewHelper.ProcessBannerInfo(displayName, address, deviceBannerDetails);
        }

        public AllAboutSiteOverview ProcessSiteOverview(string publicSiteId, List<AllAboutDevice> siteDevices)
        {
            // A null device list yields a null overview without logging. The catch below does the
            // same for any exception.
            if (siteDevices == null)
            {
                return null;
            }

            try
            {
                // Single throws when there is no Coordinator device or more than one. The catch
                // below turns that into a logged exception and a null overview, so a site needs
                // exactly one coordinator.
                var coordinatorDevice = siteDevices.Single(d => d.PhaseRole == PhaseRole.Coordinator);

                // Each of these site flags is true when at least one device has the capability. A
                // missing Specification counts as false.
                var hasConnectedPV = siteDevices.Any((d) => d.Specification?.SupportsConnectedPV ?? false);
                var hasSolar = siteDevices.Any((d) => d.HasSolar);
                var hasBattery = siteDevices.Any((d) => d.HasBatteries);
                // Picks the earliest date among devices that report one, and is null when none do.
                // For example, dates of 3 May and 10 April give 10 April.
                LocalDate? loadConsumptionSince = siteDevices.Where(d => d.SupportsLoadContributorsSince != null)
                    .OrderBy(d => d.SupportsLoadContributorsSince)
                    .FirstOrDefault()?.SupportsLoadContributorsSince;

                // The site maximum is the plain sum of the device maximums. For example, devices
                // rated 5000 and 3000 give 8000.
                var maxInvOutput = (WattHour)siteDevices.Sum(d => d.MaximumPossiblePVOutput.Value);

                // Mismatch protection counts only on a device that also has batteries. An enabled
                // flag on a battery-less device is ignored.
                bool hasBatteryMismatchProtection = siteDevices.Any(d => (d.HasBatteries) && (d.IsBatteryMismatchProtectionEnabled));
                // Sorting descending puts null timestamps last, so this is the newest status time
                // across devices, or null only when no device has one, and the site is as fresh as
                // its freshest device. The .Value read further down depends on this being set.
                Instant? lastSiteStatusUpdate = siteDevices.OrderByDescending(s => s.DataForDashboard?.LastStatusDateUtc).FirstOrDefault()?.DataForDashboard?.LastStatusDateUtc;
                // As with the earlier flags, a device with no Specification contributes false
                // here.
                bool hasThirdPartyMeasure = siteDevices.Any(s => s.Specification?.IsMeasuringThirdPartyInverter ?? false);
                bool hasAcCoupledInverter = siteDevices.Any(s => s.Specification?.IsInAcCoupledMode ?? false);
                BatteryStatus siteBatteryStatus;
                bool wasBatterySignalMissing;

                if (siteDevices.Any(d => d.DataForDashboard == null))    // Need to check before other values
                {
                    // When any device lacks dashboard data, the site gets a placeholder record
                    // with every live value null. The timestamp falls back to the Instant built
                    // from a default DateTime when no device has a status time.
                    var offlineDataForDashboard = new DataForDashboard(
                                                null,
                                                new Version(5, 0, 0),
                                                lastStatusDateUtc: lastSiteStatusUpdate ?? Instant.FromDateTimeUtc(default(DateTime).ToUniversalTime()),
                                                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, null);

                    // The early return still carries the capability flags and totals computed
                    // above, so the dashboard can render the site layout without live values.
                    return new AllAboutSiteOverview(publicSiteId,
                                                    offlineDataForDashboard,
                                                    deviceDetails: siteDevices,
                                                    todaysDateInLocalTime: siteDevices.FirstOrDefault().TodaysDateInLocalTime,
                                                    hasSupportForConnectedPV: hasConnectedPV,
                                                    maximumPossiblePVOutput: maxInvOutput,
                                                    hasSolar,
                                                    hasBattery,
                                                    hasBatteryMismatchProtection,
                                                    loadConsumptionSince,
                                                    hasThirdPartyMeasure,
                                                    hasAcCoupledInverter);
                }

                // Only battery-equipped devices feed the combined battery status. Every device has
                // DataForDashboard at this point, so BatterySummary can be read directly.
                var siteDeviceWithBatteries = siteDevices.Where(d => d.HasBatteries);
                var batteryStatues = siteDeviceWithBatteries?.Select(d => d.DataForDashboard.BatterySummary).ToList();
                (siteBatteryStatus, wasBatterySignalMissing) = SiteOverviewHelper.CombineBatteryStatuses(batteryStatues);
                // Grid status and day totals use the same-phase helpers, which take whole devices
                // rather than only their dashboard data.
                var gridStatues = SiteOverviewHelper.CombineGridStatusesOnSamePhase(siteDevices);
                var inverterStatuses = SiteOverviewHelper.CombineInverterStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var thirdPartyInverterStatuses = SiteOverviewHelper.CombineThirdPartyInverterStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var pvStatuses = SiteOverviewHelper.CombinePVStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var dayTotals = SiteOverviewHelper.CombineDayTotalsOnSamePhase(siteDevices);
                var systemMode = SiteOverviewHelper.CombineBackupLoadStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var ouijaBoardDetails = SiteOverviewHelper.CombineOuijaBoardDetails(siteDevices.Select(d => d.DataForDashboard).ToList());
                // The AC load depends on results from four earlier combines, so it must come after
                // them. It uses the inverter total (Item4), the third-party inverter power, the
                // grid power and the backup load power.
                var acStatues = SiteOverviewHelper.CombineACLoadStatuses(inverterStatuses.Item4,
                                                                        thirdPartyInverterStatuses.Item1,
                                                                        gridStatues.Item1,
                                                                        systemMode.Item1);

                // The export limit is read only from the coordinator. Other devices' limits are
                // ignored.
                int? siteExportValue = coordinatorDevice.DataForDashboard.SiteExportLimitW;
                // Offline is judged on the freshest device time. One recently reporting device
                // keeps the whole site online.
                var offline = SiteOverviewHelper.IsOffline(lastSiteStatusUpdate);
                // When the site is offline, or has batteries whose combined status is Partial or
                // Low, all live flows are replaced with zeros or Off. Grid becomes NoGrid, the
                // export limit and day totals become null, and only the status-time fields
                // survive.
                if (offline || (hasBattery && (siteBatteryStatus.Status == SystemStatusEnums.BatteryStatusValue.Partial || siteBatteryStatus.Status == SystemStatusEnums.BatteryStatusValue.Low)))
                {
                    siteExportValue = null;
                    pvStatuses = ((Watt)0, null);
                    thirdPartyInverterStatuses = ((Watt)0, null);
                    acStatues = ((Watt)0, null);
                    systemMode = ((Watt)0, SystemStatusEnums.Status.Off);
                    siteBatteryStatus = new BatteryStatus()
                    {
                        Status = offline ? SystemStatusEnums.BatteryStatusValue.Unknown : siteBatteryStatus.Status,
                        P = 0.0,
                        I = 0.0,
                        SoC = 100.0
                    };  // Have to assume SOC is 100.
                    inverterStatuses = (string.Empty, string.Empty, string.Empty, (Watt)0);
                    gridStatues = ((Watt)0, SystemStatusEnums.GridStatusValue.NoGrid);
                    dayTotals = null;
                }

                // Reaching this point means every device had DataForDashboard. If none of them
                // carried a status time, .Value throws and the catch below returns null.
                var dataContainer = new DataForDashboard(
                                            siteExportValue,
                                            new Version(5, 0, 0),
                                            lastSiteStatusUpdate.Value,
                                            acStatues.Item1,
                                            systemMode.Item2,
                                            systemMode.Item1,
                                            gridStatues.Item2,
                                            gridStatues.Item1,
                                            inverterStatuses.Item1,
                                            inverterStatuses.Item2,
                                            inverterStatuses.Item3,
                                            inverterStatuses.Item4,
                                            thirdPartyInverterStatuses.Item1,
                                            pvStatuses.Item1,
                                            siteBatteryStatus,
                                            ouijaBoardDetails.Item1,
                                            ouijaBoardDetails.Item2,
                                            ouijaBoardDetails.Item3,
                                            wasBatterySignalMissing,
                                            dayTotals);

                return new AllAboutSiteOverview(publicSiteId,
                                                dataContainer,
                                                deviceDetails: siteDevices,
                                                todaysDateInLocalTime: coordinatorDevice.TodaysDateInLocalTime,
                                                hasSupportForConnectedPV: hasConnectedPV,
                                                maximumPossiblePVOutput: maxInvOutput,
                                                hasSolar,
                                                hasBattery,
                                                hasBatteryMismatchProtection,
                                                loadConsumptionSince, hasThirdPartyMeasure, hasAcCoupledInverter);
            }
            catch (Exception ex)
            {
                // Any failure in building the overview, including a missing or duplicated
                // coordinator, is tracked and answered with null rather than rethrown.
                logger.TrackException(ex);
                return null;
            }
        }

        public BatteryStatusDto ProcessSiteBatteryStatus(AllAboutSiteOverview allAboutSiteOverview, EnergyFlowDto siteFlow, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled)
        {
            // Battery status is built entirely by the shared helper from the overview, the flow
            // data and the mismatch day threshold.
            return SiteOverviewHelper.ProcessSiteBatteryStatus(allAboutSiteOverview, siteFlow, numberOfConsecutiveDaysBatteriesMismatchedToDisabled);
        }

        public decimal? ProcessSiteRenewablePercent(string publicSiteId, List<ProductWithDailyCache> productsWithDailies)
        {
            // The same-phase helper computes the percentage from every product's daily cache. A
            // null result stays null after the conversion to decimal.
            var renewablePercent = SiteOverviewHelper.GetRenewablePercentageOnSamePhase(publicSiteId, productsWithDailies, logger);
            return renewablePercent != null ? (decimal?)renewablePercent : null;
        }

        public IEnumerable<TotalsDto> ProcessSiteNDayHistory(string publicSiteId, List<(AllAboutDevice device, IEnumerable<TotalsDto> deviceHistories)> deviceHistories, int twiceDays)
        {
            // Daily totals for every device are merged by the same-phase helper into one series
            // per day.
            return SiteOverviewHelper.CombineDailySiteTotalsOnSamePhase(deviceHistories);
        }

        public IEnumerable<ChartDataPoint> ProcessChartData(
            string publicSiteId,
            List<ProductWithChartData> deviceDataPoints,
            long startEpoch,
            long endEpoch,
            long siteChartMaxLookAheadAllowanceInSec)
        {
            // Builds at most one point per minute from startEpoch up to, but not including,
            // endEpoch. For example, 0 to 180 considers 0, 60 and 120.
            var chartPoints = new List<ChartDataPoint>();

            var enumerators = new List<ProductChartDataEnumerator>();

            foreach (var productDataPoints in deviceDataPoints)
            {
                // There is one enumerator per device, created once, so its position carries over
                // between minutes. That is why the loop must visit times in ascending order.
                enumerators.Add(new ProductChartDataEnumerator(productDataPoints, siteChartMaxLookAheadAllowanceInSec));
            }

            // Per-minute failures are collected rather than logged one by one, so a bad range
            // produces a single warning at the end.
            var failures = new List<(long EpochTime, Exception ex)>();

            for (var currentEpochTime = startEpoch; currentEpochTime < endEpoch; currentEpochTime += 60)
            {
                try
                {
                    // Every enumerator is advanced to the current minute before any is read, so
                    // all the Current values below refer to the same time.
                    enumerators.ForEach(e => e.MoveToNextChartDataAfter(currentEpochTime));

                    // No more data for any device
                    if (enumerators.All(e => e.Current == null))
                        continue;

                    // How is it that there are at least some datasets that are either multi-phase, or just don't have data prior to a certain point
                    // (maybe no data, maybe no data within t-801, or maybe we are on a multi-phase system?)
                    // Ideally after this call the enumerators for devices with data prior would be current.
                    // Otherwise there was no data at all in a relevent period (currently 801s)

                    if (enumerators.All(e => e.IsCurrentChartDataOrLackOfValid()))
                    {
                        // Min skips nulls, and the check above guarantees at least one device has
                        // a current point, so the site point takes the earliest device date.
                        var chartDate = enumerators.Min(e => e.Current?.Date).Value;
                        // Null device powers are skipped in these sums. For example, 1200, null
                        // and 800 give 2000.
                        var solar_P = enumerators.Sum(e => e.Current?.Solar_P);
                        var inverter_P = enumerators.Sum(e => e.Current?.Inverter_P);
                        var backupLoad = SiteOverviewHelper.CombineElectricalLoads(enumerators.Select(e => e.Current?.BackupLoad).ToList());
                        // Grid load comes only from the coordinator. SingleOrDefault throws if two
                        // enumerators are coordinators, and that minute is then recorded as a
                        // failure.
                        var GridLoad = enumerators.SingleOrDefault(e => e.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator)?.Current?.GridLoad;
                        var combinedBatteryStatus = SiteOverviewHelper.CombineBatteryStatuses(enumerators.Select(e => e.Current?.BatteryStatus).ToList());
                        // Add GridInteractive data
                        var combinedGridInteractiveP = enumerators.Sum(e => e.Current?.GridInteractivePort_P);

                        // Without both a grid load and a combined backup load the minute produces
                        // no point at all.
                        if (GridLoad == null || backupLoad == null)
                        {
                            continue;
                        }

                        // Charts pass no third-party inverter power, so the AC load comes from the
                        // inverter sum, the grid power and the backup power.
                        var acLoadStatus = SiteOverviewHelper.CombineACLoadStatuses(
                            inverter_P.HasValue ? (Watt)inverter_P.Value : (Watt?)null,
                            (Watt?)null,
                            GridLoad.Watt,
                            backupLoad.Watt);

                        // The point stores the minute being processed as its epoch, while
                        // chartDate comes from the device data.
                        var chartData = new ChartDataPoint(
                            chartDate,
                            currentEpochTime,
                            solar_P,
                            acLoadStatus.Item1.HasValue ? Percentage.AsDouble(acLoadStatus.Item1.Value.Value, 1m) : (double?)null,
                            inverter_P, backupLoad, GridLoad, combinedBatteryStatus.Item1, combinedGridInteractiveP);

                        chartPoints.Add(chartData);


                    }
                    else
                    {
                        // Not every device is current for this minute. If the coordinator alone is
                        // current, a grid-only point is emitted with all other series null.
                        var coordinatorChartData = enumerators.SingleOrDefault(e => e.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator);

                        if (coordinatorChartData?.IsCurrentChartDataOrLackOfValid() ?? false)
                        {
                            // Casting a null Date throws. The exception is caught below and
                            // counted as a failed minute.
                            var chartDate = (DateTime)coordinatorChartData.Current?.Date;
                            var GridLoad = coordinatorChartData.Current?.GridLoad;
                            var chartData = new ChartDataPoint(chartDate, currentEpochTime, null, null, null, null, GridLoad, null, null);
                            chartPoints.Add(chartData);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The loop continues after a failure, so one bad minute never stops the rest
                    // of the range.
                    failures.Add((currentEpochTime, ex));
                }
            }

            // Log details of failuers so we can better understand what's happening if this is returning chart data to a user.
            if (failures.Any())
            {
                try
                {
                    // These properties let the warning be filtered by site and range.
                    var logProperties = new Dictionary<string, string>
                        {
                            {"PublicSiteId",  publicSiteId},
                            {"StartEpoch",  startEpoch.ToString()},
                            {"EndEpoch",  endEpoch.ToString()}
                        };

                    // Only the first failure's time and base message are reported, together with
                    // the total count. For example, 3 failures starting at epoch 600 report 600
                    // and the count 3.
                    var firstFailure = failures.First();
                    logger.Warning($"Isuses when producing chart for {publicSiteId} from {startEpoch} to {endEpoch}, failed points: {failures.Count}, first failure at {firstFailure.EpochTime}: {firstFailure.ex.GetBaseException().Message}", logProperties);
                }
                catch (Exception ex)
                {
                    // If building the detailed warning throws, a shorter warning without the
                    // failure details is still logged.
                    logger.Warning($"Isuses when producing chart for {publicSiteId} from {startEpoch} to {endEpoch}, failed points: {failures.Count}, error extracting error data: {ex.GetBaseException().Message}");
                }
            }

            return chartPoints;
        }

        /// <summary>
        /// Produces one record per month date found in the coordinator's history. Generation, usage
        /// and battery figures are summed over all devices, while sold and bought figures are taken
        /// from the coordinator alone.
        /// </summary>
        public IEnumerable<MonthlySiteDataDto> ProcessMonthlySiteDataDto(List<(AllAboutDevice device, IEnumerable<MonthlySiteDataDto> deviceHistories)> siteDeviceHistories)
        {
            List<(AllAboutDevice Device, IEnumerable<MonthlySiteDataDto> MonthlySiteData)> deviceHistories = siteDeviceHistories;
            // Just return the data any any device on single phase.
            var revelantDevice = deviceHistories.Single(h => h.Device.PhaseRole == PhaseRole.Coordinator);

            var dictDatesToUsages = new Dictionary<LocalDate, List<MonthlySiteDataDto>>();
            // Devices with no monthly data are skipped, and null entries inside a history are
            // skipped by the check below.
            var dataPerDate = deviceHistories.Where(d => d.MonthlySiteData != null).SelectMany(d => d.MonthlySiteData).ToList();
            foreach (var data in dataPerDate)
            {
                if (data != null)
                {
                    // Rows are grouped by LocalDate, so matching months from different devices end
                    // up in one list.
                    if (!dictDatesToUsages.ContainsKey(data.LocalDate))
                    {
                        dictDatesToUsages.Add(data.LocalDate, new List<MonthlySiteDataDto>());
                    }

                    dictDatesToUsages[data.LocalDate].Add(data);
                }
            }

            var result = new List<MonthlySiteDataDto>();

            foreach (var perDateUsages in dictDatesToUsages.Select(t => t.Value))
            {
                // Each list got its first entry when it was created, so FirstOrDefault always
                // finds a row here.
                var date = perDateUsages.FirstOrDefault().LocalDate;
                // A month the coordinator has no row for is dropped, even when other devices have
                // data. SingleOrDefault throws if the coordinator repeats a date.
                if (revelantDevice.MonthlySiteData?.SingleOrDefault(t => t.LocalDate == date) == null)
                {
                    continue;
                }
                // Nullable sums skip devices with no value. For example, generation of 100, null
                // and 50 gives 150.
                var combinedGenerationWh = (WattHour?)perDateUsages.Sum(t => t.GenerationWh?.Value);

                // Grid-facing quantities (sold, bought, and their averages, extremes and adjusted
                // counts) are read from the coordinator's row for this month rather than summed.
                var combinedSoldWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).SoldWh;
                var combinedBoughtWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).BoughtWh;
                var combinedUsageWh = (WattHour)perDateUsages.Sum(t => t.UsageWh.Value);
                var combinedBatteryChargedWh = (WattHour?)perDateUsages.Sum(t => t.BatteryChargedWh?.Value);
                var combinedBatteryDischargedWh = (WattHour?)perDateUsages.Sum(t => t.BatteryDischargedWh?.Value);
                var AvgDailyGenerationWh = (WattHour)perDateUsages.Sum(t => t.AverageDailyGenerationWh.Value);
                var AvgDailySoldWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).AverageDailySoldWh;
                var AvgDailyBoughtWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).AverageDailyBoughtWh;
                var AvgDailyUsageWh = (WattHour)perDateUsages.Sum(t => t.AverageDailyUsageWh.Value);
                var MaxDailyGenerationWh = perDateUsages.Sum(t => t.MaxDailyGenerationWh);
                var MaxDailySoldWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).MaxDailySoldWh;
                var MaxDailyBoughtWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).MaxDailyBoughtWh;
                var MaxDailyUsageWh = perDateUsages.Sum(t => t.MaxDailyUsageWh);
                var MinDailyGenerationWh = perDateUsages.Sum(t => t.MinDailyGenerationWh);
                var MinDailySoldWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).MinDailySoldWh;
                var MinDailyBoughtWh = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).MinDailyBoughtWh;
                var MinDailyUsageWh = perDateUsages.Sum(t => t.MinDailyUsageWh);
                var GenerationAdjustedCount = perDateUsages.Sum(t => t.GenerationAdjustedCount);
                var SoldAdjustedCount = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).SoldAdjustedCount;
                var BoughtAdjustedCount = revelantDevice.MonthlySiteData.SingleOrDefault(t => t.LocalDate == perDateUsages.FirstOrDefault().LocalDate).BoughtAdjustedCount;
                var UsageAdjustedCount = perDateUsages.Sum(t => t.UsageAdjustedCount);
                var BatteryChargedAdjustedCount = perDateUsages.Sum(t => t.BatteryChargedAdjustedCount);
                var BatteryDischargedAdjustedCount = perDateUsages.Sum(t => t.BatteryDischargedAdjustedCount);
                // Day counts use the minimum and the first-data day uses the maximum, giving the
                // window where every device has data. For example, devices with days 3 to 28 and 5
                // to 30 give days 5 to 28.
                var daysInMonth = perDateUsages.Min(t => t.DaysInMonth);
                var daysWithData = perDateUsages.Min(t => t.DaysWithData);
                var firstDayWithData = perDateUsages.Max(t => t.FirstDayWithData);
                var lastDayWithData = perDateUsages.Min(t => t.LastDayWithData);

                result.Add(new MonthlySiteDataDto(
                    date,
                    combinedGenerationWh,
                    combinedSoldWh,
                    combinedBoughtWh,
                    combinedUsageWh,
                    combinedBatteryChargedWh,
                    combinedBatteryDischargedWh,
                    AvgDailyGenerationWh,
                    AvgDailySoldWh,
                    AvgDailyBoughtWh,
                    AvgDailyUsageWh,
                    MaxDailyGenerationWh,
                    MaxDailySoldWh,
                    MaxDailyBoughtWh,
                    MaxDailyUsageWh,
                    MinDailyGenerationWh,
                    MinDailySoldWh,
                    MinDailyBoughtWh,
                    MinDailyUsageWh,
                    GenerationAdjustedCount,
                    SoldAdjustedCount,
                    BoughtAdjustedCount,
                    UsageAdjustedCount,
                    BatteryChargedAdjustedCount,
                    BatteryDischargedAdjustedCount,
                    daysInMonth,
                    daysWithData,
                    firstDayWithData,
                    lastDayWithData));
            }

            return result;
        }

        public IEnumerable<CsipSiteMeterData> ProcessMeterData(List<CsipProductWithMeterData> deviceDataPoints, long startEpoch, long endEpoch)
        {
            // This mirrors ProcessChartData but builds CSIP meter records, logs each failure as it
            // happens, and uses a fixed 60-second allowance.
            var chartPoints = new List<CsipSiteMeterData>();

            var enumerators = new List<ProductMeterDataEnumerator>();

            foreach (var productDataPoints in deviceDataPoints)
            {
                // The second argument is fixed at 60 here, matching the loop's minute step,
                // instead of a caller-supplied allowance.
                enumerators.Add(new ProductMeterDataEnumerator(productDataPoints, 60));
            }
            for (var currentEpochTime = startEpoch; currentEpochTime < endEpoch; currentEpochTime += 60)
            {
                try
                {
                    enumerators.ForEach(e => e.MoveToNextChartDataAfter(currentEpochTime));

                    // No more data for any device
                    if (enumerators.All(e => e.Current == null))
                        continue;

                    // How is it that there are at least some datasets that are either multi-phase, or just don't have data prior to a certain point
                    // (maybe no data, maybe no data within t-801, or maybe we are on a multi-phase system?)
                    // Ideally after this call the enumerators for devices with data prior would be current.
                    // Otherwise there was no data at all in a relevent period (currently 801s)
                    if (enumerators.All(e => e.IsCurrentMeterDataOrLackOfValid()))
                    {
                        // Site-side phase readings come only from the coordinator. Without one, a
                        // warning is logged and those readings fall back to the default unit
                        // values.
                        var singlePhaseMeterData = enumerators.SingleOrDefault(e => e.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator)?.Current?.MeterPhaseData;
                        // Note Session is agregated at the site implementation level. Also, cumulative data is not provided for agregated sites.
                        var meterData = enumerators.Where(e => e.Current != null).Select(e => e.Current);
                        // Phase rows from every current device are flattened so the per-phase DER
                        // sums below cover the whole site.
                        var meterPhaseData = meterData.SelectMany(m => m.MeterPhaseData);
                        if (singlePhaseMeterData == null)
                        {
                            logger.Warning($"Invalid site configuration for site including device {deviceDataPoints?.FirstOrDefault()?.BaseAboutDevice?.SerialNumber}. Unable to aggregate meter readings for CSIP, due to missing coordinator.");
                        }
                        var metersPhases = new List<CsipMeterPhaseData>();
                        // The phase list is the union of phases reported by any current device. A
                        // phase missing from the coordinator still gets a record with default site
                        // readings.
                        var phasePointer = meterPhaseData.Select(p => p.Phase).Distinct();
                        foreach (string phase in phasePointer)
                        {
                            // Voltage, frequency and site power come from the coordinator's
                            // matching phase. DER real and reactive power are summed across all
                            // devices on that phase, for example 1500 and 700 giving 2200.
                            var phasePoints = new CsipMeterPhaseData(
                                phase,
                                singlePhaseMeterData?.SingleOrDefault(p => p.Phase == phase)?.SiteVoltage ?? default(Volt),
                                singlePhaseMeterData?.SingleOrDefault(p => p.Phase == phase)?.SiteFrequency ?? default(Frequency),
                                singlePhaseMeterData?.SingleOrDefault(p => p.Phase == phase)?.SiteRealPower ?? default(Watt),
                                singlePhaseMeterData?.SingleOrDefault(p => p.Phase == phase)?.SiteReactivePower ?? default(VoltAmpsReactive),
                                UnitEx.Sum(meterPhaseData.Where(p => p.Phase == phase)?.Select(p => p.DerRealPower)),
                                UnitEx.Sum(meterPhaseData.Where(p => p.Phase == phase)?.Select(p => p.DerReactivePower))
                                );

                            metersPhases.Add(phasePoints);
                        }
                        // The site counts as deenergized only when every current device reports
                        // deenergized.
                        bool coordinatorDeenergized = meterData.All(m => m.IsDeenergized);
                        var coordinatorInverterMode = SiteOverviewHelper.CombineInverterModeValueMeterData(meterData);
                        var coordinatorEsWorkModes = SiteOverviewHelper.CombineESWorkModeValueMeterData(meterData);
                        var coordinatorGridStatus = SiteOverviewHelper.CombineGridStatusValueMeterData(meterData);
                        var coordinatorPvStatus = SiteOverviewHelper.CombinePVStatusValueMeterData(meterData);
                        var coordinatorBatteryStatus = SiteOverviewHelper.CombineBatteryStatusValueMeterData(meterData);
                        // Remaining and usable battery capacities are summed across all current
                        // devices.
                        var coordinatorRemainingBatteryCapacity = UnitEx.Sum(meterData, m => m.RemainingBatteryCapacity);
                        var coordinatorUsableBatteryCapacity = UnitEx.Sum(meterData, m => m.UsableBatteryCapacity);

                        var data = new CsipSiteMeterData(
                            new Guid(),
                            string.Empty,
                            currentEpochTime,  // Every signal update will updates both to the same time stamp.
                            currentEpochTime,  // Every signal update will updates both to the same time stamp.
                            metersPhases,
                            coordinatorDeenergized,
                            coordinatorInverterMode,
                            coordinatorEsWorkModes,
                            coordinatorGridStatus,
                            coordinatorPvStatus,
                            coordinatorBatteryStatus,
                            coordinatorRemainingBatteryCapacity,
                            coordinatorUsableBatteryCapacity
                        );

                        chartPoints.Add(data);
                    }
                    else
                    {
                        // Not every device is current for this minute. A record is still produced
                        // when the coordinator is current, using only its phases.
                        var chartDataAtSinglePhase = enumerators.SingleOrDefault(e => e.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator);

                        if (chartDataAtSinglePhase?.IsCurrentMeterDataOrLackOfValid() ?? false)   // Default value for me is to treat false at missing/invalid devices.
                        {
                            var meterData = enumerators.Where(e => e.Current != null).Select(e => e.Current);
                            // Single is safe here because SingleOrDefault above already found
                            // exactly one coordinator.
                            var meterPhaseData = enumerators.Single(e => e.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator).Current.MeterPhaseData;
                            var metersPhases = new List<CsipMeterPhaseData>();
                            var phasePointer = meterPhaseData.Select(p => p.Phase).Distinct();
                            foreach (string phase in phasePointer)
                            {
                                // In this path DER powers are left at their default values, while
                                // the status and capacity fields below are still combined over
                                // every current device.
                                var phasePoints = new CsipMeterPhaseData(
                                    phase,
                                    meterPhaseData?.SingleOrDefault(p => p.Phase == phase)?.SiteVoltage ?? default(Volt),
                                    meterPhaseData?.SingleOrDefault(p => p.Phase == phase)?.SiteFrequency ?? default(Frequency),
                                    meterPhaseData?.SingleOrDefault(p => p.Phase == phase)?.SiteRealPower ?? default(Watt),
                                    meterPhaseData?.SingleOrDefault(p => p.Phase == phase)?.SiteReactivePower ?? default(VoltAmpsReactive),
                                    default(Watt),
                                    default(VoltAmpsReactive)
                                    );

                                metersPhases.Add(phasePoints);
                            }
                            bool coordinatorDeenergized = meterData.All(m => m.IsDeenergized);
                            var coordinatorInverterMode = SiteOverviewHelper.CombineInverterModeValueMeterData(meterData);
                            var coordinatorEsWorkModes = SiteOverviewHelper.CombineESWorkModeValueMeterData(meterData);
                            var coordinatorGridStatus = SiteOverviewHelper.CombineGridStatusValueMeterData(meterData);
                            var coordinatorPvStatus = SiteOverviewHelper.CombinePVStatusValueMeterData(meterData);
                            var coordinatorBatteryStatus = SiteOverviewHelper.CombineBatteryStatusValueMeterData(meterData);
                            var coordinatorRemainingBatteryCapacity = UnitEx.Sum(meterData, m => m.RemainingBatteryCapacity);
                            var coordinatorUsableBatteryCapacity = UnitEx.Sum(meterData, m => m.UsableBatteryCapacity);

                            var data = new CsipSiteMeterData(
                                new Guid(),
                                string.Empty,
                                currentEpochTime,  // Every signal update will updates both to the same time stamp.
                                currentEpochTime,  // Every signal update will updates both to the same time stamp.
                                metersPhases,
                                coordinatorDeenergized,
                                coordinatorInverterMode,
                                coordinatorEsWorkModes,
                                coordinatorGridStatus,
                                coordinatorPvStatus,
                                coordinatorBatteryStatus,
                                coordinatorRemainingBatteryCapacity,
                                coordinatorUsableBatteryCapacity
                            );

                            chartPoints.Add(data);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Each failed minute is tracked immediately and skipped, so the method still
                    // returns the records built for the other minutes.
                    logger.TrackException(ex);
                }
            }
            return chartPoints;
        }
    }
}
