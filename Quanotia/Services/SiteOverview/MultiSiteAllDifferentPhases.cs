using NodaTime;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Extensions.Logging;
using Quanotia.Units;

namespace Quanotia.Services.SiteOverview
{
    public class MultiSiteAllDifferentPhases : ISiteConfigurationAggregator
    {
        private readonly ILoggerService logger;

        public MultiSiteAllDifferentPhases(ILoggerService logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// This implementation of an aggregator assumes no products have been moved between sites and back so where the
        /// product started in the day is the same as where it finished.
        /// </summary>
        /// <param name="publicSiteId"></param>
        /// <param name="siteDevices"></param>
        /// <returns></returns>
        public AllAboutSiteOverview ProcessSiteOverview(string publicSiteId, List<AllAboutDevice> siteDevices)
        {
            if (siteDevices == null)
            {
                return null;
            }

            try
            {
                bool hasConnectedPV = siteDevices.Any(d => d.Specification?.SupportsConnectedPV ?? false);
                bool hasSolar = siteDevices.Any(d => d.HasSolar);
                bool hasBattery = siteDevices.Any(d => d.HasBatteries);
                // Earliest date among battery devices, so the site claims load contributor support
                // from the first device that had it. Null when there are no batteries.
                LocalDate? supportsLoadContributorsSince =
                    siteDevices.Where(d => d.HasBatteries).OrderBy(d => d.SupportsLoadContributorsSince).FirstOrDefault()?
                        .SupportsLoadContributorsSince;
                // Throws when any device has no maximum PV output. The catch then returns null for
                // the whole overview.
                decimal siteMaximumPossiblePVOutput = siteDevices.Sum(d => d.MaximumPossiblePVOutput.Value);
                bool isBatteryMismatchProtected = siteDevices.Any(d => d.HasBatteries && d.IsBatteryMismatchProtectionEnabled);
                // Sorting descending puts null timestamps last, so this picks the device that
                // reported most recently, or null only when no device has a status yet. The site is
                // therefore as fresh as its freshest device.
                var lastCommunicated = siteDevices.OrderByDescending(s => s.DataForDashboard?.LastStatusDateUtc)
                    .FirstOrDefault()?
                    .DataForDashboard?
                    .LastStatusDateUtc;
                bool hasThirdPartyInverter = siteDevices.Any(s => s.Specification?.IsMeasuringThirdPartyInverter ?? false);
                bool isACCoupled = siteDevices.Any(s => s.Specification?.IsInAcCoupledMode ?? false);

                // One silent device is enough to skip every combination step below, because those
                // steps read DataForDashboard without null checks.
                var anyWithoutDataForDashboard = siteDevices.Any(d => d.DataForDashboard == null);
                // A product has not communicated yet.
                if (anyWithoutDataForDashboard)
                {
                    // Placeholder dashboard data for when any device has never reported. Without a
                    // known last contact it falls back to default(DateTime), year 1, so the site
                    // reads as long out of contact.
                    var fakedData = new DataForDashboard(null,
                        new Version(5, 0, 0),
                        lastCommunicated ?? Instant.FromDateTimeUtc(new DateTime().ToUniversalTime()),
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        false,
                        null);
                    return new AllAboutSiteOverview(
                                        publicSiteId,
                                        fakedData,
                                        siteDevices,
                                        siteDevices.FirstOrDefault().TodaysDateInLocalTime,
                                        hasConnectedPV,
                                        (WattHour)siteMaximumPossiblePVOutput,
                                        hasSolar,
                                        hasBattery,
                                        isBatteryMismatchProtected,
                                        supportsLoadContributorsSince,
                                        hasThirdPartyInverter,
                                        isACCoupled);
                }

                // What does each product say it's doing?  What status do we use to summarise what the site is doing?
                var combinedBatteryStatus = SiteOverviewHelper.CombineBatteryStatuses(siteDevices.Where(d => d.HasBatteries)?.Select(d => d.DataForDashboard.BatterySummary)?.ToList());
                // Item2 flags batteries whose summaries disagree. It is passed through to the
                // dashboard as the mismatch flag.
                var finalBattery = combinedBatteryStatus.Item1;
                bool batteriesMismatched = combinedBatteryStatus.Item2;
                var gridStatus = SiteOverviewHelper.CombineGridStatusesOnDifferentPhases(siteDevices.Select(d => d.DataForDashboard).ToList());
                var inverterStatus = SiteOverviewHelper.CombineInverterStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var thirdPartyInverterStatus = SiteOverviewHelper.CombineThirdPartyInverterStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var combinedPVData = SiteOverviewHelper.CombinePVStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var combinedDayTotals = SiteOverviewHelper.CombineDayTotalsOnDifferentPhases(siteDevices.Select(d => d.DataForDashboard).ToList());
                var combinedBackupLoadData = SiteOverviewHelper.CombineBackupLoadStatuses(siteDevices.Select(d => d.DataForDashboard).ToList());
                var combinedOuijaBoardData = SiteOverviewHelper.CombineOuijaBoardDetails(siteDevices.Select(d => d.DataForDashboard).ToList());
                // AC load is derived from the already combined inverter, third-party inverter,
                // grid and backup figures, so this must run after those combinations.
                var combinedACLoadData = SiteOverviewHelper.CombineACLoadStatuses(inverterStatus.Item4, thirdPartyInverterStatus.Item1, gridStatus.Item1, combinedBackupLoadData.Item1);
                // Largest non-null export limit across devices. Null when no device reports one.
                var siteExportLimitW = siteDevices.Max(d => d.DataForDashboard.SiteExportLimitW);
                bool offline = SiteOverviewHelper.IsOffline(lastCommunicated);
                // If a site has no data, battery_status gets updated to Disabled, so until that runs just assume batteries are all on now.

                if (offline || finalBattery.Status == SystemStatusEnums.BatteryStatusValue.Disabled ||
                    finalBattery.Status == SystemStatusEnums.BatteryStatusValue.Maintenance)
                {
                    siteExportLimitW = null;
                    combinedPVData = new ValueTuple<Watt?, decimal?>((Watt)0, null);
                    thirdPartyInverterStatus = new ValueTuple<Watt?, decimal?>((Watt)0, null);
                    combinedACLoadData = new ValueTuple<Watt?, decimal?>((Watt)0, null);
                    combinedBackupLoadData = new ValueTuple<Watt?, SystemStatusEnums.Status>((Watt)0, SystemStatusEnums.Status.OK);
                    // Offline takes priority over the combined status. Otherwise Disabled or
                    // Maintenance is kept, with zero power and current and SoC shown as 100.
                    finalBattery = new BatteryStatus
                    {
                        Status = offline ? SystemStatusEnums.BatteryStatusValue.Offline : finalBattery.Status,
                        P = 0d,
                        I = 0d,
                        SoC = 100,
                    };
                    inverterStatus = new ValueTuple<string, string, string, Watt?>("", "", "", (Watt)0);
                    gridStatus = new ValueTuple<Watt?, SystemStatusEnums.GridStatusValue>((Watt)0, SystemStatusEnums.GridStatusValue.Unknown);
                    combinedDayTotals = null;
                }

                // The order of these arguments must match the DataForDashboard constructor.
                // Several neighbours share a type, so a swap would still compile.
                DataForDashboard dataForDashboard = new DataForDashboard(siteExportLimitW,
                    new Version(5, 0, 0),
                    lastCommunicated.Value,
                    combinedACLoadData.Item1,
                    combinedBackupLoadData.Item2,
                    combinedBackupLoadData.Item1,
                    gridStatus.Item2,
                    gridStatus.Item1,
                    inverterStatus.Item1,
                    inverterStatus.Item2,
                    inverterStatus.Item3,
                    inverterStatus.Item4,
                    thirdPartyInverterStatus.Item1,
                    combinedPVData.Item1,
                    finalBattery,
                    combinedOuijaBoardData.Item1,
                    combinedOuijaBoardData.Item2,
                    combinedOuijaBoardData.Item3,
                    batteriesMismatched,
                    combinedDayTotals);

                return new AllAboutSiteOverview(
                    publicSiteId,
                    dataForDashboard,
                    siteDevices,
                    siteDevices.FirstOrDefault().TodaysDateInLocalTime,
                    hasConnectedPV,
                    (WattHour)siteMaximumPossiblePVOutput,
                    hasSolar,
                    hasBattery,
                    isBatteryMismatchProtected,
                    supportsLoadContributorsSince,
                    hasThirdPartyInverter,
                    isACCoupled);
            }
            catch (Exception exception)
            {
                logger.TrackException(exception);
                return null;
            }
        }

        /// <summary>
        /// Determine the status of the site's battery based on the flow and what the device statuses are.
        /// Delegates to <see cref="SiteOverviewHelper.ProcessSiteBatteryStatus"/>.
        /// </summary>
        /// <param name="allAboutSiteOverview"></param>
        /// <param name="siteFlow"></param>
        /// <param name="numberOfConsecutiveDaysBatteriesMismatchedToDisabled"></param>
        /// <returns></returns>
        public BatteryStatusDto ProcessSiteBatteryStatus(AllAboutSiteOverview allAboutSiteOverview,
            EnergyFlowDto siteFlow, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled)
        {
            // The battery mismatch disabling threshold is passed through unchanged.
            return SiteOverviewHelper.ProcessSiteBatteryStatus(allAboutSiteOverview, siteFlow, numberOfConsecutiveDaysBatteriesMismatchedToDisabled);
        }

        /// <summary>
        /// Calculate the renewable percentage for a site with multiple devices, accounting for phase-specific PV and consumption totals.
        /// Delegates to <see cref="SiteOverviewHelper.GetRenewablePercentageOnDifferentPhases"/>.
        /// </summary>
        /// <param name="publicSiteId"></param>
        /// <param name="productsWithDailies"></param>
        /// <returns></returns>
        public decimal? ProcessSiteRenewablePercent(string publicSiteId, List<ProductWithDailyCache> productsWithDailies)
        {
            return SiteOverviewHelper.GetRenewablePercentageOnDifferentPhases(publicSiteId, productsWithDailies, logger);
        }

        /// <summary>
        /// Collect banner information from all devices at the site and produce a combined banner for the site.
        /// Delegates to <see cref="SiteOverviewHelper.ProcessBannerInfo"/>.
        /// </summary>
        /// <param name="publicSiteId"></param>
        /// <param name="displayName"></param>
        /// <param name="address"></param>
        /// <param name="deviceBannerDetails"></param>
        /// <returns></returns>
        public BannerInfoDto ProcessBannerInfo(string publicSiteId,
            string displayName,
            AddressDto address,
            List<DashboardBannerSpecification> deviceBannerDetails)
        {
            // publicSiteId is not passed on, so the banner depends only on name, address and
            // device details.
            return SiteOverviewHelper.ProcessBannerInfo(displayName, address, deviceBannerDetails);
        }

        /// <summary>
        /// Combine N-day daily history across all devices in the site, combining the totals by date.
        /// Delegates to <see cref="SiteOverviewHelper.CombineDailySiteTotalsOnDifferentPhases"/>.
        /// </summary>
        /// <param name="publicSiteId"></param>
        /// <param name="deviceHistories"></param>
        /// <param name="twiceDays"></param>
        /// <returns></returns>
        public IEnumerable<TotalsDto> ProcessSiteNDayHistory(string publicSiteId,
            List<(AllAboutDevice, IEnumerable<TotalsDto>)> deviceHistories,
            int twiceDays)
        {
            // twiceDays and publicSiteId are not used here. Totals are combined by date only.
            return SiteOverviewHelper.CombineDailySiteTotalsOnDifferentPhases(deviceHistories);
        }

        /// <summary>
        /// Produce a site-level chart timeline by combining each device's chart data points minute-by-minute.
        /// Uses per-device enumerators to iterate through timestamped chart data, combining values such as
        /// PV power, grid/battery/backup loads, battery status, and grid port power across all devices.
        /// Individual timestamp failures are logged but do not prevent other points from being produced.
        /// </summary>
        /// <param name="publicSiteId"></param>
        /// <param name="deviceDataPoints"></param>
        /// <param name="startEpoch"></param>
        /// <param name="endEpoch"></param>
        /// <param name="siteChartMaxLookAheadAllowanceInSec"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataPoint> ProcessChartData(string publicSiteId, List<ProductWithChartData> deviceDataPoints,
            long startEpoch, long endEpoch, long siteChartMaxLookAheadAllowanceInSec)
        {
            var combinedTimeline = new List<ChartDataPoint>();
            var deviceEnumerators = new List<ProductChartDataEnumerator>();
            deviceDataPoints.ForEach(c => deviceEnumerators.Add(new ProductChartDataEnumerator(c, siteChartMaxLookAheadAllowanceInSec)));
            var failures = new List<(long epoch, Exception exception)>();
            // One slot per minute with the end excluded. Start 0 and end 180 give slots 0, 60 and
            // 120.
            for (long currentEpochTime = startEpoch; currentEpochTime < endEpoch; currentEpochTime += 60)
            {
                try
                {
                    // Every enumerator advances for every slot, even when the slot is skipped
                    // later, so all devices stay aligned on the same minute.
                    deviceEnumerators.ForEach(e => e.MoveToNextChartDataAfter(currentEpochTime));
                    // A minute where no device has data produces no point, which leaves a gap in
                    // the chart.
                    if (deviceEnumerators.All(e => e.Current == null))
                    {
                        continue;
                    }

                    // A point is only emitted when every device has usable data for this minute or
                    // has none that could be valid. A device that is still expected to report
                    // holds the minute back.
                    if (deviceEnumerators.All(e => e.IsCurrentChartDataOrLackOfValid()))
                    {
                        // here we have chart data for all products roughly good to go.
                        var date = deviceEnumerators.Min(e => e.Current?.Date).Value;
                        // Devices without a reading are left out of the sum rather than counted as
                        // zero.
                        var PV_W = deviceEnumerators.Sum(e => e.Current?.Solar_P);

                        var AC_W = deviceEnumerators.Sum(e => e.Current?.Inverter_P);

                        var combinedBackupLoadData = SiteOverviewHelper.CombineElectricalLoads(deviceEnumerators.Select(e => e.Current?.BackupLoad).ToList());
                        var combinedGridLoadData = SiteOverviewHelper.CombineElectricalLoads(deviceEnumerators.Select(e => e.Current?.GridLoad).ToList());
                        var siteBattery = SiteOverviewHelper.CombineBatteryStatuses(deviceEnumerators.Select(e => e.Current?.BatteryStatus).ToList());

                        var gridPortW = deviceEnumerators.Sum(e => e.Current?.GridInteractivePort_P);

                        var inverterW = (Watt?)AC_W;
                        var acLoadData = SiteOverviewHelper.CombineACLoadStatuses(inverterW,
                            null,
                            combinedGridLoadData.Watt,
                            combinedBackupLoadData.Watt);

                        // The point is keyed by the slot time, not by the devices' own timestamps,
                        // so points from different devices line up.
                        combinedTimeline.Add(new ChartDataPoint(
                            date,
                            currentEpochTime,
                            PV_W,
                            acLoadData.Item1.HasValue ? Percentage.AsDouble(acLoadData.Item1.Value.Value, decimal.One) : (double?)null,
                            AC_W,
                            combinedBackupLoadData,
                            combinedGridLoadData,
                            siteBattery.Item1,
                            gridPortW));
                    }
                }
                catch (Exception exception)
                {
                    failures.Add((currentEpochTime, exception));
                }
            }

            // All failures are reported as one warning that gives the count and the first failure,
            // not one log entry per minute.
            if (failures.Any())
            {
                try
                {
                    var tags = new Dictionary<string, string>
                    {
                        { "PublicSiteId", publicSiteId },
                        { "StartEpoch", startEpoch.ToString() },
                        { "EndEpoch", endEpoch.ToString() }
                    };
                    // Report the exceptions but continue producing the data as we can still give the customer some information.
                    var firstFailure = failures.First();
                    logger.Warning($"Isuses when producing chart for {publicSiteId} from {startEpoch} to {endEpoch}, failed points: {failures.Count}, first failure at {firstFailure.epoch}: {firstFailure.exception.GetBaseException().Message}",
                        tags);
                }
                catch (Exception exception)
                {
                    logger.Warning($"Isuses when producing chart for {publicSiteId} from {startEpoch} to {endEpoch}, failed points: {failures.Count}, error extracting error data: {exception.GetBaseException().Message}");
                }
            }

            return combinedTimeline;
        }

