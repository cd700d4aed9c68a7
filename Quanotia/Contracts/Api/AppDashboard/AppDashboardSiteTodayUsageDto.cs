using Quanotia.Units;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Today's site totals; all four are null when there is no totals row for today.
    /// </summary>
    public class AppDashboardSiteTodayUsageDto
    {
        public AppDashboardSiteTodayUsageDto(WattHour? usage, WattHour? generation, WattHour? bought, WattHour? sold)
        {
            Usage = usage;
            Generation = generation;
            Bought = bought;
            Sold = sold;
        }

        public WattHour? Usage { get; }
        public WattHour? Generation { get; }
        public WattHour? Bought { get; }
        public WattHour? Sold { get; }
    }
}
