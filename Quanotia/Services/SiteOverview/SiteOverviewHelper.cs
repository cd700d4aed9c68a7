/*
 * Turns the telemetry of the devices on one site into site-level figures for a dashboard: online
 * checks, the main power source, battery, grid, load and PV aggregates, renewable share, upcoming
 * battery disablements and meter-data states. The class holds no state of its own, and each method
 * works only on its arguments, the current clock and the logger. Methods ending in
 * OnDifferentPhases add up every device's figures. Their OnSamePhase counterparts take grid import
 * and export from the single coordinator device, and Single throws when there isn't exactly one.
 * ProcessSiteBatteryStatus calls CombineBatteryBackups and CombineBatteryUpcomingDisablements, and
 * the latter calls GetDateTimeDisabled for each flagged device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Dashboard;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using Quanotia.Units;
using Quanotia.Utils;
using TimeZoneConverter;

namespace Quanotia.Services.SiteOverview
{
    public static class SiteOverviewHelper
    {
        /// <summary>
        /// Serves both as the factor that turns a fraction into a percentage and as the upper clamp
        /// for every percentage worked out here.
        /// </summary>
        public const int HundredPercent = 100;
        /// <summary>
        /// In GetMajorPowerSourceNow a source at or below this many watts counts as idle, and only
        /// values strictly above it count as active, so 49 W is idle and 50 W is active.
        /// </summary>
        public const int IdlePowerThresholdInW = 49;

        /// <summary>
        /// Check if dateTimeInstant is online or offline
        /// </summary>
        /// <param name="dateTimeInstant">nullable Instant from NodaTime</param>
        /// <returns>true or false</returns>
        public static bool IsOnline(Instant? dateTimeInstant)
        {
            //Determine if the device is online or offline using utc date
            return dateTimeInstant.HasValue && (Instant.FromDateTimeOffset(DateTimeOffset.UtcNow) - dateTimeInstant.Value).TotalMinutes <= 10;
        }

        /// <summary>
        /// Check if dateTimeInstant is offline (Opposite of IsOnline)
        /// </summary>
        /// <param name="dateTimeInstant">nullable Instant from NodaTime</param>
        /// <returns>true or false</returns>
        public static bool IsOffline(Instant? dateTimeInstant)
        {
            // A missing instant counts as offline, because IsOnline returns false when there is no
            // value.
            return !IsOnline(dateTimeInstant);
        }

        /// <summary>
        /// Check if dateTimeOffset is online or offline
        /// </summary>
        /// <param name="dateTimeOffset">nullable DateTimeOffset</param>
        /// <returns>true or false</returns>
        public static bool IsOnline(DateTimeOffset? dateTimeOffset)
        {
            // The ten-minute window includes its end, so a device last seen 9.5 minutes ago is
            // online and one seen 10.1 minutes ago is offline. A timestamp in the future gives a
            // negative difference and therefore also counts as online.
            return dateTimeOffset.HasValue && (DateTimeOffset.UtcNow - dateTimeOffset.Value).TotalMinutes <= 10;
        }

        /// <summary>
        /// Check if dateTimeOffset is offline (Opposite of IsOnline)
        /// </summary>
        /// <param name="dateTimeOffset">nullable DateTimeOffset</param>
        /// <returns>true or false</returns>
        public static bool IsOffline(DateTimeOffset? dateTimeOffset)
        {
            // Null counts as offline here as well, which is the case GetOfflineInverters relies on
            // when a flow has no timestamp.
            return !IsOnline(dateTimeOffset);
        }

        /// <summary>
        /// Check if dateTimeUtc is offline or online
        /// </summary>
        /// <param name="dateTimeUtc">nullable DateTime object</param>
        /// <returns>true or false</returns>
        /// <exception cref="Exception">Thrown when dateTimeUtc has a value</exception>
        public static bool IsOfflineUTC(DateTime? dateTimeUtc)
        {
            //DateTime is not timezone aware so we can't use it to determine if it is online or offline, you have to convert it first and use IsOffline
            //overload function
            return dateTimeUtc switch
            {
                DateTime _ => throw new Exception("Please convert your time first and use IsOffline()."),
                null => true
            };
        }

        /// <summary>
        /// Determines the major power source at current point of time
        /// </summary>
        /// <param name="data">EnergyFlow Object</param>
        /// <returns>the major power source</returns>
        public static SitePowerSourceEnum GetMajorPowerSourceNow(EnergyFlowDto data)
        {
            // Solar power is the sum of every solar source's watts, and a flow with no sources
            // gives 0.
            var solar = data.Solar.Sources.Sum(x => x.Watts);
            // Grid power counts only while the grid status string is exactly "Buying", so
            // exporting or any other status adds 0.
            var grid = (data.GridStatus == "Buying" ? (Watt)data.GridWatts : Watt.Zero).AsInt();
            // Battery power counts only while the status string equals the enum name Discharging,
            // so a charging battery adds 0 to the comparison.
            var battery = (data.BatteryStatus == SystemStatusEnums.BatteryStatusValue.Discharging.ToString() ? (Watt)data.BatteryWatts : Watt.Zero).AsInt();

            // The first tuple field holds the power of each source. The order
            // of this list decides ties in the mixed case below.
            var sources = new List<(int power, SitePowerSourceEnum source)>
            {
                (solar, SitePowerSourceEnum.MostlySolar),
                (grid, SitePowerSourceEnum.MostlyGrid),
                (battery, SitePowerSourceEnum.MostlyBattery)
            };


            // The first four branches cover the cases where at most one source is above the idle
            // threshold. The final branch handles two or three active sources.
            SitePowerSourceEnum majorSource;
            // Only solar is active, e.g. solar 1200 W, grid 30 W, battery 0 W gives AllSolar.
            if (solar > IdlePowerThresholdInW && grid <= IdlePowerThresholdInW && battery <= IdlePowerThresholdInW)
                //*Solar and !Grid and !Battery
            {
                majorSource = SitePowerSourceEnum.AllSolar;
            }
            else if (solar <= IdlePowerThresholdInW && grid > IdlePowerThresholdInW && battery <= IdlePowerThresholdInW)
                //!Solar and *Grid and !Battery
            {
                majorSource = SitePowerSourceEnum.AllGrid;
            }
            else if (solar <= IdlePowerThresholdInW && grid <= IdlePowerThresholdInW && battery > IdlePowerThresholdInW)
                //!Solar and !Grid and *Battery
            {
                majorSource = SitePowerSourceEnum.AllBattery;
            }
            else if (solar <= IdlePowerThresholdInW && (grid <= IdlePowerThresholdInW && battery <= IdlePowerThresholdInW))
                //!Solar and !Grid and !Battery
            {
                // Every source is at or below 49 W, so the site counts as idle even when the small
                // readings are non-zero.
                majorSource = SitePowerSourceEnum.Idle;
            }
            else
            {
                // OrderByDescending is a stable sort, so equal powers keep their list order. For
                // example, solar 800 W, grid 800 W and battery 100 W give MostlySolar, and grid
                // 300 W with battery 900 W give MostlyBattery.
                var largestSource = sources.OrderByDescending(s => s.power).First();
                majorSource = largestSource.source;
            }

            return majorSource;
        }

        public static bool AreAnyDevicesShCoupled(List<AllAboutDevice> siteDevices)
        {
            // A device counts only when its specification marks it as both single-phase and
            // AC-coupled. A device without a specification never counts, and an empty list gives
            // false.
            return siteDevices.Any(x => x.Specification?.IsSinglePhaseOfAnyModel == true && x.Specification?.IsInAcCoupledMode == true);
        }

        public static List<InverterGenerationPairDto> GetOfflineInverters(List<AllAboutDevice> deviceDetails)
        {
            var generationPairs = new List<InverterGenerationPairDto>();
            foreach (var device in deviceDetails)
            {
                // Each device's flow is rebuilt from its own dashboard data, and its timestamp
                // decides offline status. A null flow or a missing timestamp makes the device
                // count as offline.
                var flow = Dashboard.EnergyFlowFactory.BuildForViewModels(device.DataForDashboard, device.HasBatteries, device.Specification?.SupportsConnectedPV == true);
                if (IsOffline(flow?.Flow?.AtUtc))
                {
                    // When the serial number can't be parsed, the entry falls back to the Green
                    // generation rather than skipping the device.
                    var generation =
                        QuanotiaSerialNumberParser.TryParse(device.SerialNumber, out var parsedGeneration)
                            ? parsedGeneration
                            : BosGenerationEnum.Green;

                    // The model name swaps underscores for hyphens for display, and the whole
                    // chain gives null when the device has no specification.
                    generationPairs.Add(new InverterGenerationPairDto(
                        device.SerialNumber,
                        QuanotiaSerialNumberParser.ToString(generation),
                        device.Specification?.HardwareModel.GetDisplayName().Replace("_", "-")));
                }
            }

            return generationPairs;
        }

        public static BannerInfoDto ProcessBannerInfo(string displayName, AddressDto address, List<DashboardBannerSpecification> deviceBannerDetails)
        {
            // PV size and battery capacity are plain totals over every banner entry, one entry per
            // device.
            var totalPvSize = deviceBannerDetails.Sum(d => d.PvSizeW.Value);
            var totalBatteryCapacity = deviceBannerDetails.Sum(d => d.BatteryCapacityWh.Value);
            var modelDisplayNameWithHighestModel = string.Empty;
            // A model name is shown only when every device reports the same Model, since Max
            // equals Min only then. A mixed site leaves the name empty.
            if (deviceBannerDetails.Max(d => d.Model) == deviceBannerDetails.Min(d => d.Model))
            {
                // All models are equal here, so Max picks the greatest display name by string
                // order, falling back to the model's text when a display name is null.
                modelDisplayNameWithHighestModel = deviceBannerDetails.Max(d => d.ModelDisplayName ?? d.Model.ToString());
            }

            var installerWithHighestBatteryCapacityPrecedence = string.Empty;
            // The battery capacity source is kept only when every entry agrees on it, and
            // otherwise it stays an empty string.
            if (deviceBannerDetails.Max(d => d.BatteryCapacitySource) == deviceBannerDetails.Min(d => d.BatteryCapacitySource))
            {
                installerWithHighestBatteryCapacityPrecedence =
                    deviceBannerDetails.Max(d => d.BatteryCapacitySource);
            }

            // The first and last arguments of the banner are set to empty strings. The address
            // comes only from the formatted address.
            return new BannerInfoDto(string.Empty, address.FormattedAddress, modelDisplayNameWithHighestModel, displayName, (Watt)totalPvSize, installerWithHighestBatteryCapacityPrecedence, (WattHour)totalBatteryCapacity, string.Empty);
        }

        public static decimal? GetRenewablePercentageOnDifferentPhases(string publicSiteId, List<ProductWithDailyCache> productsWithDailies, ILoggerService logger)
        {
            try
            {
                // Generation and import are added over every daily cache of every device, since
                // each device on its own phase has its own grid connection.
                var generationTotalAcrossDevices =
                    Convert.ToDecimal(productsWithDailies.SelectMany(d => d.DailyCaches).Sum(c => c.TotalGeneration));
                var importTotalAcrossDevices =
                    Convert.ToDecimal(productsWithDailies.SelectMany(d => d.DailyCaches).Sum(c => c.TotalImport));

                // When both totals are zero there is nothing to compare, and null is returned
                // before any division by zero.
                if (generationTotalAcrossDevices + importTotalAcrossDevices == 0)
                    return null;

                decimal? val = null;
                try
                {
                    // Renewable share is generation over generation plus import, as a percentage.
                    // For example, 30 kWh generated and 10 kWh imported give 30 / 40 * 100 = 75.
                    val = generationTotalAcrossDevices / (generationTotalAcrossDevices + importTotalAcrossDevices) * HundredPercent;
                }
                catch (OverflowException ex)
                {
                    // After an overflow val stays null. Every comparison below is then false, so
                    // the method returns null rather than a number.
                    logger.TrackException(ex, new { generationTotalAcrossDevices, importTotalAcrossDevices, siteId = publicSiteId });
                }

                // A share above 100 is clamped. For example, generation 50 with import -10 gives
                // 125, which returns 100.
                if (val > HundredPercent)
                    return HundredPercent;
                // A negative share is reported as no value, not as zero.
                if (val < 0)
                    return null;
                return val;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and gives 0. A caller can tell this apart from null,
                // which means no energy was recorded.
                logger.TrackException(ex);
                return 0;
            }
        }

        public static int? GetRenewablePercentageOnSamePhase(string publicSiteId, List<ProductWithDailyCache> productsWithDailies, ILoggerService logger)
        {
            // Single sits outside the try block, so a site with no coordinator or with several
            // coordinators throws to the caller instead of returning 0.
            var singlePhaseDevice = productsWithDailies.Single(d => d.BaseAboutDevice.PhaseRole == PhaseRole.Coordinator);
            try
            {
                var generationTotalAcrossDevices = productsWithDailies.SelectMany(d => d.DailyCaches).Sum(c => c.TotalGeneration);
                // Devices on one phase share a grid connection, so import comes only from the
                // coordinator's caches, while generation is summed over every device.
                var importSharedEnergyTotal = singlePhaseDevice.DailyCaches.Sum(gi => gi.TotalImport);

                // With no generation and no shared import the share is undefined, and the method
                // returns null.
                if (importSharedEnergyTotal + generationTotalAcrossDevices == 0)
                    return null;

                int? val = null;
                try
                {
                    // An OverflowException from the arithmetic or from Convert.ToInt32 is caught
                    // below. It is logged with both totals and the site id, and val stays null.
                    val = Convert.ToInt32(generationTotalAcrossDevices / (importSharedEnergyTotal + generationTotalAcrossDevices) * HundredPercent);
                }
                catch (OverflowException ex)
                {
                    logger.TrackException(ex, new { generationTotalAcrossDevices, importSharedEnergyTotal, siteId = publicSiteId });
                }

                // The clamping is the same as in the different-phase version: above 100 becomes
                // 100, and a negative result becomes null.
                if (val > HundredPercent)
                    return HundredPercent;
                if (val < 0)
                    return null;
                return val;
            }
            catch (Exception ex)
            {
                logger.TrackException(ex);
                return 0;
            }
        }

        public static string GetDateTimeDisabled(int? mismatchedTimeMinutes, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled, string localTimeZone, Instant referenceInstant)
        {
            // Only a positive count of mismatched minutes gives a date. Null, zero or negative
            // counts return an empty string.
            if (mismatchedTimeMinutes is > 0)
            {
                var expectedDurationMinutes = Duration.FromMinutes(mismatchedTimeMinutes.Value);
                // The time left is the allowed number of days minus the minutes already spent
                // mismatched. For example, 7 days and 1440 minutes leave 6 days, so the date falls
                // 6 days after the reference instant.
                var remainingDuration = Duration.FromDays(numberOfConsecutiveDaysBatteriesMismatchedToDisabled) - expectedDurationMinutes;
                var expectedDisabledDate = referenceInstant + remainingDuration;
                // The stored time zone is a Windows zone id, and TZConvert maps it to the IANA id
                // that the NodaTime TZDB provider expects.
                var value = TZConvert.WindowsToIana(localTimeZone);
                var timezone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(value);
                var localInstant = expectedDisabledDate.InZone(timezone);
                // Only the local calendar date is kept. The format puts non-breaking spaces
                // between day, full month name and year so the text does not wrap, and the month
                // name follows the current culture.
                return localInstant.Date.AtMidnight().ToDateTimeUnspecified().ToString("d\u00A0MMMM\u00A0yyyy");
            }

            return "";
        }

        /// <summary>
        /// Returns one battery status for the whole site, together with a flag saying whether any
        /// battery support can be reported.
        /// </summary>
        public static (BatteryStatus, bool) CombineBatteryStatuses(List<BatteryStatus> batteryStatuses)
        {
            // Each aggregate is null only when every entry lacks the value. Otherwise Max and Sum
            // skip nulls.
            var maxV = !batteryStatuses.All(b => b?.V == null) ? batteryStatuses.Max(b => b?.V) : null;
            // A null total power stays null through the status rules below, and there it is read
            // as Idle.
            var sumP = !batteryStatuses.All(b => b?.P == null) ? batteryStatuses.Sum(b => b?.P) : null;
            // Capacities are scaled by their voltage over the highest voltage before summing. For
            // example, 100 at 48 V and 50 at 24 V with a maximum of 48 V give 100 + 50 * 24 / 48 =
            // 125.
            var sumCapacity = (double?)null;
            if (!batteryStatuses.All(b => b?.Capacity == null))
            {
                sumCapacity = 0;
                foreach (var batteryStatus in batteryStatuses)
                {
                    // Entries with a capacity or voltage that is zero, negative or missing are
                    // skipped, so they add nothing to the scaled capacity.
                    if (batteryStatus?.Capacity is > 0 && batteryStatus?.V is > 0)
                    {
                        sumCapacity += batteryStatus.Capacity * batteryStatus.V / maxV;
                    }
                }
            }

            var sumRatedCapacity = !batteryStatuses.All(p => p?.RatedCapacity == null) ? batteryStatuses.Sum(p => p?.RatedCapacity) : null;
            var sumRemainingCapacity = !batteryStatuses.All(p => p?.RemainingCapacity == null) ? batteryStatuses.Sum(p => p?.RemainingCapacity) : null;
            // Each SoC in percent is turned into a fraction and weighted by that battery's rated
            // capacity. An entry missing either value gives null and adds nothing to the sum.
            var sumWeightedSoC = !batteryStatuses.All(p => p?.RatedCapacity == null) ? batteryStatuses.Sum(p => p?.SoC / HundredPercent * p?.RatedCapacity) : null;
            Double? combinedSoC = null;
            if (sumWeightedSoC != null && sumRatedCapacity != null && sumRatedCapacity > 0)
            {
                // The weighted sum over the rated total gives a SoC weighted by capacity. For
                // example, 80 % of 10000 plus 40 % of 5000 makes 10000 out of 15000, or about 66.7
                // %.
                combinedSoC = (sumWeightedSoC / sumRatedCapacity) * HundredPercent;
                // The combined SoC is clamped to the range 0 to 100 so that inconsistent readings
                // from the devices can't leave that range.
                if (combinedSoC < 0)
                {
                    combinedSoC = 0;
                }
                else if (combinedSoC > HundredPercent)
                {
                    combinedSoC = HundredPercent;
                }
            }
            var sumDayTotalInputE = !batteryStatuses.All(p => p?.DayTotalInputE == null) ? batteryStatuses.Sum(p => p?.DayTotalInputE) : null;
            var sumDayTotalOutputE = !batteryStatuses.All(p => p?.DayTotalOutputE == null) ? batteryStatuses.Sum(p => p?.DayTotalOutputE) : null;
            // The largest mismatched time is kept, since the battery nearest to being disabled
            // matters most for the site.
            var maxMismatchedTimeMinutes = !batteryStatuses.All(p => p?.MismatchedTimeMinutes == null) ? batteryStatuses.Max(p => p?.MismatchedTimeMinutes) : null;
            // An empty list never enters the block below, so its status stays NA.
            var status = SystemStatusEnums.BatteryStatusValue.NA;
            if (batteryStatuses is { Count: > 0 })
            {
                // The status is read from the first entry, so a null first entry or a null first
                // status skips the unanimous rule.
                var firstStatus = batteryStatuses.FirstOrDefault()?.Status;
                if (firstStatus != null && batteryStatuses.All(b => b?.Status == firstStatus))
                {
                    // When every battery reports the same status, that status is used as it is.
                    status = firstStatus.Value;
                }
                else if (batteryStatuses.Any(b => b?.Status == SystemStatusEnums.BatteryStatusValue.NA))
                {
                    // When the statuses differ, any NA makes the whole site NA.
                    status = SystemStatusEnums.BatteryStatusValue.NA;
                }
                else if (batteryStatuses.Any(b => b?.Status == SystemStatusEnums.BatteryStatusValue.NoClock))
                {
                    // Any NoClock takes over next. Power, voltage and SoC are cleared, so no live
                    // figures are shown for a site whose batteries have no clock.
                    status = SystemStatusEnums.BatteryStatusValue.NoClock;
                    sumP = null;
                    maxV = null;
                    combinedSoC = null;
                }
                else
                {
                    // Mixed working statuses are settled by the sign of the summed power. For
                    // example, +300 W and -500 W give -200 W, which means Charging, and zero or a
                    // missing total means Idle.
                    if (sumP > 0)
                    {
                        status = SystemStatusEnums.BatteryStatusValue.Discharging;
                    }
                    else if (sumP < 0)
                    {
                        status = SystemStatusEnums.BatteryStatusValue.Charging;
                    }
                    else
                    {
                        status = SystemStatusEnums.BatteryStatusValue.Idle;
                    }
                }
            }

            var hasBatterySupport = false;
            // Support is reported only when at least one entry is non-null and the final status is
            // neither NA nor NoClock.
            if (!batteryStatuses.All(b => b == null)
                && status != SystemStatusEnums.BatteryStatusValue.NoClock
                && status != SystemStatusEnums.BatteryStatusValue.NA)
            {
                hasBatterySupport = true;
            }

            // Only voltage, power, SoC, capacity, day totals, the battery list, mismatch minutes,
            // remaining capacity and rated capacity carry combined values. Every other field is
            // left null.
            var batteryVoltage = maxV;
            Double? batteryCurrent = null;
            var batteryPower = sumP;
            var soc = combinedSoC;
            Double? ratedPower = null;
            var capacity = sumCapacity;
            var dayTotalInputE = sumDayTotalInputE;
            var dayTotalOutputE = sumDayTotalOutputE;
            Double? batteryPercent = null;
            Int64? runtimeAvailable = null;
            Double? remainingCapacityAh = null;
            Int64? timestamp = null;
            Boolean? timeSyncEnabled = null;
            // The battery lists inside each status are joined in input order, and null statuses
            // and null lists are skipped.
            var batteries = batteryStatuses.Where(b => b?.Batteries != null).SelectMany(b => b.Batteries).ToList();
            Double? capacityPercentage = null;
            Double? soh = null;
            var mismatchedTimeMinutes = maxMismatchedTimeMinutes;
            SystemStatusEnums.BatteryDisabledReason? disabledReason = null;
            var remainingCapacity = sumRemainingCapacity;
            var ratedCapacityWh = sumRatedCapacity;
            Double? btcCumulativeActiveEnergyExported = null;
            Double? btcCumulativeActiveEnergyImported = null;
            // The constructor is positional, so its argument order must match the BatteryStatus
            // record. The voltage type is always LV.
            var combinedBatteryStatus = new BatteryStatus(batteryVoltage, batteryCurrent, batteryPower, soc, ratedPower, capacity, dayTotalInputE, dayTotalOutputE, batteryPercent, runtimeAvailable, remainingCapacityAh, timestamp, status, timeSyncEnabled, null, null, null, null, batteries, capacityPercentage, soh, mismatchedTimeMinutes, disabledReason, remainingCapacity, ratedCapacityWh, btcCumulativeActiveEnergyExported, btcCumulativeActiveEnergyImported, BatteryVoltageType.LV, null);

            return (combinedBatteryStatus, hasBatterySupport);
        }

        public static List<BatteryBackUpDto> CombineBatteryBackups(List<AllAboutDevice> siteDevices)
        {
            // If all devices in the site are offline or have no connection
            if(siteDevices.All(d => d.BatteryBackUp?.BackUpSupport == SystemStatusEnums.BackUpSupportStatus.Offline || d.BatteryBackUp?.BackUpSupport == SystemStatusEnums.BackUpSupportStatus.NoConnection))
            {
                // Offline takes precedence over NoConnection. The site then gets a single summary
                // entry with no serial and an empty text, and it keeps the connected-PV flag of
                // the first offline device.
                if(siteDevices.Any(d => d.BatteryBackUp?.BackUpSupport == SystemStatusEnums.BackUpSupportStatus.Offline))
                {
                    BatteryBackUpDto backUp = siteDevices.FirstOrDefault(d => d.BatteryBackUp?.BackUpSupport == SystemStatusEnums.BackUpSupportStatus.Offline)?.BatteryBackUp;
                    return new List<BatteryBackUpDto>
                    {
                        new (
                            null,
                            SystemStatusEnums.BackUpSupportStatus.Offline,
                            backUp?.SupportsConnectedPV == true,
                            "")
                    };
                }
                else
                {
                    // An empty device list also lands here, because All is true for it. backUp is
                    // then null, so connected-PV support reports false.
                    BatteryBackUpDto backUp = siteDevices.FirstOrDefault(d => d.BatteryBackUp?.BackUpSupport == SystemStatusEnums.BackUpSupportStatus.NoConnection)?.BatteryBackUp;
                    return new List<BatteryBackUpDto>
                    {
                        new (
                            null,
                            SystemStatusEnums.BackUpSupportStatus.NoConnection,
                            backUp?.SupportsConnectedPV == true,
                            "")
                    };
                }
            }
            // Otherwise devices that are offline or have no connection are dropped, and the rest
            // are ordered by serial number. A device with no backup data passes the filter and
            // adds a null entry.
            return siteDevices.Where(d => d.BatteryBackUp?.BackUpSupport != SystemStatusEnums.BackUpSupportStatus.Offline && d.BatteryBackUp?.BackUpSupport != SystemStatusEnums.BackUpSupportStatus.NoConnection)
                .OrderBy(d => d.SerialNumber).Select(d => d.BatteryBackUp).ToList();
        }

        public static List<BatteryDisableDto> CombineBatteryUpcomingDisablements(List<AllAboutDevice> siteDevices, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled)
        {
            var batteryDisablements = new List<BatteryDisableDto>();
            // NoClock batteries come first, then the largest mismatched time first, and serial
            // number breaks ties. Devices with no mismatch value sort after those that have one.
            var sortedDevices = siteDevices
                .OrderBy(d => d.DataForDashboard?.BatterySummary?.Status == SystemStatusEnums.BatteryStatusValue.NoClock ? 1 : 2)
                .ThenByDescending(d => d.DataForDashboard?.BatterySummary?.MismatchedTimeMinutes)
                .ThenBy(d => d.SerialNumber);
            foreach (var device in sortedDevices)
            {
                // A device is listed when its battery has no clock, or when mismatch protection is
                // on, a last status time exists and the mismatched minutes are non-zero.
                if (device.DataForDashboard?.BatterySummary?.Status == SystemStatusEnums.BatteryStatusValue.NoClock
                    || (device.IsBatteryMismatchProtectionEnabled is true
                        && device.DataForDashboard?.LastStatusDateUtc != null
                        && device.DataForDashboard?.BatterySummary?.MismatchedTimeMinutes != null
                        && device.DataForDashboard?.BatterySummary?.MismatchedTimeMinutes != 0))
                {
                    // A battery with status NoClock gets no disable date
                    if (device.DataForDashboard.BatterySummary.Status == SystemStatusEnums.BatteryStatusValue.NoClock)
                    {
                        var batteryDisable = new BatteryDisableDto(
                            device.SerialNumber,
                            device.DataForDashboard.BatterySummary.Status.ToString(),
                            "");
                        batteryDisablements.Add(batteryDisable);
                    }
                    else
                    {
                        var mismatchedTimeMinutes = device.IsBatteryMismatchProtectionEnabled is true
                            ? device.DataForDashboard.BatterySummary.MismatchedTimeMinutes
                            : default;
                        // The date is counted from the device's last status time and shown in the
                        // device's own time zone. A negative minute count gives an empty date
                        // string.
                        var disabledDate = GetDateTimeDisabled(mismatchedTimeMinutes, numberOfConsecutiveDaysBatteriesMismatchedToDisabled, device.DataForDashboard.TimeZone, device.DataForDashboard.LastStatusDateUtc);
                        var batteryDisable = new BatteryDisableDto(
                            device.SerialNumber,
                            device.DataForDashboard.BatterySummary.Status.ToString(),
                            disabledDate);
                        batteryDisablements.Add(batteryDisable);
                    }
                }
            }
            return batteryDisablements;
        }

        public static (Watt? siteGridP, SystemStatusEnums.GridStatusValue siteGridStatus) CombineGridStatusesOnDifferentPhases(List<DataForDashboard> gridStatuses)
        {
            // An empty list gives a null total rather than zero, so a missing grid shows as no
            // value.
            var gridTotal = !gridStatuses.Any() ? (Watt?)null : gridStatuses.Sum(g => g?.GridP);
            var firstStatus = gridStatuses.FirstOrDefault()?.GridStatus;
            // A status shared by every device wins, then any Offline. After that the sign of the
            // total decides, positive meaning Import and negative meaning Export. For example,
            // +400 W and -600 W on two phases give -200 W, which means Export.
            var gridStatus = gridStatuses.All(g => g?.GridStatus == firstStatus) && firstStatus != null ? firstStatus.Value
                : gridStatuses.Any(g => g?.GridStatus == SystemStatusEnums.GridStatusValue.Offline) ? SystemStatusEnums.GridStatusValue.Offline
                : gridTotal > Watt.Zero ? SystemStatusEnums.GridStatusValue.Import
                : gridTotal < Watt.Zero ? SystemStatusEnums.GridStatusValue.Export
                : SystemStatusEnums.GridStatusValue.NA;
            return (gridTotal, gridStatus);
        }

        public static (Watt? siteGridP, SystemStatusEnums.GridStatusValue siteGridStatus) CombineGridStatusesOnSamePhase(List<AllAboutDevice> siteDevices)
        {
            // On a shared phase only the coordinator measures the grid, so power comes from that
            // device alone, and Single throws unless there is exactly one coordinator.
            var deviceCloudCT = siteDevices.Single(d => d.PhaseRole == PhaseRole.Coordinator);
            var gridP = deviceCloudCT.DataForDashboard.GridP;
            // Any offline device marks the whole site's grid as offline. Otherwise the
            // coordinator's own status is used.
            var gridStatus = siteDevices.Any(d => d?.DataForDashboard?.GridStatus == SystemStatusEnums.GridStatusValue.Offline) ? SystemStatusEnums.GridStatusValue.Offline :
                deviceCloudCT.DataForDashboard.GridStatus.Value;
            return (gridP, gridStatus);
        }

        public static (Watt? siteBackupP, SystemStatusEnums.Status siteBackupLoadStatus) CombineBackupLoadStatuses(List<DataForDashboard> backupLoadStatuses)
        {
            var backupLoadTotal = !backupLoadStatuses.Any() ? (Watt?)null : backupLoadStatuses.Sum(l => l?.BackupLoadP);
            // Normal outranks Fault, so one working backup load marks the site as Normal even if
            // another load reports a fault.
            var backupLoadStatus = backupLoadStatuses.Any(l => l?.BackupLoadStatus == SystemStatusEnums.Status.Normal) ? SystemStatusEnums.Status.Normal :
                backupLoadStatuses.Any(l => l?.BackupLoadStatus == SystemStatusEnums.Status.Fault) ? SystemStatusEnums.Status.Fault : SystemStatusEnums.Status.NA;
            return (backupLoadTotal, backupLoadStatus);
        }

        public static (Watt? sitePVP, decimal? dummySiteChargeCurrent) CombinePVStatuses(List<DataForDashboard> pVStatuses)
        {
            // The PV total is null only for an empty list. The second element of the tuple is
            // always the default null.
            var pvTotal = !pVStatuses.Any() ? (Watt?)null : pVStatuses.Sum(s => s?.PVP);
            return (pvTotal, default);
        }

        public static (Watt? siteThirdPartyInverterP, decimal? dummySiteDischargeCurrent) CombineThirdPartyInverterStatuses(List<DataForDashboard> thirdPartyInverterStatuses)
        {
            // This is the same pattern as for PV, applied to third-party inverter power. The
            // second element is always null.
            var thirdPartyInverterTotal = !thirdPartyInverterStatuses.Any() ? (Watt?)null : thirdPartyInverterStatuses.Sum(i => i?.ThirdPartyInverterP);
            return (thirdPartyInverterTotal, default);
        }

        public static DailyEnergyTotals CombineDayTotalsOnDifferentPhases(List<DataForDashboard> dashboardData)
        {
            // Totals are taken from each device's dashboard data, and a null totals object adds
            // nothing to any of the sums below.
            var dailyEnergyTotals = dashboardData.Select(d => d.DailyEnergyTotals).ToList();

            // Each figure is summed over all devices, and it is null only when the list is empty.
            var solarDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarDayTotalE);
            var solarQuanotiaPvDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarQuanotiaPvDayTotalE);
            var solarThirdPartyDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarThirdPartyDayTotalE);
            var loadDayTotalAcE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.LoadDayTotalAcE);
            var loadDayTotalBackupE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.LoadDayTotalBackupE);
            var gridDayTotalImportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.GridDayTotalImportE);
            var gridDayTotalExportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.GridDayTotalExportE);
            var batteryDayTotalImportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.BatteryDayTotalImportE);
            var batteryDayTotalExportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.BatteryDayTotalExportE);

            return new DailyEnergyTotals(
                solarDayTotalE,
                solarQuanotiaPvDayTotalE,
                solarThirdPartyDayTotalE,
                loadDayTotalAcE,
                loadDayTotalBackupE,
                gridDayTotalImportE,
                gridDayTotalExportE,
                batteryDayTotalImportE,
                batteryDayTotalExportE
            );
        }

        public static DailyEnergyTotals CombineDayTotalsOnSamePhase(List<AllAboutDevice> siteDevices)
        {
            // Single throws unless exactly one device is the coordinator, and that device alone
            // supplies the grid figures below.
            var deviceCloudCT = siteDevices.Single(d => d.PhaseRole == PhaseRole.Coordinator);
            var dailyEnergyTotals = siteDevices.Select(d => d.DataForDashboard.DailyEnergyTotals).ToList();

            var solarDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarDayTotalE);
            var solarQuanotiaPvDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarQuanotiaPvDayTotalE);
            var solarThirdPartyDayTotalE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.SolarThirdPartyDayTotalE);
            var loadDayTotalAcE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.LoadDayTotalAcE);
            var loadDayTotalBackupE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.LoadDayTotalBackupE);
            // Grid import and export come only from the coordinator's meter because the devices
            // share one grid connection. Solar, load and battery totals are still summed.
            var gridDayTotalImportE = deviceCloudCT.DataForDashboard.DailyEnergyTotals.GridDayTotalImportE;
            var gridDayTotalExportE = deviceCloudCT.DataForDashboard.DailyEnergyTotals.GridDayTotalExportE;
            var batteryDayTotalImportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.BatteryDayTotalImportE);
            var batteryDayTotalExportE = !dailyEnergyTotals.Any() ? (WattHour?)null : dailyEnergyTotals.Sum(s => s?.BatteryDayTotalExportE);

            return new DailyEnergyTotals(
                solarDayTotalE,
                solarQuanotiaPvDayTotalE,
                solarThirdPartyDayTotalE,
                loadDayTotalAcE,
                loadDayTotalBackupE,
                gridDayTotalImportE,
                gridDayTotalExportE,
                batteryDayTotalImportE,
                batteryDayTotalExportE
            );
        }

        /// <summary>
        /// Each device measures its own phase, so every total is summed by date across the devices.
        /// A day's figure counts as accurate only when every device's figure is; battery totals
        /// stay null when no device has them.
        /// </summary>
        public static IEnumerable<TotalsDto> CombineDailySiteTotalsOnDifferentPhases(List<(AllAboutDevice device, IEnumerable<TotalsDto> deviceHistories)> deviceHistories)
        {
            // Null history lists and null day entries are skipped before the days are grouped by
            // date.
            return deviceHistories.Where(d => d.deviceHistories != null).SelectMany(d => d.deviceHistories)
                .Where(t => t != null)
                .GroupBy(t => t.Date)
                .Select(day => new TotalsDto
                {
                    Date = day.Key,
                    UsageWh = day.Sum(t => t.UsageWh),
                    UsageIsAccurate = day.All(t => t.UsageIsAccurate),
                    SoldWh = day.Sum(t => t.SoldWh),
                    SoldIsAccurate = day.All(t => t.SoldIsAccurate),
                    BoughtWh = day.Sum(t => t.BoughtWh),
                    BoughtIsAccurate = day.All(t => t.BoughtIsAccurate),
                    GenerationWh = day.Sum(t => t.GenerationWh),
                    GenerationIsAccurate = day.All(t => t.GenerationIsAccurate),
                    BatteryChargedWh = !day.All(t => t.BatteryChargedWh == null) ? day.Sum(t => t.BatteryChargedWh) : null,
                    BatteryChargedIsAccurate = day.All(t => t.BatteryChargedWh == null || t.BatteryChargedIsAccurate),
                    BatteryDischargedWh = !day.All(t => t.BatteryDischargedWh == null) ? day.Sum(t => t.BatteryDischargedWh) : null,
                    BatteryDischargedIsAccurate = day.All(t => t.BatteryDischargedWh == null || t.BatteryDischargedIsAccurate)
                })
                .ToList();
        }

        /// <summary>
        /// Devices on one phase share the grid connection, so sold and bought come only from the
        /// coordinator's meter; usage, generation and battery totals are summed as on different
        /// phases. Single throws unless exactly one device is the coordinator.
        /// </summary>
        public static IEnumerable<TotalsDto> CombineDailySiteTotalsOnSamePhase(List<(AllAboutDevice device, IEnumerable<TotalsDto> deviceHistories)> deviceHistories)
        {
            // The coordinator's history may be null. Every day then gets zero sold and bought
            // energy, marked as inaccurate.
            var coordinatorHistory = deviceHistories.Single(d => d.device.PhaseRole == PhaseRole.Coordinator).deviceHistories;
            var combined = CombineDailySiteTotalsOnDifferentPhases(deviceHistories).ToList();
            foreach (var day in combined)
            {
                // A date that only other devices report gets sold and bought set to 0 and flagged
                // as inaccurate, rather than taking the other devices' grid figures.
                var coordinatorDay = coordinatorHistory?.FirstOrDefault(t => t?.Date == day.Date);
                day.SoldWh = coordinatorDay?.SoldWh ?? 0;
                day.SoldIsAccurate = coordinatorDay?.SoldIsAccurate ?? false;
                day.BoughtWh = coordinatorDay?.BoughtWh ?? 0;
                day.BoughtIsAccurate = coordinatorDay?.BoughtIsAccurate ?? false;
            }

            return combined;
        }

        public static (string siteInverterWorkingModes, string siteInverterModelNames, string siteSerialNumbersOfOfflineEs, Watt? siteInverterP) CombineInverterStatuses(List<DataForDashboard> inverterStatuses)
        {
            // Only the inverter power is combined, and an empty or all-null list gives zero watts.
            // The three text fields of the tuple are always null.
            Watt siteInverterP = inverterStatuses.Sum(i => i?.InverterP) ?? Watt.Zero;

            return (null, null, null, siteInverterP);
        }

        public static (Watt? siteACLoadP, decimal? dummyDouble) CombineACLoadStatuses(Watt? inverterP, Watt? thirdPartyInverterP, Watt? siteGridP, Watt? siteBackupP)
        {
            // AC load is inverter plus third-party power, minus grid and backup power, with
            // missing values counted as zero. For example, 3000 + 500 - 1000 - 200 = 2300 W.
            var siteACLoadTotalDouble = (inverterP ?? Watt.Zero) + (thirdPartyInverterP ?? Watt.Zero) - (siteGridP ?? Watt.Zero) - (siteBackupP ?? Watt.Zero);
            // A negative result is clamped to zero so that the dashboard never shows a negative
            // load.
            if (siteACLoadTotalDouble < Watt.Zero)
            {
                siteACLoadTotalDouble = Watt.Zero;
            }

            return (siteACLoadTotalDouble, default);
        }

        public static (DateTime? deviceTimestamp, string deviceTimeZone, bool? dummyBool) CombineOuijaBoardDetails(List<DataForDashboard> ouijaBoards)
        {
            // The flag is true only when every board reports CT communication, and it is also true
            // for an empty list.
            bool dummyBool = ouijaBoards.All(o => o?.CTComms == true);

            // The board with the earliest time supplies the timestamp, and a board with no time
            // sorts first. The time zone always comes from the first board in the list.
            var oldestBoard = ouijaBoards.OrderBy(o => o.WindowsTime).FirstOrDefault();
            var deviceTimestamp = oldestBoard.WindowsTime;
            var deviceTimeZone = ouijaBoards.FirstOrDefault().TimeZone;

            return (deviceTimestamp, deviceTimeZone, dummyBool);
        }

        public static BatteryStatusDto ProcessSiteBatteryStatus(AllAboutSiteOverview allAboutSiteOverview, EnergyFlowDto siteFlow, int numberOfConsecutiveDaysBatteriesMismatchedToDisabled)
        {
            // Create BatteryBackUp instance by aggregating the data of multiple BatteryBackUp in a site, it will be used for the site status
            List<BatteryBackUpDto> batteryBackUps = CombineBatteryBackups(allAboutSiteOverview.DeviceDetails);
            // Backups and upcoming disablements are combined across all devices before the DTO is
            // built.
            List<BatteryDisableDto> batteryDisablements = CombineBatteryUpcomingDisablements(allAboutSiteOverview.DeviceDetails, numberOfConsecutiveDaysBatteriesMismatchedToDisabled);
            var publicSiteId = allAboutSiteOverview.PublicSiteId;
            bool isOnline = siteFlow.IsOnline;
            Instant dateLastStatusReceivedUtc = siteFlow.DateLastStatusReceivedUtc;
            // The site SoC is a percentage turned into a fraction, e.g. 72 becomes 0.72, and a
            // missing SoC gives 0. When the site has no batteries the status text is "No Battery".
            return new BatteryStatusDto(publicSiteId, isOnline, dateLastStatusReceivedUtc, Convert.ToDecimal(allAboutSiteOverview.DataForDashboard?.BatterySummary?.SoC ?? 0) / HundredPercent, siteFlow.HasBatteries ? siteFlow.BatteryStatus?.ToString() : "No Battery", batteryBackUps, siteFlow.HasBatteries, batteryDisablements, allAboutSiteOverview.DataForDashboard?.BmsVersionMismatch == true);
        }

        public static ElectricalLoad CombineElectricalLoads(List<ElectricalLoad> loads)
        {
            // Watts and amperes add up across installations, while voltage and frequency take the
            // maximum, as the comments below explain.
            return new ElectricalLoad
            {
                // Electrical load is the aggregated sum of load of all installations
                Watt = loads.Sum(l => l?.Watt),
                Ampere = loads.Sum(l => l?.Ampere),
                //*Max - When merging voltages, take the maximum.This is because voltage shouldn't change significantly across the site and taking the maximum ensures that we're always working with the most conservative estimate of voltage.
                Volt = loads.Max(l => l?.Volt),
                //When merging frequencies, take the maximum.Similar to voltage, frequency should remain relatively stable across the grid, and taking the maximum provides a conservative estimate.
                Frequency = loads.Max(l => l?.Frequency),
            };
        }

        public static SystemStatusEnums.InverterModeValue CombineInverterModeValueMeterData(IEnumerable<CsipMeterData> meterData)
        {
            // The first value in this fixed order that any meter reports wins, however many meters
            // report others. A raw value of 255 ranks after Faultmode, and an empty sequence gives
            // NA.
            return meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.SolarPower)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Loadinggrid)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Waitingmode)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Standbymode)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Loadingbattery)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Loadingload)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Standingby)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Noworking)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Noworkpvwithoutloadoutput)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Balanceplan)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.BalanceModel)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.Faultmode)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => (int)m.InverterModeValue == 255)?.InverterModeValue ??
                   meterData.FirstOrDefault(m => m.InverterModeValue == SystemStatusEnums.InverterModeValue.NA)?.InverterModeValue ??
                   SystemStatusEnums.InverterModeValue.NA;
        }

        public static SystemStatusEnums.ESWorkModeValue CombineESWorkModeValueMeterData(IEnumerable<CsipMeterData> meterData)
        {
            // Charging states outrank discharging ones, which outrank standby, start-up and
            // power-down. When no meter matches, the result is NA.
            return meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.Chargingstate)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.CompleteChargeState)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.Dischargestate)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.CompleteDischargeState)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.Standbymodestate)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.Startupstate)?.InverterEsWorkMode ??
                   meterData.FirstOrDefault(m => m.InverterEsWorkMode == SystemStatusEnums.ESWorkModeValue.PowerDownstate)?.InverterEsWorkMode ??
                   SystemStatusEnums.ESWorkModeValue.NA;
        }

        public static SystemStatusEnums.GridStatusValue CombineGridStatusValueMeterData(IEnumerable<CsipMeterData> meterData)
        {
            // One meter that isn't offline turns the site status to NA. Offline is returned only
            // when every meter is offline, which includes an empty sequence.
            return meterData.Any(m => m.GridStatus != SystemStatusEnums.GridStatusValue.Offline) ? SystemStatusEnums.GridStatusValue.NA : SystemStatusEnums.GridStatusValue.Offline;
        }

        public static SystemStatusEnums.PVStatusValue CombinePVStatusValueMeterData(IEnumerable<CsipMeterData> meterData)
        {
            // NotGenerating is checked before Generating, so one idle PV meter marks the site as
            // not generating.
            return meterData.FirstOrDefault(m => m.PVStatus == SystemStatusEnums.PVStatusValue.NotGenerating)?.PVStatus ??
                   meterData.FirstOrDefault(m => m.PVStatus == SystemStatusEnums.PVStatusValue.Generating)?.PVStatus ??
                   SystemStatusEnums.PVStatusValue.NA;
        }

        public static SystemStatusEnums.BatteryStatusValue CombineBatteryStatusValueMeterData(IEnumerable<CsipMeterData> meterData)
        {
            // When every meter reports NA or NoClock the result is NA, and this also holds for an
            // empty sequence.
            if (meterData.All(m => m.BatteryStatus is SystemStatusEnums.BatteryStatusValue.NA or SystemStatusEnums.BatteryStatusValue.NoClock))
            {
                return SystemStatusEnums.BatteryStatusValue.NA;
            }

            // Discharging is returned only when every meter agrees on it.
            if (meterData.All(m => m.BatteryStatus == SystemStatusEnums.BatteryStatusValue.Discharging))
            {
                return SystemStatusEnums.BatteryStatusValue.Discharging;
            }

            // Charging also needs every meter to agree. A mix such as one meter charging and one
            // discharging falls through to Idle.
            if (meterData.All(m => m.BatteryStatus == SystemStatusEnums.BatteryStatusValue.Charging))
            {
                return SystemStatusEnums.BatteryStatusValue.Charging;
            }

            return SystemStatusEnums.BatteryStatusValue.Idle;
        }
    }
}
