/*
 * Holds one site's energy figures for a single calendar day, passed in through one constructor and
 * exposed as get-only properties. Each of six quantities (consumption, export, import, generation,
 * battery charged, battery discharged) appears in several variants: original, validated, average,
 * a Db value paired with an integer Adjusted field, and an unprefixed value. Three
 * contribution-to-loads figures and a balancing method complete the record. Nothing is computed or
 * checked here; every property is copied straight from its constructor argument.
 */
using Quanotia.Dashboard.Cumulative;
using NodaTime;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class AppDashboardDailySiteHistoryDto
    {
        /// <summary>
        /// Many parameters share the type double?, so a swapped pair of arguments would compile
        /// without error; callers must keep exactly this order.
        /// </summary>
        public AppDashboardDailySiteHistoryDto(
            LocalDate day,

            double? originallConsumptionkWh,

            double? originalExportkWh,

            double? originalImportkWh,

            double? originalGenerationkWh,

            double? originalBatteryChargedkWh,

            double? originalBatteryDischargedkWh,

            double? validatedConsumptionkWh,

            double? validatedExportkWh,

            double? validatedImportkWh,

            double? validatedGenerationkWh,

            double? validatedBatteryChargedkWh,

            double? validatedBatteryDischargedkWh,

            double? averageConsumptionkWh,

            double? averageExportkWh,

            double? averageImportkWh,

            double? averageGenerationkWh,

            double? averageBatteryChargedkWh,

            double? averageBatteryDischargedkWh,

            double? consumptionDbkWh,

            int consumptionDbAdjusted,

            double? exportDbkWh,

            int exportDbAdjusted,

            double? importDbkWh,

            int importDbAdjusted,

            double? generationDbkWh,

            int generationDbAdjusted,

            double? batteryChargedDbkWh,

            int? batteryChargedDbAdjusted,

            double? batteryDischargedDbkWh,

            int? batteryDischargedDbAdjusted,

            double? consumptionkWh,

            double? exportkWh,

            double? importkWh,

            double? generationkWh,

            double? batteryChargedkWh,

            double? batteryDischargedkWh,

            double? solarContributionToLoadskWh,

            double? gridContributionToLoadskWh,

            double? batteryContributionToLoadskWh,

            BalancingMethods balancingMethod)
        {
            // Assignments are one-to-one with no conversion or validation, so a null argument
            // stays null rather than becoming zero.
            Day = day;
            OriginallConsumptionkWh = originallConsumptionkWh;
            OriginalExportkWh = originalExportkWh;
            OriginalImportkWh = originalImportkWh;
            OriginalGenerationkWh = originalGenerationkWh;
            OriginalBatteryChargedkWh = originalBatteryChargedkWh;
            OriginalBatteryDischargedkWh = originalBatteryDischargedkWh;
            ValidatedConsumptionkWh = validatedConsumptionkWh;
            ValidatedExportkWh = validatedExportkWh;
            ValidatedImportkWh = validatedImportkWh;
            ValidatedGenerationkWh = validatedGenerationkWh;
            ValidatedBatteryChargedkWh = validatedBatteryChargedkWh;
            ValidatedBatteryDischargedkWh = validatedBatteryDischargedkWh;
            AverageConsumptionkWh = averageConsumptionkWh;
            AverageExportkWh = averageExportkWh;
            AverageImportkWh = averageImportkWh;
            AverageGenerationkWh = averageGenerationkWh;
            AverageBatteryChargedkWh = averageBatteryChargedkWh;
            AverageBatteryDischargedkWh = averageBatteryDischargedkWh;
            ConsumptionDbkWh = consumptionDbkWh;
            ConsumptionDbAdjusted = consumptionDbAdjusted;
            ExportDbkWh = exportDbkWh;
            ExportDbAdjusted = exportDbAdjusted;
            ImportDbkWh = importDbkWh;
            ImportDbAdjusted = importDbAdjusted;
            GenerationDbkWh = generationDbkWh;
            GenerationDbAdjusted = generationDbAdjusted;
            BatteryChargedDbkWh = batteryChargedDbkWh;
            BatteryChargedDbAdjusted = batteryChargedDbAdjusted;
            BatteryDischargedDbkWh = batteryDischargedDbkWh;
            BatteryDischargedDbAdjusted = batteryDischargedDbAdjusted;
            ConsumptionkWh = consumptionkWh;
            ExportkWh = exportkWh;
            ImportkWh = importkWh;
            GenerationkWh = generationkWh;
            BatteryChargedkWh = batteryChargedkWh;
            BatteryDischargedkWh = batteryDischargedkWh;
            SolarContributionToLoadskWh = solarContributionToLoadskWh;
            GridContributionToLoadskWh = gridContributionToLoadskWh;
            BatteryContributionToLoadskWh = batteryContributionToLoadskWh;
            BalancingMethod = balancingMethod;
        }

        /// <summary>
        /// NodaTime LocalDate carries no time of day or time zone, so Day names the calendar day
        /// without saying in which zone it was counted.
        /// </summary>
        public LocalDate Day { get; }

        public double? OriginallConsumptionkWh { get; }

        public double? OriginalExportkWh { get; }

        public double? OriginalImportkWh { get; }

        public double? OriginalGenerationkWh { get; }

        public double? OriginalBatteryChargedkWh { get; }

        public double? OriginalBatteryDischargedkWh { get; }

        /// <summary>
        /// The Validated group mirrors the Original group field for field, holding a second
        /// nullable figure per quantity.
        /// </summary>
        public double? ValidatedConsumptionkWh { get; }

        public double? ValidatedExportkWh { get; }

        public double? ValidatedImportkWh { get; }

        public double? ValidatedGenerationkWh { get; }

        public double? ValidatedBatteryChargedkWh { get; }

        public double? ValidatedBatteryDischargedkWh { get; }

        /// <summary>
        /// The Average group again covers the same six quantities in the same order.
        /// </summary>
        public double? AverageConsumptionkWh { get; }

        public double? AverageExportkWh { get; }

        public double? AverageImportkWh { get; }

        public double? AverageGenerationkWh { get; }

        public double? AverageBatteryChargedkWh { get; }

        public double? AverageBatteryDischargedkWh { get; }

        public double? ConsumptionDbkWh { get; }

        /// <summary>
        /// For consumption, export, import and generation the Adjusted value is a non-nullable int,
        /// so it always has a value, while the two battery pairs below use int?.
        /// </summary>
        public int ConsumptionDbAdjusted { get; }

        public double? ExportDbkWh { get; }

        public int ExportDbAdjusted { get; }

        public double? ImportDbkWh { get; }

        public int ImportDbAdjusted { get; }

        public double? GenerationDbkWh { get; }

        public int GenerationDbAdjusted { get; }

        public double? BatteryChargedDbkWh { get; }

        /// <summary>
        /// Unlike the four Adjusted values above, the battery ones are int?, so a reader must
        /// handle null here.
        /// </summary>
        public int? BatteryChargedDbAdjusted { get; }

        public double? BatteryDischargedDbkWh { get; }

        public int? BatteryDischargedDbAdjusted { get; }

        /// <summary>
        /// The unprefixed group holds a further figure per quantity, separate from the Original,
        /// Validated, Average and Db values.
        /// </summary>
        public double? ConsumptionkWh { get; }

        public double? ExportkWh { get; }

        public double? ImportkWh { get; }

        public double? GenerationkWh { get; }

        public double? BatteryChargedkWh { get; }

        public double? BatteryDischargedkWh { get; }

        /// <summary>
        /// Three contribution-to-loads figures follow, for solar, grid and battery; this class does
        /// not check that they add up to ConsumptionkWh.
        /// </summary>
        public double? SolarContributionToLoadskWh { get; }

        public double? GridContributionToLoadskWh { get; }

        public double? BatteryContributionToLoadskWh { get; }

        /// <summary>
        /// BalancingMethods comes from Quanotia.Dashboard.Cumulative; it is stored as given and no
        /// other property here depends on it.
        /// </summary>
        public BalancingMethods BalancingMethod { get; }
    }
}
