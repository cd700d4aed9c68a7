/*
 * Reads inverter dashboard data for a logged-in user by combining the product, site, specification
 * and telemetry repositories. Several methods pass the serial number and user id straight to a
 * single repository call. The site-products method collects a site's products and battery details,
 * then marks the requested serial as selected. It returns an empty result on blank input, on no
 * data, or on any exception. The seven-day history builds device details, fetches daily totals and
 * runs the device through a site configuration aggregator before a helper combines them. The
 * renewable gauge resolves the site and its local date before querying the gauge.
 */
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Product;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Extensions;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    /// <summary>
    /// DB Access for All Dashboards of the Inverters.
    /// </summary>
    public class InverterDashboardV3Service : IInverterDashboardV3Service
    {
        private readonly IProductDbRepository productDbRepository;
        private readonly ISiteRepository siteRepository;
        private readonly ISpecificationRepository specificationRepository;
        private readonly IClock clock;
        private readonly Data.TelemetryRepository.ITelemetryRepository telemetryRepository;
        private readonly ISiteConfigurationAggregatorFactory siteConfigurationAggregatorFactory;
        private readonly ILoggerService loggerService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productDbRepository">Product repo</param>
        /// <param name="specificationRepository">Specification repo</param>
        /// <param name="siteRepository">Site repo</param>
        /// <param name="clock">time</param>
        /// <param name="telemetryRepository">telemetry repo</param>
        /// <param name="siteConfigurationAggregatorFactory">site aggregator factory</param>
        /// <param name="loggerService">logger</param>
        /// <exception cref="ArgumentNullException">Thrown when a dependency is null.</exception>
        public InverterDashboardV3Service(IProductDbRepository productDbRepository,
                                        ISiteRepository siteRepository,
                                        ISpecificationRepository specificationRepository,
                                        IClock clock,
                                        Data.TelemetryRepository.ITelemetryRepository telemetryRepository,
                                        ISiteConfigurationAggregatorFactory siteConfigurationAggregatorFactory,
                                        ILoggerService loggerService)
        {
            // Each dependency is null-checked here, so the methods below use these fields without
            // further checks; the thrown ArgumentNullException names the missing parameter.
            this.productDbRepository = productDbRepository ?? throw new ArgumentNullException(nameof(productDbRepository));
            this.siteRepository = siteRepository ?? throw new ArgumentNullException(nameof(siteRepository));
            this.specificationRepository = specificationRepository ?? throw new ArgumentNullException(nameof(specificationRepository));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.telemetryRepository = telemetryRepository ?? throw new ArgumentNullException(nameof(telemetryRepository));
            this.siteConfigurationAggregatorFactory = siteConfigurationAggregatorFactory ?? throw new ArgumentNullException(nameof(siteConfigurationAggregatorFactory));
            this.loggerService = loggerService ?? throw new ArgumentNullException(nameof(loggerService));
        }

        /// <summary>
        /// Get product when offline.
        /// </summary>
        /// <param name="loggedInUserId">user</param>
        /// <param name="serialNumber">Inverter SN</param>
        public async Task<ProductInfoLightVM> GetProductOfflineInverterAsync(string loggedInUserId, string serialNumber)
        {
            // The model and display name come from the specification store, so this works without
            // any telemetry from the device.
            var (model, name) = await specificationRepository.GetDisplayName(serialNumber, loggedInUserId);
            // IsOnline is always false here, whatever the device's real state, since this view is
            // only built for the offline case.
            var product = new ProductInfoLightVM
            {
                Number = serialNumber,
                Model = model,
                ModelName = name,
                IsOnline = false
            };
            return product;
        }

        /// <summary>
        /// Gets the summary of a product.
        /// </summary>
        /// <param name="serialNumber">device id</param>
        /// <param name="userId">logged in user</param>
        /// <returns>summary of the product.</returns>
        public async Task<ProductInfoLight?> GetProductAsync(string serialNumber, string userId)
        {
            // Passes the repository result through unchanged, including null when the repository
            // returns null.
            return await productDbRepository.GetQuanotiaProductAsync(serialNumber, userId).ConfigureAwait(false);
        }

        /// <summary>
        /// Get site products for a product.
        /// </summary>
        /// <param name="serialNumber">product serial number.</param>
        /// <param name="userId">logged in user.</param>
        /// <returns>All Site products for a product.</returns>
        public async Task<SiteProducts> GetSiteProductsForProductWithSiteAsync(string serialNumber, string userId)
        {
            // Blank input returns an empty SiteProducts without touching the repository.
            if (string.IsNullOrWhiteSpace(serialNumber) || string.IsNullOrWhiteSpace(userId))
                return new SiteProducts();

            // Any exception below is logged and turned into an empty SiteProducts. This includes
            // the selection step failing because no built product has Name equal to the serial
            // number.
            try
            {
                List<SiteProductInformation> products =
                    await siteRepository.GetSiteProductsForSnAsync(serialNumber, userId).ConfigureAwait(false);
                
                // A null or empty list also yields an empty result, so First() below is only
                // reached with at least one product.
                if (products == null || products.Count == 0)
                    return new SiteProducts();

                // The site of the first returned product is used for the battery lookup and,
                // below, as the site name; the other products' SiteId values are not consulted.
                List<BatteryInverterInformationDto> batteryInfos =
                    await siteRepository.GetBatteryInfo(userId, products.First().SiteId).ConfigureAwait(false);

                // Helper.BuildSiteProducts merges the products with the battery details. The site
                // entry itself starts unselected, and only the matching product is marked selected
                // afterwards.
                var result = new SiteProducts
                {
                    Site = new SiteProduct
                    {
                        Name = products.First().SiteId,
                        IsSelected = false
                    },
                    Products = Helper.BuildSiteProducts(products, batteryInfos)
                };

                // Mark current serial as selected
                result.Products.First(p => p.Name == serialNumber).IsSelected = true;

                return result;
            }
            catch (Exception ex)
            {
                loggerService.TrackException(ex);
                return new SiteProducts();
            }
        }

        /// <summary>
        /// Get a 7 day history.
        /// </summary>
        /// <param name="serialNumber">Inverter serial number</param>
        /// <param name="loggedInUserId">The user id that is logged in</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>the data</returns>
        public async Task<SystemHistoryDto?> GetProduct7DayHistoryAsync(string serialNumber, string loggedInUserId, CancellationToken cancellationToken = default)
        {
            // Fourteen daily totals are fetched, twice the 7 days passed to the history builder at
            // the end.
            const int twiceDays = 7 * 2;
            // Device details must be resolved first, because the totals query uses the serial
            // number and today's local date that they provide.
            var device = await productDbRepository.GetDeviceInfoForAppDashboardAsync(loggedInUserId, serialNumber, cancellationToken).ConfigureAwait(false);
            var allAboutDevice = await Helper.GetDeviceDetails(device, loggedInUserId
                , specificationRepository, productDbRepository, clock, telemetryRepository, cancellationToken).ConfigureAwait(false);
            IReadOnlyList<TotalsDto> rawDailyTotals = await productDbRepository.GetNDayTotalsDtoTrustedAsync(allAboutDevice.SerialNumber, allAboutDevice.TodaysDateInLocalTime, twiceDays, cancellationToken)
                .ConfigureAwait(false);
            var publicSiteId = string.Empty;
            // The single device is wrapped in a one-item list, so the aggregator treats it as the
            // whole site.
            var siteDevices = new List<AllAboutDevice> { allAboutDevice };
            var siteConfigurationAggregator = siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);
            // The site overview from the aggregator is combined with the raw totals by the helper.
            var aboutSite = siteConfigurationAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

            return Helper.GetSiteSystemHistoryFromTotalsDto(aboutSite,rawDailyTotals , 7);
        }
        
        /// <summary>
        /// Get History data for renewable gauge
        /// </summary>
        /// <param name="serialNumber">Inverter serial number</param>
        /// <param name="loggedInUserId">The user id that is logged in</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>data for renewable gauge</returns>
        public async Task<RenewableGaugeDto?> GetRenewableGaugeAsync(string serialNumber, string loggedInUserId, CancellationToken cancellationToken = default)
        {
            var installationSpec = await specificationRepository.GetInstallationSpecAsync(loggedInUserId, serialNumber);
            // Devices in AC-coupled mode get no gauge, and this returns null before any site
            // lookup is made.
            if (installationSpec.IsInAcCoupledMode)
                return null;
            // The three calls are ordered because each needs the previous result: serial number to
            // public site id, site id to the site's local date, and date to the gauge query.
            var publicSiteId = await siteRepository.GetPublicSiteIdAsync(loggedInUserId, serialNumber, cancellationToken).ConfigureAwait(false);
            var localSiteTime = await siteRepository.GetLocalDateAtSiteAsync(loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);
            var gauge = await productDbRepository.GetRenewableGaugeTrustedAsync(serialNumber, localSiteTime, cancellationToken).ConfigureAwait(false);
            return gauge;
        }
    }
}
