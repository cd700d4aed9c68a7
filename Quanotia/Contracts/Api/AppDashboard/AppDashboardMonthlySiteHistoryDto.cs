/*
 * Splits each of four monthly metrics (generation, usage, bought and sold) into a
 * last-twelve-months series and an earlier series. Each series is a MonthlyDataDto stored as
 * passed.
 */
namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Monthly history per metric, each as the last twelve months and the months before them. The
    /// generation series are null for a site without solar.
    /// </summary>
    public class AppDashboardMonthlySiteHistoryDto
    {
        /// <summary>
        /// All eight arguments share one type, so their order is the only guard against mix-ups:
        /// generation, usage, bought, sold, each recent then earlier. This order differs from
        /// AppDashboardSiteHistoryDto, which starts with usage.
        /// </summary>
        public AppDashboardMonthlySiteHistoryDto(
            MonthlyDataDto generationLastTwelveMonths,
            MonthlyDataDto generationEarlier,
            MonthlyDataDto usageLastTwelveMonths,
            MonthlyDataDto usageEarlier,
            MonthlyDataDto boughtLastTwelveMonths,
            MonthlyDataDto boughtEarlier,
            MonthlyDataDto soldLastTwelveMonths,
            MonthlyDataDto soldEarlier)
        {
            GenerationLastTwelveMonths = generationLastTwelveMonths;
            GenerationEarlier = generationEarlier;
            UsageLastTwelveMonths = usageLastTwelveMonths;
            UsageEarlier = usageEarlier;
            BoughtLastTwelveMonths = boughtLastTwelveMonths;
            BoughtEarlier = boughtEarlier;
            SoldLastTwelveMonths = soldLastTwelveMonths;
            SoldEarlier = soldEarlier;
        }

        public MonthlyDataDto GenerationLastTwelveMonths { get; }
        public MonthlyDataDto GenerationEarlier { get; }
        public MonthlyDataDto UsageLastTwelveMonths { get; }
        public MonthlyDataDto UsageEarlier { get; }
        public MonthlyDataDto BoughtLastTwelveMonths { get; }
        public MonthlyDataDto BoughtEarlier { get; }
        public MonthlyDataDto SoldLastTwelveMonths { get; }
        public MonthlyDataDto SoldEarlier { get; }
    }
}
