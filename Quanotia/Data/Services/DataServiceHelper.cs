/*
 * Builds a per-day energy history for one site and serial number by pairing stored daily readings
 * with figures re-run through EnergyBalancer. The daily path first resolves a PV output ceiling,
 * then loads the days from the repository, then balances and packs each day into a DTO. The two
 * helper methods estimate that ceiling from the stored PV size.
 */
using NodaTime;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data.Repositories;
using Quanotia.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Data.Services
{
    public static class DataServiceHelper
    {
        /// <summary>
        /// Each returned DTO carries the stored original, validated, average and adjusted values
        /// unchanged, plus the freshly balanced kWh figures and the balancing method used.
        /// </summary>
        public static async Task<AppDashboardDailySiteHistoryContainerDto> GetDailyChartDebugAsync(IProductDbRepository productDbRepository, string userId, string serialNumber, LocalDate start, LocalDate end, BalancingMethods balancingMethod, WattHour? maximumPossiblePVOutput, WattHour acceptableImbalanceWh, CancellationToken cancellationToken)
        {
            // A ceiling passed by the caller is used as given. Only a missing one costs an extra
            // repository lookup, and that lookup takes no cancellation token.
            if (!maximumPossiblePVOutput.HasValue)
            {
                maximumPossiblePVOutput = await GetMaximumPossiblePVOutputWhAsync(productDbRepository, serialNumber).ConfigureAwait(false);
            }


            // The days come back in whatever order the repository gives them, and the projection
            // below keeps that order.
            var dailyData = await productDbRepository.GetDailySiteDataAsync(userId, serialNumber, start, end, cancellationToken).ConfigureAwait(false);


            return new AppDashboardDailySiteHistoryContainerDto(dailyData.Select(x =>
            {
                // This stays null for days with no consumption reading, so every balanced field of
                // that day's DTO is null too.
                Energies? originalEnergies = null;

                if (x.ConsumptionkWh.HasValue)
                {
                    // Stored kWh values become whole WattHour units by multiplying by 1000, so
                    // 12.5 kWh becomes 12500 Wh. Missing export, import, generation or battery
                    // readings enter as zero.
                    originalEnergies = EnergyBalancer.GetEnergies(new EnergyBalancingInputs (
                        usageWh: (WattHour)(x.ConsumptionkWh.GetValueOrDefault() * 1000),
                        soldWh: (WattHour)(x.ExportkWh.GetValueOrDefault() * 1000),
                        boughtWh: (WattHour)(x.ImportkWh.GetValueOrDefault() * 1000),
                        generationWh: (WattHour)(x.GenerationkWh.GetValueOrDefault() * 1000),
                        batteryChargedWh: (WattHour)(x.BatteryChargedkWh.GetValueOrDefault() * 1000),
                        batteryDischargedWh: (WattHour)(x.BatteryDischargedkWh.GetValueOrDefault() * 1000),
                        maximumPossiblePVOutput: maximumPossiblePVOutput.Value,
                        balancingMethod,
                        acceptableImbalance:acceptableImbalanceWh,
                        calculateLoadContributors: true));
                }

                // LocalDate.FromDateTime keeps only the calendar date of Day and drops any time
                // part.
                return new AppDashboardDailySiteHistoryDto(
                    NodaTime.LocalDate.FromDateTime(x.Day),

                    x.OriginallConsumptionkWh,
                    x.OriginalExportkWh,
                    x.OriginalImportkWh,
                    x.OriginalGenerationkWh,
                    x.OriginalBatteryChargedkWh,
                    x.OriginalBatteryDischargedkWh,

                    x.ValidatedConsumptionkWh,
                    x.ValidatedExportkWh,
                    x.ValidatedImportkWh,
                    x.ValidatedGenerationkWh,
                    x.ValidatedBatteryChargedkWh,
                    x.ValidatedBatteryDischargedkWh,


                    x.AverageConsumptionkWh,
                    x.AverageExportkWh,
                    x.AverageImportkWh,
                    x.AverageGenerationkWh,
                    x.AverageBatteryChargedkWh,
                    x.AverageBatteryDischargedkWh,

                    x.ConsumptionkWh,
                    x.ConsumptionAdjusted,

                    x.ExportkWh,
                    x.ExportAdjusted,

                    x.ImportkWh,
                    x.ImportAdjusted,

                    x.GenerationkWh,
                    x.GenerationAdjusted,

                    x.BatteryChargedkWh,
                    x.BatteryChargedAdjusted,

                    x.BatteryDischargedkWh,
                    x.BatteryDischargedAdjusted,

                    originalEnergies?.UsageWh.AsDouble(WattHour.Kilo),
                    originalEnergies?.SoldWh.AsDouble(WattHour.Kilo),
                    originalEnergies?.BoughtWh.AsDouble(WattHour.Kilo),
                    originalEnergies?.GenerationWh?.AsDouble(WattHour.Kilo),
                    originalEnergies?.BatteryChargedWh?.AsDouble(WattHour.Kilo),
                    originalEnergies?.BatteryDischargedWh?.AsDouble(WattHour.Kilo),

                    originalEnergies?.SolarContributionToLoadsWh?.AsDouble(WattHour.Kilo),
                    originalEnergies?.GridContributionToLoadsWh?.AsDouble(WattHour.Kilo),
                    originalEnergies?.BatteryContributionToLoadsWh?.AsDouble(WattHour.Kilo),
                

                    balancingMethod);
            }));
        }


        /// <summary>
        /// This variant reads the PV size through GetPVSize, and the daily chart method above uses
        /// it when no ceiling is passed in.
        /// </summary>
        public static async Task<WattHour> GetMaximumPossiblePVOutputWhAsync(IProductDbRepository prRepository, string serialNumber)
        {
            // The ceiling assumes the array runs at its full size for twelve hours a day.
            int estimatedDayLightHours = 12;
            var pvSize = await prRepository.GetPVSize(serialNumber).ConfigureAwait(false);
            // The repository's PV size value is multiplied by 12 and cast to WattHour, so a value
            // of 5000 gives 60000.
            return (WattHour)(pvSize.Value * estimatedDayLightHours);
        }


        /// <summary>
        /// This gives the same twelve-hour estimate as the method above but reads the size through
        /// GetPVSizeAsync instead.
        /// </summary>
        public static async Task<WattHour> GetDeviceMaximumPossiblePVOutputWhAsync(IProductDbRepository productDbRepository, string serialNumber)
        {
            int estimatedDayLightHours = 12;
            var pvSize = await productDbRepository.GetPVSizeAsync(serialNumber).ConfigureAwait(false);
            return (WattHour)(pvSize.Value * estimatedDayLightHours);
        }
    }
}
