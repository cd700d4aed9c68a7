/*
 * Splits each of four daily metrics (usage, generation, bought and sold) into this week's series
 * and the week before's. Each series is a PowerUsageHistoryDto stored as passed.
 */
namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Daily history per metric, each as this week with today and the complete week before it.
    /// </summary>
    public class AppDashboardSiteHistoryDto
    {
        /// <summary>
        /// Every argument has the same type, so a misordered call still compiles. The order here is
        /// usage, generation, bought, sold, each this week then the week before, unlike the monthly
        /// history's generation-first order.
        /// </summary>
        public AppDashboardSiteHistoryDto(
            PowerUsageHistoryDto usageThisWeek,
            PowerUsageHistoryDto usageWeekBefore,
            PowerUsageHistoryDto generationThisWeek,
            PowerUsageHistoryDto generationWeekBefore,
            PowerUsageHistoryDto boughtThisWeek,
            PowerUsageHistoryDto boughtWeekBefore,
            PowerUsageHistoryDto soldThisWeek,
            PowerUsageHistoryDto soldWeekBefore)
        {
            UsageThisWeek = usageThisWeek;
            UsageWeekBefore = usageWeekBefore;
            GenerationThisWeek = generationThisWeek;
            GenerationWeekBefore = generationWeekBefore;
            BoughtThisWeek = boughtThisWeek;
            BoughtWeekBefore = boughtWeekBefore;
            SoldThisWeek = soldThisWeek;
            SoldWeekBefore = soldWeekBefore;
        }

        public PowerUsageHistoryDto UsageThisWeek { get; }
        public PowerUsageHistoryDto UsageWeekBefore { get; }
        public PowerUsageHistoryDto GenerationThisWeek { get; }
        public PowerUsageHistoryDto GenerationWeekBefore { get; }
        public PowerUsageHistoryDto BoughtThisWeek { get; }
        public PowerUsageHistoryDto BoughtWeekBefore { get; }
        public PowerUsageHistoryDto SoldThisWeek { get; }
        public PowerUsageHistoryDto SoldWeekBefore { get; }
    }
}
