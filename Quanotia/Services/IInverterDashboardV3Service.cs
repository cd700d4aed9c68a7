/*
 * Declares per-inverter dashboard queries keyed by serial number, all asynchronous: seven-day
 * history, site products, offline and light product info, and a renewable gauge.
 */
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Product;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    public interface IInverterDashboardV3Service
    {
        Task<SystemHistoryDto> GetProduct7DayHistoryAsync(string serialNumber, string loggedInUserId, CancellationToken cancellationToken = default);
        Task<SiteProducts> GetSiteProductsForProductWithSiteAsync(string serialNumber, string userId);
        /// <summary>
        /// Unlike its neighbours, this takes the user ID before the serial number, so positional
        /// string arguments must follow that order.
        /// </summary>
        Task<ProductInfoLightVM> GetProductOfflineInverterAsync(string loggedInUserId, string serialNumber);
        Task<ProductInfoLight> GetProductAsync(string serialNumber, string userId);
        Task<RenewableGaugeDto> GetRenewableGaugeAsync(string serialNumber, string loggedInUserId, CancellationToken cancellationToken = default);
    }
}
