/*
 * Wraps a sequence of per-day site history records in one Data property, stored as given without a
 * null check.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class AppDashboardDailySiteHistoryContainerDto
    {
        public AppDashboardDailySiteHistoryContainerDto(
            IEnumerable<AppDashboardDailySiteHistoryDto> data)
        {
            Data = data;
        }

        public IEnumerable<AppDashboardDailySiteHistoryDto> Data { get; }
    }
}
