using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class AppDashboardMonthlyReportContainerDto
    {
        /// <summary>
        /// Stores the given sequence as-is; null means the site has no load-contributor data.
        /// </summary>
        public AppDashboardMonthlyReportContainerDto(IEnumerable<AppDashboardMonthlyReportDto> data)
        {
            Data = data;
        }

        public IEnumerable<AppDashboardMonthlyReportDto> Data { get; }
    }
}