        /// <summary>
        /// Combine monthly site data across all devices, aggregating generation, sold, bought,
        /// and usage totals by month. Handles multi-phase sites by summing phase-specific values.
        /// </summary>
        /// <param name="deviceHistories"></param>
        /// <returns></returns>
        public IEnumerable<MonthlySiteDataDto> ProcessMonthlySiteDataDto(List<(AllAboutDevice, IEnumerable<MonthlySiteDataDto>)> deviceHistories)
        {
            Dictionary<LocalDate, List<MonthlySiteDataDto>> monthlySiteDataDtos = new Dictionary<LocalDate, List<MonthlySiteDataDto>>();
            // Devices with no monthly history are skipped. Null entries inside a history are
            // skipped in the loop below.
            List<MonthlySiteDataDto> monthlySiteDataDtoForAllDevices = deviceHistories.Where(d => d.Item2 != null).SelectMany(d => d.Item2)?.ToList();
            foreach (MonthlySiteDataDto monthlySiteDataDtoForDevice in monthlySiteDataDtoForAllDevices)
            {
                if (monthlySiteDataDtoForDevice == null)
                {
                    continue;
                }

                // Groups rows by month date so each month sums the phases of all devices.
                if (!monthlySiteDataDtos.ContainsKey(monthlySiteDataDtoForDevice.LocalDate))
                {
                    monthlySiteDataDtos.Add(monthlySiteDataDtoForDevice.LocalDate, new List<MonthlySiteDataDto>());
                }

                monthlySiteDataDtos[monthlySiteDataDtoForDevice.LocalDate].Add(monthlySiteDataDtoForDevice);
            }

            List<MonthlySiteDataDto> combinedMonthlySiteDataDto = new List<MonthlySiteDataDto>();
            foreach (var sameMonthDtos in monthlySiteDataDtos.Select(t => t.Value))
            {
                combinedMonthlySiteDataDto.Add(
                new MonthlySiteDataDto(
                    sameMonthDtos.FirstOrDefault().LocalDate,
                    (WattHour?)sameMonthDtos.Sum(t => t.GenerationWh?.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.SoldWh.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.BoughtWh.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.UsageWh.Value),
                    (WattHour?)sameMonthDtos.Sum(t => t.BatteryChargedWh?.Value),
                    (WattHour?)sameMonthDtos.Sum(t => t.BatteryDischargedWh?.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.AverageDailyGenerationWh.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.AverageDailySoldWh.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.AverageDailyBoughtWh.Value),
                    (WattHour)sameMonthDtos.Sum(t => t.AverageDailyUsageWh.Value),
                    sameMonthDtos.Sum(t => t.MaxDailyGenerationWh),
                    sameMonthDtos.Sum(t => t.MaxDailySoldWh),
                    sameMonthDtos.Sum(t => t.MaxDailyBoughtWh),
                    sameMonthDtos.Sum(t => t.MaxDailyUsageWh),
                    sameMonthDtos.Sum(t => t.MinDailyGenerationWh),
                    sameMonthDtos.Sum(t => t.MinDailySoldWh),
                    sameMonthDtos.Sum(t => t.MinDailyBoughtWh),
                    sameMonthDtos.Sum(t => t.MinDailyUsageWh),
                    sameMonthDtos.Sum(t => t.GenerationAdjustedCount),
                    sameMonthDtos.Sum(t => t.SoldAdjustedCount),
                    sameMonthDtos.Sum(t => t.BoughtAdjustedCount),
                    sameMonthDtos.Sum(t => t.UsageAdjustedCount),
                    sameMonthDtos.Sum(t => t.BatteryChargedAdjustedCount),
                    sameMonthDtos.Sum(t => t.BatteryDischargedAdjustedCount),
                    sameMonthDtos.Min(t => t.DaysInMonth),
                    sameMonthDtos.Min(t => t.DaysWithData),
                    sameMonthDtos.Max(t => t.FirstDayWithData),
                    sameMonthDtos.Min(t => t.LastDayWithData)));
            }

            return combinedMonthlySiteDataDto;
        }

