/*
 * Builds chart data for one site. It checks whether the user may use analysis, loads the site's
 * devices and aggregates them into a site overview, then derives a chart configuration from that
 * overview. It caps the requested date range and fetches status records for each device from two
 * storage repositories, in day-sized chunks. Devices are fetched concurrently in batches of at
 * most five. The records become chart points keyed by "System" and by each device serial number.
 * Both storage repositories are resolved once in the constructor and shared by every call.
 */
namespace Quanotia.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using NodaTime;
    using NodaTime.Text;

    using Quanotia.Contracts.Telemetry.SystemStatus;
    using Quanotia.Data;
    using Quanotia.Data.Models;
    using Quanotia.Data.Repositories;
    using Quanotia.Dashboard;
    using Quanotia.Extensions.Logging;
    using Quanotia.Utils;

    public class ChartService : IChartService
    {
        private readonly ISiteDashboardService                siteService;
        private readonly ISiteConfigurationAggregatorFactory  siteConfigurationAggregatorFactory;
        private readonly ILoggerService                       loggerService;
        private readonly IStorageServiceNoRawFactory          storageServiceNoRawFactory;
        /// <summary>
        /// Repository for the Azure platform. For each day chunk it is queried alongside
        /// tuyaStorage, and the results of both are merged per device.
        /// </summary>
        private readonly IStorageServiceNoRaw                 storage;
        private readonly IStorageServiceNoRaw                 tuyaStorage;
        private readonly IProductUserRepository               productUserRepository;

        public ChartService(
            ISiteDashboardService                siteService,
            ISiteConfigurationAggregatorFactory  siteConfigurationAggregatorFactory,
            ILoggerService                       loggerService,
            IStorageServiceNoRawFactory          storageServiceNoRawFactory,
            IProductUserRepository               productUserRepository
        ) {
            this.siteService = siteService ?? throw new ArgumentNullException(nameof(siteService));
            this.siteConfigurationAggregatorFactory = siteConfigurationAggregatorFactory ?? throw new ArgumentNullException(nameof(siteConfigurationAggregatorFactory));
            this.loggerService = loggerService ?? throw new ArgumentNullException(nameof(loggerService));
            this.storageServiceNoRawFactory = storageServiceNoRawFactory ?? throw new ArgumentNullException(nameof(storageServiceNoRawFactory));
            this.productUserRepository = productUserRepository ?? throw new ArgumentNullException(nameof(productUserRepository));

            // Both repositories are resolved here only once; the fetch path uses these two
            // instances, not the factory.
            this.storage = storageServiceNoRawFactory.GetStorageRepository(Quanotia.Data.Services.CloudPlatformType.Azure);
            this.tuyaStorage = storageServiceNoRawFactory.GetStorageRepository(Quanotia.Data.Services.CloudPlatformType.Tuya);
        }

        public async Task<ChartMetricConfiguration> GetChartConfigurationForSite(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken)
        {
            var userDetails = await this.productUserRepository.GetQuanotiaUserDetailsTrustedAsync(loggedInUserId).ConfigureAwait(false);
            
            // The check only rejects when both conditions hold, so any user type other than
            // HomeUser passes whatever its HasAnalysis value.
            if (userDetails.HasAnalysis == false && userDetails.UserType == UserType.HomeUser) 
            {
                throw new Exception("Analysis feature not available for current user: " + userDetails.UserId);
            }

            var siteDevices = await this.siteService.GetSiteDevicesAsync(publicSiteId, loggedInUserId, CancellationToken.None).ConfigureAwait(false);

            var siteAggregator = this.siteConfigurationAggregatorFactory.GetSiteAggregator(publicSiteId, siteDevices);

            var allAbout = siteAggregator.ProcessSiteOverview(publicSiteId, siteDevices);

            var chartConfig = this.ChartConfigFromSiteOverview(allAbout);

            return chartConfig;
        }

        public async Task<Dictionary<string, IEnumerable<ChartDataPoint>>> GetChartDataPointsForSite(
            ChartsSitePlotOptions plotOptions, 
            DateTimeZone timezone,
            int maxDaysDateRange, 
            string loggedInUserId, 
            long siteChartMaxLookAheadAllowanceInSec, 
            CancellationToken cancellationToken)
        {
            var userDetails = await this.productUserRepository.GetQuanotiaUserDetailsTrustedAsync(loggedInUserId).ConfigureAwait(false);
            
            if (userDetails.HasAnalysis == false && userDetails.UserType == UserType.HomeUser) 
            {
                throw new Exception("Analysis feature not available for current user: " + userDetails.UserId);
            }

            var siteDevices = await this.siteService.GetSiteDevicesAsync(plotOptions.SiteId, loggedInUserId, CancellationToken.None).ConfigureAwait(false);
            
            var siteAggregator = this.siteConfigurationAggregatorFactory.GetSiteAggregator(plotOptions.SiteId, siteDevices);

            var allAbout = siteAggregator.ProcessSiteOverview(plotOptions.SiteId, siteDevices);

            // Throws ArgumentException before any device data is fetched if either date string
            // does not match dd/MM/yyyy.
            var dateRange = GetStartAndEndDateEpoch(plotOptions.StartDate, plotOptions.EndDate, timezone);

            // The division is integer division, so it already truncates before the cast. With
            // maxDaysDateRange 30 and 4 devices it gives 30 / 5 = 6 days per call. With 40 devices
            // it gives 0, which the next line raises to 1.
            var restrictedMaxDaysDateRange = (int)Math.Floor((decimal)(maxDaysDateRange / (siteDevices.Count() + 1)));
            restrictedMaxDaysDateRange = restrictedMaxDaysDateRange != 0 ? restrictedMaxDaysDateRange : 1;

            // After the zero replacement this is false only when maxDaysDateRange is negative
            // enough to give a negative quotient; in that case no cap is applied.
            if (restrictedMaxDaysDateRange >= 0)
            {
                const int secondsInDay = 86400;
                var maxNumSecondsInRange = secondsInDay * restrictedMaxDaysDateRange;
                // A range of 10 days (864000 s) with a 6-day cap (518400 s) gets endEpoch =
                // startEpoch + 518400. Ranges that are empty or reversed are left unchanged.
                if (dateRange.endEpoch > dateRange.startEpoch)
                {
                    // cap the number of days the client can request per call
                    if ((dateRange.endEpoch - dateRange.startEpoch) >= maxNumSecondsInRange)
                    {
                        dateRange.endEpoch = dateRange.startEpoch + maxNumSecondsInRange;
                    }
                }
            }

            // May be null when the overview has no dashboard data. The null is passed through to
            // every ChartDataPoint.
            var chartConfig = this.ChartConfigFromSiteOverview(allAbout);

            List<ProductWithChartData> siteProductData = await this.GetProductWithChartDataTrustedInParallelAsync(chartConfig, siteDevices, dateRange.startEpoch, dateRange.endEpoch);

            // calculated site date
            var siteDataPoints = siteAggregator.ProcessChartData(plotOptions.SiteId, siteProductData, dateRange.startEpoch, dateRange.endEpoch, siteChartMaxLookAheadAllowanceInSec);

            var dataPoints = new Dictionary<string, IEnumerable<ChartDataPoint>>() {
                { "System", siteDataPoints }
            };

            foreach (var productData in siteProductData)
            {
                // Dictionary.Add throws if two devices share a serial number or if a serial number
                // equals "System".
                dataPoints.Add(productData.BaseAboutDevice.SerialNumber, productData.ChartData);
            }

            return dataPoints;
        }

        // the "Trusted" part means we're assuming the authentication has been checked upstream
        public async Task<List<ProductWithChartData>> GetProductWithChartDataTrustedInParallelAsync(ChartMetricConfiguration chartConfig, IEnumerable<AllAboutDevice> devices, long startEpoch, long endEpoch)
        {
            // Up to five devices are fetched in a single concurrent call. Larger sites are split
            // into groups that are awaited one after another, so at most five devices have
            // requests in flight at once.
            const int batchSizeLimit = 5;
            List<ProductWithChartData> siteProductData = new List<ProductWithChartData>();

            // exit early
            if (devices.Count() <= batchSizeLimit)
            {
                siteProductData = await this.GetSiteProductData(chartConfig, devices, startEpoch, endEpoch);
                return siteProductData;
            }

            var groupedDevices = devices.MakeGroupsOf(batchSizeLimit);
            foreach (var batch in groupedDevices)
            {
                // since this is parallelized, batch the requests instead of doing them all in parallel
                var results = await this.GetSiteProductData(chartConfig, batch, startEpoch, endEpoch);
                // Results are appended in group order, and each group keeps its device order, so
                // the list follows the input device order.
                siteProductData.AddRange(results);
            }
            
            return siteProductData;
        }

        // the "Trusted" part means we're assuming the authentication has been checked upstream
        public async Task<List<ProductWithChartData>> GetSiteProductData(ChartMetricConfiguration chartConfig, IEnumerable<AllAboutDevice> devices, long startEpoch, long endEpoch)
        {
            // Every device in the given sequence is started at once. Task.WhenAll returns results
            // in the same order as the input tasks.
            var tasks = devices.Select(async siteDevice => await this.GetProductWithChartDataTrustedAsync(chartConfig, siteDevice, startEpoch, endEpoch));
            var siteProductData = await Task.WhenAll(tasks).ConfigureAwait(false);
            return siteProductData.ToList();
        }

        // the "Trusted" part means we're assuming the authentication has been checked upstream
        public async Task<ProductWithChartData> GetProductWithChartDataTrustedAsync(ChartMetricConfiguration chartConfig, AllAboutDevice device, long startEpoch, long endEpoch)
        {
            // Process dates in 24 hour chunks to avoid large requests to DB
            IEnumerable<SystemStatus> systemStatuses;
            try
            {
                var secondsInDay = 86400;
                List<Task<List<SystemStatus>>> tasks = new List<Task<List<SystemStatus>>>();
                
                // Walks the range in 86400-second steps starting one second before startEpoch.
                // With startEpoch 1000 and endEpoch 200000 the chunks are 999–87399, 87399–173799
                // and 173799–200000, where the last end is clamped. That makes three chunks and
                // six requests. When endEpoch equals startEpoch, a single chunk is issued.
                for (var date = startEpoch-1; date <= endEpoch-1; date += secondsInDay)
                {
                    var end = date + secondsInDay;

                    if (endEpoch < end)
                    {
                        end = endEpoch;
                    }

                    // queue up all the product storage requests
                    tasks.Add(this.tuyaStorage.GetDataInRangeAsync(device.SerialNumber, date, end));
                    // Each chunk queries both repositories, so a device issues two requests per
                    // day of range.
                    tasks.Add(this.storage.GetDataInRangeAsync(device.SerialNumber, date, end));
                }
                
                // If any single request faults, WhenAll throws. The catch below logs the serial
                // number and range, then rethrows with the original stack.
                var result = await Task.WhenAll(tasks.ToArray());

                // Merges the records from both repositories and all chunks into one sequence
                // ordered by Epoch. OrderBy is stable and deferred.
                systemStatuses = result.SelectMany(r => r).OrderBy(s => s.Epoch);
            }
            catch (Exception ex)
            {
                this.loggerService.TrackException(ex, $"Failed fetching chart data for {device.SerialNumber} between {startEpoch} and {endEpoch}.");
                throw;
            }

            // Deferred projection, so each ChartDataPoint is rebuilt every time the sequence is
            // enumerated.
            var chartDataPoints = systemStatuses.Select(s => new ChartDataPoint(s, chartConfig));

            // The installation date is taken from the device's FirstSiteDeviceDto.
            return new ProductWithChartData(device, device.FirstSiteDeviceDto.InstallationDateUtc, chartDataPoints);
        }

        public static (long startEpoch, long endEpoch) GetStartAndEndDateEpoch(string startDate, string endDate, DateTimeZone timezone)
        {
            // The pattern has no time fields, so parsed values sit at local midnight. Both strings
            // are parsed before either result is checked, and a bad startDate is reported first.
            var pattern = LocalDateTimePattern.CreateWithInvariantCulture("dd/MM/yyyy");
            var startLdtParse = pattern.Parse(startDate);
            var endLdtParse = pattern.Parse(endDate);

            if (!startLdtParse.Success)
            {
                throw new ArgumentException("Invalid startDate startDate=" + startDate, startLdtParse.Exception);
            }

            if (!endLdtParse.Success)
            {
                throw new ArgumentException("Invalid endDate endDate=" + endDate, endLdtParse.Exception);
            }

            var startLdt = startLdtParse.Value;
            // An end date of midnight becomes 23:59:59.999 of the same day. ToUnixTimeSeconds then
            // truncates this to the last whole second, 86399 seconds after that local midnight on
            // a 24-hour day.
            var endLdt = endLdtParse.Value.PlusDays(1).Minus(Period.FromMilliseconds(1)); // set the last millisecond of that day, else we round off 1 day in the query results
            // Lenient mapping never throws for daylight-saving transitions. A local time that
            // falls in a gap is shifted forward, and an ambiguous time resolves to the earlier of
            // its two instants.
            var startZdt = startLdt.InZoneLeniently(timezone);
            var endZdt = endLdt.InZoneLeniently(timezone);

            var startEpoch = startZdt.ToInstant().ToUnixTimeSeconds();
            var endEpoch = endZdt.ToInstant().ToUnixTimeSeconds();

            return (startEpoch, endEpoch);
        }

        private ChartMetricConfiguration ChartConfigFromSiteOverview(AllAboutSiteOverview siteOverview)
        {
            // A null overview or one without dashboard data yields a null configuration instead of
            // an exception.
            if (siteOverview?.DataForDashboard == null)
            {
                return null;
            }
            else
            {
                var timeZone = siteOverview.DataForDashboard.TimeZone;
                var hasBatteries = siteOverview.HasBatteries;
                var hasSolar = siteOverview.HasSolar;

                // Carries the site time zone and the battery and solar flags that each
                // ChartDataPoint is built with.
                return new ChartMetricConfiguration(timezone: timeZone, hasBattery: hasBatteries, hasSolar: hasSolar);
            }            
        }
    }
}
