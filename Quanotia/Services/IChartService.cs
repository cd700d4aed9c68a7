/*
 * Declares asynchronous reads of a site's chart metric configuration and its chart data points,
 * each made for a logged-in user and cancellable.
 */
using Quanotia.Data.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Data;

namespace Quanotia.Services
{
    public interface IChartService
    {
        Task<ChartMetricConfiguration> GetChartConfigurationForSite(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken);

        /// <summary>
        /// Results are keyed by string, each key mapping to a sequence of points; the caller
        /// supplies the time zone, day-range cap and look-ahead allowance in seconds.
        /// </summary>
        Task<Dictionary<string, IEnumerable<ChartDataPoint>>> GetChartDataPointsForSite(ChartsSitePlotOptions plotOptions, NodaTime.DateTimeZone timezone, int maxDaysDateRange, string loggedInUserId, long siteChartMaxLookAheadAllowanceInSec, CancellationToken cancellationToken);
    }
}