        /// <summary>
        /// Produce per-minute meter site data for the CSIP meter data export by combining raw meter data
        /// from all devices. Handles multi-phase sites where each phase is shown on a separate inverter,
        /// summing electrical phase values and combining operational mode flags.
        /// </summary>
        /// <param name="deviceDataPoints"></param>
        /// <param name="startEpoch"></param>
        /// <param name="endEpoch"></param>
        /// <returns></returns>
        public IEnumerable<CsipSiteMeterData> ProcessMeterData(List<CsipProductWithMeterData> deviceDataPoints, long startEpoch,
            long endEpoch)
        {
            var combinedTimeline = new List<CsipSiteMeterData>();
            var deviceEnumerators = new List<ProductMeterDataEnumerator>();
            // Meter enumerators allow 60 seconds of look-ahead, which is one slot.
            deviceDataPoints.ForEach(c => deviceEnumerators.Add(new ProductMeterDataEnumerator(c, 60)));
            // Same minute grid as the chart: start inclusive, end exclusive, one step per 60
            // seconds.
            for (long currentEpochTime = startEpoch; currentEpochTime < endEpoch; currentEpochTime += 60)
            {
                try
                {
                    deviceEnumerators.ForEach(e => e.MoveToNextChartDataAfter(currentEpochTime));
                    if (deviceEnumerators.All(e => e.Current == null))
                    {
                        continue;
                    }

                    var siteFirstTimestamp = deviceEnumerators?.Min(e => e.Current?.StartEpoch);

                    // In multi-phase, each phase would be showing on a separate inverter.  This creates the
                    // list of all meter data.
                    IEnumerable<CsipMeterData> allMeterData = deviceEnumerators.Where(e =>
                            e.Current != null && e.IsCurrentMeterDataOrLackOfValid())
                        .Select(e => e.Current);

                    List<CsipMeterPhaseData> summedMeterPhaseData = new List<CsipMeterPhaseData>();
                    {
                        // In some multi-phase systems, some phases can be deenergized.  In this case we
                        // just left the data as it is being sync'd up to the CSIP portal with the correct
                        // timestamps.
                        var meterPhaseData = allMeterData.SelectMany(m => m.MeterPhaseData);
                        // CSIP can only manage a single phase so we need to summarise anything from multiphase
                        // into a single phase.
                        var singlePhaseData = new CsipMeterPhaseData(phase: null,
                            siteVoltage: UnitEx.Average(meterPhaseData.Select(p => p.SiteVoltage)),
                            siteFrequency: UnitEx.Average(meterPhaseData.Select(p => p.SiteFrequency)),
                            siteRealPower: UnitEx.Sum(meterPhaseData.Select(p => p.SiteRealPower)),
                            siteReactivePower: UnitEx.Sum(meterPhaseData.Select(p => p.SiteReactivePower)),
                            derRealPower: UnitEx.Sum(meterPhaseData.Select(p => p.DerRealPower)),
                            derReactivePower: UnitEx.Sum(meterPhaseData.Select(p => p.DerReactivePower)));
                        summedMeterPhaseData.Add(singlePhaseData);
                    }

                    // All() on an empty set is true, so a minute where no device has usable data
                    // is reported as de-energized.
                    bool isDeenergized = allMeterData.All(m => m.IsDeenergized); /*only if they all are deenergized*/
                    var inverterModeValue = SiteOverviewHelper.CombineInverterModeValueMeterData(allMeterData);
                    var esWorkModeValue = SiteOverviewHelper.CombineESWorkModeValueMeterData(allMeterData);
                    var gridStatusValue = SiteOverviewHelper.CombineGridStatusValueMeterData(allMeterData);
                    var pvStatusValue = SiteOverviewHelper.CombinePVStatusValueMeterData(allMeterData);
                    var batteryStatusValue = SiteOverviewHelper.CombineBatteryStatusValueMeterData(allMeterData);

                    // Battery energy is summed across devices, so the site's remaining and usable
                    // capacity covers every phase's battery.
                    WattHour remainingBattery = UnitEx.Sum(allMeterData, m => m.RemainingBatteryCapacity);
                    WattHour usableBatteryCapacity = UnitEx.Sum(allMeterData, m => m.UsableBatteryCapacity);
                    // Site rows carry no product or site id. Start and end are both the slot time.
                    combinedTimeline.Add(new CsipSiteMeterData(siteId: Guid.Empty,
                        systemId: string.Empty,
                        startEpoch: currentEpochTime,
                        endEpoch: currentEpochTime,
                        meterPhaseData: summedMeterPhaseData,
                        isDeenergised: isDeenergized,
                        inverterModeValue: inverterModeValue,
                        inverterEsWorkMode: esWorkModeValue,
                        gridStatus: gridStatusValue,
                        pvStatus: pvStatusValue,
                        batteryStatus: batteryStatusValue,
                        remainingBatteryCapacity: remainingBattery,
                        usableBatteryCapacity: usableBatteryCapacity));
                }
                catch (Exception exception)
                {
                    logger.TrackException(exception);
                }
            }

            return combinedTimeline;
        }
    }
}
