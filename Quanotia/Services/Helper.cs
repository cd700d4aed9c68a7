/*
 * Turns stored daily totals, live energy-flow readings and device telemetry into the objects the
 * dashboards return. Daily totals first go through PotentiallyIncompleteDailyTotals, which
 * rebalances each day's energies. GetDailySiteTotalsDtoFromTotalsDto then pads the requested
 * window with empty days through MergeFullSlotsWithIncomplete, newest first. The two history
 * builders slice that list into this week with today, this week's complete days and the week
 * before. GetDeviceDetails collects specifications, settings and status for one device and calls
 * ComputeHoursOnBackupAsync to estimate backup time from the last hour of telemetry, while
 * BuildSiteProducts puts a site-level entry ahead of the per-device entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cloud.Entities.EntityHelpers;
using NodaTime;
using Quanotia.Batteries;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Dashboard.ViewModels;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Contracts.Telemetry.SystemStatus;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Contracts.ViewModels;
using Quanotia.Dashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Data.Services;
using Quanotia.Data.TelemetryRepository;
using Quanotia.Services.SiteOverview;
using Quanotia.Units;
using Quanotia.Utils;

namespace Quanotia.Services
{
    internal static class Helper
    {
        /// <summary>
        /// Allowance per device that is passed to EnergyBalancer; it is multiplied by the device
        /// count, so a site with 3 devices gets 300 Wh.
        /// </summary>
        public const int AcceptableImbalanceWh = 100;

        /// <summary>
        /// Turns a ratio into a percentage in the week-on-week calculation.
        /// </summary>
        public const decimal ToPercent = 100;

        //Not pretty, not intended to be. 
        internal static AppDashboardSiteHistoryDto GetDashboardSiteHistoryFromTotalsDto(AllAboutSiteOverview allAboutSite, IEnumerable<TotalsDto> totals, int days)
        {
            // A null totals sequence gives a null result rather than an empty history, so callers
            // must handle null.
            if (totals == null)
                return null;

            // With days = 7 this asks for 15 daily slots: today, the 7 days before it and the 7
            // days before those.
            var requestedHistoryDays = (days * 2) + 1; //times 2 cause there are two sets of 7 days, +1 cause we need extra day for indicator
            #region //Grouping and populating empty slots if needed

            // Value is read without a check; GetDailySiteTotalsDtoFromTotalsDto returns a tuple on
            // every path that does not throw.
            var groupedWorkingSet = GetDailySiteTotalsDtoFromTotalsDto(allAboutSite, totals, requestedHistoryDays);
            var incompleteWeeksDailyTotals = groupedWorkingSet.Value.Item1;

            // Newest first, so Take and Skip below count backwards from today.
            var sortedAll = incompleteWeeksDailyTotals.OrderByDescending(t => t.Date);
            var todaysDateInLocalTime = groupedWorkingSet.Value.Item2;
            #endregion

            // For days = 7 this takes today plus the 7 previous days (8 entries) and reorders them
            // oldest first for display.
            var thisWeekWithToday = sortedAll.Take(days+1).OrderBy(t => t.Date);
            var thisWeekCompleteDays = sortedAll.Skip(1).Take(days).OrderBy(t => t.Date);
            // Skips today and the following days entries; for days = 7 this gives positions 8 to
            // 14 of the 15-day list.
            var weekBeforeCompleteDays = sortedAll.Skip(1 + days).Take(days).OrderBy(t => t.Date);

            // The eight series come in current/previous pairs for usage, generation, bought and
            // sold, and the constructor takes them in that order. Each current series has days + 1
            // points, and the one matching today's local date is labelled "Today".
            var history0 = new PowerUsageHistoryDto(thisWeekWithToday.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyUsage.Wh, x.DailyUsage.IsAccurate)));
            var history1 = new PowerUsageHistoryDto(weekBeforeCompleteDays.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyUsage.Wh, x.DailyUsage.IsAccurate)));
            var history2 = new PowerUsageHistoryDto(thisWeekWithToday.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyGeneration.Wh, x.DailyGeneration.IsAccurate)));
            var history3 = new PowerUsageHistoryDto(weekBeforeCompleteDays.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyGeneration.Wh, x.DailyGeneration.IsAccurate)));
            var history4 = new PowerUsageHistoryDto(thisWeekWithToday.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyBought.Wh, x.DailyBought.IsAccurate)));
            var history5 = new PowerUsageHistoryDto(weekBeforeCompleteDays.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailyBought.Wh, x.DailyBought.IsAccurate)));
            var history6 = new PowerUsageHistoryDto(thisWeekWithToday.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailySold.Wh, x.DailySold.IsAccurate)));
            var history7 = new PowerUsageHistoryDto(weekBeforeCompleteDays.Select(x => new EnergyLabelDto(x.Date, GetDayOfTheWeekOrToday(x.Date, todaysDateInLocalTime), x.DailySold.Wh, x.DailySold.IsAccurate)));

            return new AppDashboardSiteHistoryDto(history0, history1, history2, history3,
                                                    history4, history5, history6, history7);
        }

        /// <summary>
        /// The days argument is the whole window length. For days = 15, Range(-14, 15) yields
        /// offsets -14 through 0, giving one empty slot per date from 14 days ago to today. Because
        /// the merge keeps slot order, the result has exactly days entries, newest first. Totals
        /// whose dates fall outside the window are dropped.
        /// </summary>
        internal static (IEnumerable<DailySiteTotalsDto>, LocalDate)? GetDailySiteTotalsDtoFromTotalsDto(AllAboutSiteOverview allAboutSite, IEnumerable<TotalsDto> totals, int days)
        {
            //potentially incomplete but complete for the raw data we have.
            List<DailySiteTotalsDto> incompleteDailyTotals = PotentiallyIncompleteDailyTotals(allAboutSite, totals);

            //full slots for this period including the gaps
            var slots = Enumerable.Range(-(days - 1), days)
                                        .Select(day => DailySiteTotalsDto.Empty(allAboutSite.TodaysDateInLocalTime.PlusDays(day)))
                                        .OrderByDescending(total => total.Date);

            //full report for this period.
            List<DailySiteTotalsDto> fullReport = MergeFullSlotsWithIncomplete(incompleteDailyTotals, slots).ToList();
            // Today's local date is returned alongside the list so callers can label the matching
            // entry "Today" without reading the site again.
            return (fullReport, allAboutSite.TodaysDateInLocalTime);
        }

        /// <summary>
        /// Produces one entry per input total, in input order, with no padding for missing days.
        /// Each day's usage, sold, bought, generation and battery figures are sent through
        /// EnergyBalancer, and the balanced values replace the raw ones while the raw accuracy
        /// flags are kept.
        /// </summary>
        internal static List<DailySiteTotalsDto> PotentiallyIncompleteDailyTotals(AllAboutSiteOverview allAboutSite, IEnumerable<TotalsDto> totals)
        {
            // Materialised once so the conversion is not repeated when the list is projected
            // below.
            var incompleteDailyTotals = totals.Select(x => x.AsPublicDto()).ToList();

            var withTrueIncompleteness = incompleteDailyTotals.Select(history =>
            {
                // True only when SupportsLoadContributorsSince has a value and this day falls on
                // or after it; it is passed to the balancer as the last input.
                var dataMissingBecauseFirstInstallationDay = allAboutSite.SupportsLoadContributorsSince.HasValue && history.Date >= allAboutSite.SupportsLoadContributorsSince.Value;
                // Battery figures stay null for days that have none, so the balancer receives null
                // rather than zero.
                var dataFromBatteryDayCharged = history.DailyBatteryCharged.HasValue ? history.DailyBatteryCharged.Value.Wh : (WattHour?)null;
                var dataFromBatteryDayDischarged = history.DailyBatteryDischarged.HasValue ? history.DailyBatteryDischarged.Value.Wh : (WattHour?)null;

                //Balance the energy.
                var maximumPossiblePVAllowance = allAboutSite.MaximumPossiblePVOutput;
                // The balancing method comes from the first entry in DeviceDetails and is applied
                // to the whole site.
                var appliedMethod = allAboutSite.DeviceDetails.FirstOrDefault().FirstSiteDeviceDto.EnergyBalancingMethod;

                // For example, 2 devices give a 200 Wh allowance.
                var maxAllowance = (WattHour)(AcceptableImbalanceWh * allAboutSite.DeviceDetails.Count);
                var dataCorrectionNeeded = EnergyBalancer.GetEnergies(new EnergyBalancingInputs(history.DailyUsage.Wh, history.DailySold.Wh, history.DailyBought.Wh, history.DailyGeneration.Wh, dataFromBatteryDayCharged, dataFromBatteryDayDischarged, maximumPossiblePVAllowance, appliedMethod, maxAllowance, dataMissingBecauseFirstInstallationDay));

                // The balanced battery values keep the day's original accuracy flag, and a missing
                // flag counts as not accurate. When the balancer returns no value, the result
                // stays null.
                var batteryCharged = dataCorrectionNeeded.BatteryChargedWh.HasValue ? new EnergyVal(dataCorrectionNeeded.BatteryChargedWh.Value.AsInt(), history.DailyBatteryCharged?.IsAccurate ?? false) : (EnergyVal?)null;
                var batteryDischarged = dataCorrectionNeeded.BatteryDischargedWh.HasValue ? new EnergyVal(dataCorrectionNeeded.BatteryDischargedWh.Value.AsInt(), history.DailyBatteryDischarged?.IsAccurate ?? false) : (EnergyVal?)null;

                // A null generation from the balancer becomes 0 Wh, while the accuracy flag still
                // comes from the raw day.
                return new DailySiteTotalsDto(history.Date,
                    new EnergyVal(dataCorrectionNeeded.UsageWh.AsInt(), history.DailyUsage.IsAccurate),
                    new EnergyVal(dataCorrectionNeeded.SoldWh.AsInt(), history.DailySold.IsAccurate),
                    new EnergyVal(dataCorrectionNeeded.BoughtWh.AsInt(), history.DailyBought.IsAccurate),
                    new EnergyVal(dataCorrectionNeeded.GenerationWh.HasValue ? dataCorrectionNeeded.GenerationWh.Value.AsInt() : 0, history.DailyGeneration.IsAccurate),
                    batteryCharged,
                batteryDischarged);
            }).ToList();

            return withTrueIncompleteness;
        }

        /// <summary>
        /// Returns "Today" when both dates are equal. Otherwise it returns a three-letter English
        /// day abbreviation, for example "Wed" for any Wednesday.
        /// </summary>
        internal static string GetDayOfTheWeekOrToday(LocalDate date, LocalDate specialDate)
        {
            return specialDate == date ? "Today" : date.DayOfWeek switch
            {
                IsoDayOfWeek.Monday => "Mon",
                IsoDayOfWeek.Tuesday => "Tue",
                IsoDayOfWeek.Wednesday => "Wed",
                IsoDayOfWeek.Thursday => "Thu",
                IsoDayOfWeek.Friday => "Fri",
                IsoDayOfWeek.Saturday => "Sat",
                IsoDayOfWeek.Sunday => "Sun",
                _ => throw new Exception(),
            };
        }

        /// <summary>
        /// Uses the same slicing as GetDashboardSiteHistoryFromTotalsDto, but each series becomes a
        /// SevenDayHistoryDto with a weekly total and a week-on-week change. Bought and sold are
        /// paired into one grid object.
        /// </summary>
        internal static SystemHistoryDto GetSiteSystemHistoryFromTotalsDto(AllAboutSiteOverview allAboutSite, IEnumerable<TotalsDto> totals, int days)
        {
            if (totals == null)
                return null;

            var requestedHistoryDays = (days * 2) + 1; //times 2 cause there are two sets of 7 days, +1 cause we need extra day for indicator
            #region //Grouping and populating empty slots if needed

            var groupedWorkingSet = GetDailySiteTotalsDtoFromTotalsDto(allAboutSite, totals, requestedHistoryDays);
            var incompleteWeeksDailyTotals = groupedWorkingSet.Value.Item1;

            var sortedAll = incompleteWeeksDailyTotals.OrderByDescending(t => t.Date);
            var todaysDateInLocalTime = groupedWorkingSet.Value.Item2;
            #endregion

            var thisWeekWithToday = sortedAll.Take(days + 1).OrderBy(t => t.Date);
            var thisWeekCompleteDays = sortedAll.Skip(1).Take(days).OrderBy(t => t.Date);
            var weekBeforeCompleteDays = sortedAll.Skip(1 + days).Take(days).OrderBy(t => t.Date);
            SevenDayHistoryDto pvHistory = null;

            // Because && binds tighter than ||, the first series is built when the site has no
            // batteries, or when the battery status is neither Charging nor Discharging. Otherwise
            // pvHistory stays null in the returned SystemHistoryDto.
            if (!allAboutSite.HasBatteries || allAboutSite.DataForDashboard?.BatterySummary?.Status != BatteryStatusValue.Charging && allAboutSite.DataForDashboard?.BatterySummary?.Status != BatteryStatusValue.Discharging)
            {
                // This series is filled from each day's DailyUsage values.
                pvHistory = GetSevenDayHistoryFromDailySiteTotalEnergyVals(allAboutSite.PublicSiteId, thisWeekWithToday.Select(t => new DayPowerPairDto(GetDayOfTheWeekOrToday(t.Date, todaysDateInLocalTime), t.DailyUsage.Wh.AsInt(), t.DailyUsage.IsAccurate)), thisWeekCompleteDays.Select(v => v.DailyUsage), weekBeforeCompleteDays.Select(v => v.DailyUsage));
            }

            // This series is filled from each day's DailyGeneration values.
            var loadHistory = GetSevenDayHistoryFromDailySiteTotalEnergyVals(allAboutSite.PublicSiteId, thisWeekWithToday.Select(t => new DayPowerPairDto(GetDayOfTheWeekOrToday(t.Date, todaysDateInLocalTime), t.DailyGeneration.Wh.AsInt(), t.DailyGeneration.IsAccurate)), thisWeekCompleteDays.Select(v => v.DailyGeneration), weekBeforeCompleteDays.Select(v => v.DailyGeneration));
            var boughtHistory = GetSevenDayHistoryFromDailySiteTotalEnergyVals(allAboutSite.PublicSiteId, thisWeekWithToday.Select(t => new DayPowerPairDto(GetDayOfTheWeekOrToday(t.Date, todaysDateInLocalTime), t.DailyBought.Wh.AsInt(), t.DailyBought.IsAccurate)), thisWeekCompleteDays.Select(v => v.DailyBought), weekBeforeCompleteDays.Select(v => v.DailyBought));

            var soldHistory = GetSevenDayHistoryFromDailySiteTotalEnergyVals(allAboutSite.PublicSiteId, thisWeekWithToday.Select(t => new DayPowerPairDto(GetDayOfTheWeekOrToday(t.Date, todaysDateInLocalTime), t.DailySold.Wh.AsInt(), t.DailySold.IsAccurate)), thisWeekCompleteDays.Select(v => v.DailySold), weekBeforeCompleteDays.Select(v => v.DailySold));
            // Bought and sold histories are bundled with the site id for the grid part of the
            // result.
            var historySoldToGridFromGateway = new BoughtSoldDto(allAboutSite.PublicSiteId, boughtHistory, soldHistory);

            var systemHistory = new SystemHistoryDto(
                pvHistory,
                loadHistory,
                historySoldToGridFromGateway,
                allAboutSite.IsAcCoupledMode);

            return systemHistory;
        }

        /// <summary>
        /// The displayed points include today, but the weekly total and comparison use only
        /// complete days, so today's partial day does not affect the percentage.
        /// </summary>
        internal static SevenDayHistoryDto GetSevenDayHistoryFromDailySiteTotalEnergyVals(string publicSiteId, IEnumerable<DayPowerPairDto> thisWeekWithToday, IEnumerable<EnergyVal> thisWeekCompleteDays, IEnumerable<EnergyVal> weekBeforeCompleteDays)
        {
            // Every history built here is flagged for the foreground colour.
            const bool foreGroundColor = true;

            decimal currentWeek = thisWeekCompleteDays.Sum(v => v.Wh.AsDecimal());
            decimal lastWeek = weekBeforeCompleteDays.Sum(x => x.Wh.AsDecimal());

            decimal weekOnWeek = 0;
            // When last week sums to zero or less, for example when every slot in it was padded
            // empty, weekOnWeek stays 0 instead of dividing by zero.
            if (lastWeek > 0)
            {
                // For example, 1200 Wh this week against 1000 Wh last week gives 20.
                weekOnWeek = ((currentWeek - lastWeek) / lastWeek) * Helper.ToPercent;
            }

            var history = new SevenDayHistoryDto(publicSiteId, currentWeek, weekOnWeek, thisWeekWithToday, foreGroundColor);
            return history;
        }

        /// <summary>
        /// Put all the 7 gaps.
        /// WHY?
        /// One is: Family API clients - mobile apps etc still need a complete week..
        /// The other is: In a product, a user could have come from a place on the globe where the site did not have enough
        /// reports for a complete week , but enough for the last 7 days because of the shift in time zones. When we move 
        /// away from the old time zone where the reports were being generated, history will them suffer.
        /// 
        /// Also - any < 7 day report becomes useless if someone decomissions the site... while any > 7  report is more 
        /// result in more informationi.e a 9 day report is useful for someone 
        /// 
        /// To continue with the time zone examples, we should consider the three places:
        ///     Perth (Australia) where the fetch was taking place, and
        ///     Queensland (Which doesn't  implement DST) where it needed to go, and
        ///     Adelaide (part of it which implements DST) where it needed to go.
        /// 
        /// What could happen is that those two places would not have enough reports at the 5 minute mark 
        /// for a complete week, a complete week has as many reports as a day has, whilst completeness 
        /// means one report per 5 minutes. But they'd have all the reports for their last 7 days. This is 
        /// because the last report from the old timezone for ~4:30 hours does not map to the new timezone 
        /// + the 5 minute report in the new timezone which may not be available.
        /// 
        /// If the iteration (on the UI) then attempts to draw a complete week for say - Adelaide's 6 Apr to 12 Apr
        /// then the 12th day will actually be populated with Adelaide's 11 Apr data (an extra day to be discarded at 
        /// the client, instead they will get a zero day since Adelaide was asking for 12 Apr) whilst the 7th day 
        /// in our list will always be a zero because we don't have it because it had no reports.
        /// 
        /// The other way around or Perth to Adelaide. Perth's 6 Apr to 17 Apr would look - 12 available but 17's
        /// data used, 7 is blank (because we didn't have reports for 17 Apr till the time we tried fetching for it).
        /// This way - a complete and consistent list of 7 days per site is available. Some of the days may be blank which is okay
        /// at the UI level they will be coming back as zeroes which could, in theory also just be true based on the available Wh produced.
        /// </summary>
        internal static IEnumerable<DailySiteTotalsDto> MergeFullSlotsWithIncomplete(IReadOnlyList<DailySiteTotalsDto> potentiallyIncompleteDailyTotals, IEnumerable<DailySiteTotalsDto> slots)
        {
            // ToDictionary throws if two totals share a date. After that, dates not present in
            // slots are ignored.
            var lookup = potentiallyIncompleteDailyTotals.ToDictionary(x => x.Date);

            // The slots decide both the count and the order of the output. The iterator is lazy
            // and runs only when the caller enumerates it, here through ToList.
            foreach (var slot in slots)
            {
                // A real total replaces the empty slot for the same date; any date without data
                // keeps its zero-valued slot.
                if (lookup.TryGetValue(slot.Date, out var dto))
                    //this wouldn't work properly without __Order__ by
                    yield return dto;
                else
                    yield return slot;
            }
        }

        /// <summary>
        /// Builds the live energy-flow view from one reading plus export-limit settings. A null
        /// flowExtended gives a null result.
        /// </summary>
        internal static EnergyFlowDto GetEnergyFlowFromParts(string flowId, EnergyFlowExtendedDto flowExtended, IEnumerable<HardwareFirmwareSpecification> specifications, int? siteExportLimitW, int? globalCurrentGridExportLimit)
        {
            if (flowExtended == null)
            {
                return null;
            }
            var flow = flowExtended.Flow;

            var solarSource = new List<SolarSourceDto>();
            // Each source is added only when its reading is present, so the list can be empty and
            // has at most two entries.
            if (flow.PVW != null)
            {
                solarSource.Add(new SolarSourceDto("Quanotia System", flow.PVW.Value.AsInt()));
            }

            if (flow.ThirdPartyW != null)
            {
                solarSource.Add(new SolarSourceDto("Other System", flow.ThirdPartyW.Value.AsInt()));
            }

            var gridSupport = true;

            var exportUnderControl = false;
            // The flag is set when the grid reading is at or above the site limit minus the global
            // limit, with a null global limit counting as 0. For example, a site limit of 5000 and
            // a global limit of 1000 give a 4000 W threshold, so a reading of 4200 W sets the
            // flag. A null site limit leaves it false.
            if (siteExportLimitW != null && flowExtended.Input.GridNegativeIsImportW >= (Watt)(siteExportLimitW.Value - (globalCurrentGridExportLimit ?? 0)))
            {
                exportUnderControl = true;
            }

            // Grid power is sent as an unsigned absolute value, so an import and an export of the
            // same size look identical in that field. House load is AC load plus backup load. The
            // grid-tie flag is true only when every specification says so; null specifications
            // count as false, and an empty list yields true.
            var dto = new EnergyFlowDto(
                flowId,
                SiteOverviewHelper.IsOnline(flow.AtUtc),
                flow.HasBatteries,
                flow.AtUtc,
                DateTimeHelper.QuanotiaDateFormat(flow.AtLocal),
                new SolarSourcesSummaryDto(solarSource),
                flow.BatteryNegativeIsChargingW.AsInt(),
                (uint)Math.Abs(flow.GridNegativeIsImportW.AsInt()),
                EnergyFlowDto2.GetGridStatusString(flow.GridStatus),
                EnergyFlowDto2.GetBatteryStatusString(flow),
                new HouseSummaryDto((flow.ACLoadW + flow.BackupLoadW).AsInt(), flow.BackupLoadW.AsInt()),
                gridSupport,
                specifications.All(s => s?.IsGridTieInverter ?? false),
                exportUnderControl,
                flow.DRM0Enable);
            return dto;
        }
        
        /// <summary>
        /// Compares against UtcNow, so the timestamp is expected in UTC. A status from 9 minutes
        /// ago is online, one from 11 minutes ago is offline, and null is offline.
        /// </summary>
        internal static bool IsOnline(DateTime? latestTimeReceived)
        {
            return latestTimeReceived.HasValue && (DateTime.UtcNow - latestTimeReceived.Value).TotalMinutes <= 10;
        }

        /// <summary>
        /// Loads the installation spec, device settings and maximum PV output first. It then picks
        /// the inverter configuration according to the device generation, works out the local date
        /// and backup hours, and estimates usable battery energy before assembling AllAboutDevice.
        /// </summary>
        internal static async Task<AllAboutDevice> GetDeviceDetails(
            SiteDeviceDto device,
            string loggedInUserId,
            ISpecificationRepository specificationRepository,
            IProductDbRepository productDbRepository,
            IClock clock,
            Quanotia.Data.TelemetryRepository.ITelemetryRepository telemetryRepository,
            CancellationToken cancellationToken)
        {
            var installationSpecification = await specificationRepository.GetInstallationSpecAsync(loggedInUserId, device.SerialNumber);
            var settings = await specificationRepository.GetDeviceInfoAndSettings(loggedInUserId, device.SerialNumber, null);
            var maximumPossiblePVOutputWh = await DataServiceHelper.GetDeviceMaximumPossiblePVOutputWhAsync(productDbRepository, device.SerialNumber).ConfigureAwait(false);

            GenericInverterConfiguration currentInverterSettingsRaw = null; //generic because validation of min/max etc is done on that level
            BatteryBackUpDto hoursOnBatteryBackUp = null;
            // When the device has no latest status, no inverter configuration is loaded, battery
            // energy stays 0 and the backup calculation reports no batteries.
            var systemStatus = device.LatestSystemStatus != null ? Conversion.ConvertStatus(device.LatestSystemStatus) : null;

            // A missing software version is treated the same as a Ross1 version.
            bool isRoss1Device = systemStatus?.OuijaBoard?.SoftwareVersion == null || new RossVersion(systemStatus?.OuijaBoard?.SoftwareVersion).IsRoss1;

            var useDeviceSettingsStoreInsteadOfAzureTableStorage = false;

            if (systemStatus != null)
            {
                if (isRoss1Device)
                {
                    // Ross1 devices read their configuration from the product database's
                    // electrical configuration. Other devices use the settings reader, and only
                    // when Desired settings exist; without them the configuration stays null.
                    var electricalConfigurationRoss1 = await productDbRepository.GetElectricalConfigurationRoss1Async(loggedInUserId, device.SerialNumber).ConfigureAwait(false);
                    currentInverterSettingsRaw = UnifiedElectricalSettingsHelper.FromElectricalConfiguration(electricalConfigurationRoss1).Conf;
                    useDeviceSettingsStoreInsteadOfAzureTableStorage = false;
                }
                else
                {
                    if (settings?.Desired != null)
                    {
                        var reader = SettingsReaderProvider.Get(settings);
                        currentInverterSettingsRaw = GenericInverterConfiguration.FromSettings(reader);
                        // This flag can only become true on the non-Ross1 path and is false
                        // otherwise.
                        useDeviceSettingsStoreInsteadOfAzureTableStorage = reader.IsBatteryMismatchProtectionEnabled();
                    }
                }
            }
            // Today is calculated in the device's own time zone, not the server's.
            var today = Quanotia.Data.Repositories.SiteRepository.GetLocalDateFromBclTimeZone(clock.GetCurrentInstant(), device.BclTimeZoneId);
            var supportsLoadContributorsSince = device.GetSupportsLoadContributors();

            // Called even without a configuration or status; in that case it returns a NoBatteries
            // result with null hours.
            hoursOnBatteryBackUp = await Helper.ComputeHoursOnBackupAsync(device.SerialNumber, currentInverterSettingsRaw, systemStatus, installationSpecification, clock, telemetryRepository, cancellationToken);

            // Remains 0 Wh when there is no status to estimate from.
            var currentEnergyInBatteryWh = (WattHour)0;
            if (systemStatus != null)
            {
                IRbSmartHybridSnapshot genericSystemStatusObject = Gen2SiteSnapshot.FromStatus(systemStatus);
                var energyUtilityNew = new BatteryEnergyUtility(genericSystemStatusObject, currentInverterSettingsRaw);
                currentEnergyInBatteryWh = BatteryEnergyStatics.GetUsableEnergyWh(energyUtilityNew.EstimateCurrentlyAccessibleEnergyInBatteryWh(true));
            }

            var dataForDashboard = DataForDashboard.Make(systemStatus);

            var allAboutDevice = new AllAboutDevice(
                device.SerialNumber,
                dataForDashboard,
                device,
                installationSpecification,
                currentInverterSettingsRaw,
                today,
                installationSpecification?.HasSolar == true,
                currentInverterSettingsRaw?.HasBatteries == true || dataForDashboard?.BatterySummary?.P != null,
                maximumPossiblePVOutputWh,
                supportsLoadContributorsSince,
                useDeviceSettingsStoreInsteadOfAzureTableStorage,
                currentEnergyInBatteryWh,
                hoursOnBatteryBackUp);

            return allAboutDevice;
        }

        /// <summary>
        /// Estimates hours of backup by dividing the usable battery energy above minimum state of
        /// charge by the average backup load that solar does not cover over the last hour. Missing
        /// configuration or status, or a configuration without batteries, returns null hours with
        /// NoBatteries.
        /// </summary>
        internal static async Task<BatteryBackUpDto> ComputeHoursOnBackupAsync(
            string serialNumber,
            GenericInverterConfiguration config,
            SystemStatus systemStatus,
            HardwareFirmwareSpecification specification,
            IClock clock,
            ITelemetryRepository telemetryRepository,
            CancellationToken cancellationToken)
        {
            if (config == null || systemStatus == null || !config.HasBatteries)
            {
                return new BatteryBackUpDto(null, BackUpSupportStatus.NoBatteries, specification?.SupportsConnectedPV ?? false, serialNumber);
            }

            IRbSmartHybridSnapshot genericSystemStatusObject = Gen2SiteSnapshot.FromStatus(systemStatus);
            var energyUtilityNew = new BatteryEnergyUtility(genericSystemStatusObject, config);
            WattHour availableBatteryEnergyOverMinSoCWh = BatteryEnergyStatics.GetUsableEnergyWh(energyUtilityNew.EstimateCurrentlyAccessibleEnergyInBatteryWh(true));

            // The averaging window is the hour up to the current instant.
            Instant fromOneHourAgo = clock.GetCurrentInstant().Minus(Duration.FromHours(1));
            Instant toNow = clock.GetCurrentInstant();

            Quanotia.Data.TelemetryRepository.SolarAndBackupPairDto lastHourOfSystemStatuses
                = await telemetryRepository.GetDeviceAverageBackupAndSolarPowerBetweenAsync(serialNumber, fromOneHourAgo, toNow, cancellationToken);
            // A null result from telemetry falls through to the NoBackup result with 0 hours at
            // the end.
            if (lastHourOfSystemStatuses != null)
            {
                Watt averageBackupPowerOverLastHourInWatts = lastHourOfSystemStatuses.AverageBackupP;
                Watt nonTrivialbackupPowerThreshold = 40 * Watt.Unit;

                // The absolute value is compared, so an average of -50 W counts as non-trivial,
                // while 30 W in either direction does not.
                if (UnitEx.Abs(averageBackupPowerOverLastHourInWatts) > nonTrivialbackupPowerThreshold) /* [Non-trivial backup power] */
                {
                    Watt averageSolarPower = (Watt)0;
                    // Solar is subtracted only for hardware that supports connected PV; otherwise
                    // the battery is assumed to carry the whole backup load.
                    if (specification?.SupportsConnectedPV ?? false)
                    {
                        averageSolarPower = lastHourOfSystemStatuses.AverageSolarP;
                    }

                    // For example, 500 W of backup load and 200 W of solar leave 300 W for the
                    // battery.
                    decimal powerBatteryWouldNeedToSupplyAsDecimal
                        = averageBackupPowerOverLastHourInWatts.AsDecimal(Watt.Unit) - averageSolarPower.AsDecimal(Watt.Unit);
                    // Continuing the example, 1500 Wh usable divided by 300 W gives 5 hours. A
                    // zero or negative remainder means solar covers the load, which gives null
                    // hours with PVMeetingBackupLoad.
                    if (powerBatteryWouldNeedToSupplyAsDecimal > 0) /* [Best case] */
                    {
                        decimal hoursOfBackupPower
                            = availableBatteryEnergyOverMinSoCWh.AsDecimal(WattHour.Unit) / powerBatteryWouldNeedToSupplyAsDecimal;
                        // A positive solar average means solar and battery share the load; with no
                        // solar the battery carries it alone.
                        BackUpSupportStatus backUpSupport = averageSolarPower.AsDecimal(Watt.Unit) > 0 ? /* [Using Solar] */ BackUpSupportStatus.PVAndBatteryMeetingBackupLoad : /* [Using Battery] */ BackUpSupportStatus.BatteryMeetingBackupLoad;
                        return new BatteryBackUpDto((double)hoursOfBackupPower, backUpSupport, specification?.SupportsConnectedPV ?? false, serialNumber);
                    }
                    else /* [Indefinite] */
                    {
                        return new BatteryBackUpDto(null, BackUpSupportStatus.PVMeetingBackupLoad, specification?.SupportsConnectedPV ?? false, serialNumber);
                    }
                }
                else /* [Trivial backup-power or no backup-power] */
                {
                    // A backup load at or below 40 W reports 0 hours and NoBackup.
                    return new BatteryBackUpDto(0, BackUpSupportStatus.NoBackup, specification?.SupportsConnectedPV ?? false, serialNumber);
                }
            }

            return new BatteryBackUpDto(0, BackUpSupportStatus.NoBackup, specification?.SupportsConnectedPV ?? false, serialNumber);
        }

        /// <summary>
        /// The first entry is always a site-level "My System" item that uses the first product's
        /// SiteId, so an empty products list makes First throw. Each product is then appended, and
        /// the site entry is marked offline if any product is offline.
        /// </summary>
        internal static List<SiteProduct> BuildSiteProducts(List<SiteProductInformation> products, List<BatteryInverterInformationDto> batteryInverterInfos)
        {
            var isSiteOnline = true;

            List<SiteProduct> finalData = new List<SiteProduct>()
            {
                new SiteProduct()
                {
                    Id = products.First().SiteId,
                    Name = "My System",
                    IsSelected = false
                }
            };

            finalData.AddRange(
                 products.Select(p =>
                 {
                     return BuildSiteProductsList(p.Product, p.ProductFriendlyName, p.LastSystemStatusReceived, batteryInverterInfos, ref isSiteOnline);
                 }).ToList()
            );

            // The case-insensitive name match finds the site entry at index 0 first, so a product
            // whose serial also reads "My System" cannot be picked instead.
            finalData.First(p => p.Name.ToUpperInvariant() == "My System".ToUpperInvariant()).IsOnline = isSiteOnline;

            return finalData;
        }

        /// <summary>
        /// Same behaviour as the overload above, but it takes tuples of serial, last status time,
        /// friendly name and site id.
        /// </summary>
        internal static List<SiteProduct> BuildSiteProducts(List<(string Serial, DateTime? LastSystemStatusReceived, string ProductFriendlyName, string SiteId)> products, List<BatteryInverterInformationDto> batteryInfos)
        {
            var isSiteOnline = true;

            List<SiteProduct> finalData = new List<SiteProduct>()
            {
                new SiteProduct()
                {
                    Id = products.First().SiteId,
                    Name = "My System",
                    IsSelected = false
                }
            };

            finalData.AddRange(
                 products.Select(p =>
                 {
                     return BuildSiteProductsList(p.Serial, p.ProductFriendlyName, p.LastSystemStatusReceived, batteryInfos, ref isSiteOnline);
                 }).ToList()
            );

            finalData.First(p => p.Name.ToUpperInvariant() == "My System".ToUpperInvariant()).IsOnline = isSiteOnline;

            return finalData;
        }

        /// <summary>
        /// Id and Name are both the serial number. Inverter model, battery capacity, PV capacity
        /// and display name come from the first info entry with the same serial, or an empty string
        /// when none matches. The shared site flag is only ever cleared here, never set back to
        /// true.
        /// </summary>
        private static SiteProduct BuildSiteProductsList(string serialNumber, string productFriendlyName, DateTime? lastSystemStatusReceived, List<BatteryInverterInformationDto> batteryInverterInfos, ref bool isSiteOnline)
        {
            var isDeviceOnline = IsOnline(lastSystemStatusReceived);
            if (!isDeviceOnline)
            {
                isSiteOnline = false;
            }

            return new SiteProduct()
            {
                Id = serialNumber,
                Name = serialNumber,
                IsSelected = false,
                InverterModel = batteryInverterInfos.FirstOrDefault(pp => pp.ProductSerialNumber == serialNumber)?.InverterModel ?? "",
                BatteryCapacity = batteryInverterInfos.FirstOrDefault(pp => pp.ProductSerialNumber == serialNumber)?.BatteryCapacity ?? "",
                IsOnline = isDeviceOnline,
                ProductFriendlyName = productFriendlyName,
                PvCapacity = batteryInverterInfos.FirstOrDefault(pp => pp.ProductSerialNumber == serialNumber)?.PvCapacity ?? "",
                DisplayModelName = batteryInverterInfos.FirstOrDefault(pp => pp.ProductSerialNumber == serialNumber)?.DisplayModelName ?? ""
            };
        }
    }
}
