/*
 * Carries one month's usage and its battery, grid and solar contributions as EnergyDto values. It
 * also holds how many days had data and which were the first and last of them, all stored as
 * passed.
 */
using NodaTime;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// One month of home usage and what supplied it. Battery is null without batteries and solar
    /// without solar.
    /// </summary>
    public class AppDashboardMonthlyReportDto
    {
        /// <summary>
        /// Nothing checks that DaysWithData matches the span from FirstDayWithData to
        /// LastDayWithData, or that the contributions add up to usage.
        /// </summary>
        public AppDashboardMonthlyReportDto(
            LocalDate month,
            EnergyDto usage,
            EnergyDto batteryContribution,
            EnergyDto gridContribution,
            EnergyDto solarContribution,
            int daysWithData,
            LocalDate? firstDayWithData,
            LocalDate? lastDayWithData)
        {
            Month = month;
            Usage = usage;
            BatteryContribution = batteryContribution;
            GridContribution = gridContribution;
            SolarContribution = solarContribution;
            DaysWithData = daysWithData;
            FirstDayWithData = firstDayWithData;
            LastDayWithData = lastDayWithData;
        }

        public LocalDate Month { get; }
        public EnergyDto Usage { get; }
        public EnergyDto BatteryContribution { get; }
        public EnergyDto GridContribution { get; }
        public EnergyDto SolarContribution { get; }
        public int DaysWithData { get; }
        public LocalDate? FirstDayWithData { get; }
        public LocalDate? LastDayWithData { get; }
    }
}
