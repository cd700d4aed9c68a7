/*
 * Contract for app data: version info per product and OS type, dashboard banners, and product
 * forecast reports with their feedback. Every method accepts a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    public interface INewFmsDbRepository
    {
        Task<AppVersionManagerDto> GetAppVersionAsync(string product, string osType, CancellationToken cancellationToken);
        Task<AppDashboardBannersDto> GetBannersAsync(CancellationToken cancellationToken);
        Task<ProductForecastHistoryReportDto> GetLatestProductForecastReportAsync(string siteId, string productOwnerId, CancellationToken cancellationToken);
        Task<ProductForecastHistoryReportDto> GetProductForecastReportByIdAsync(Guid id, CancellationToken cancellationToken);
        Task UpdateProductForecastReportFeedbackAsync(Guid id, int? feedbackType, string feedbackContent, CancellationToken cancellationToken);
        /// <summary>
        /// Reports are read one page at a time by page and page size and come back as a read-only
        /// list.
        /// </summary>
        Task<IReadOnlyList<ProductForecastHistoryReportDto>> GetProductForecastReportsAsync(string siteId, string productOwnerId, int page, int pageSize, CancellationToken cancellationToken);
    }
}
