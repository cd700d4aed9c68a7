using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    /// <summary>
    /// Rows of the live debug view, in the order they were added: devices, the aggregator, then
    /// the site rows or an error row.
    /// </summary>
    public class AppDashboardDebugLiveSiteInfoContainerDto
    {
        public List<AppDashboardDebugLiveSiteInfoDto> Data { get; } = new List<AppDashboardDebugLiveSiteInfoDto>();
    }
}
