/*
 * Drives the dashboard, chart, device-settings, envelope-acknowledgment, subscription and
 * site-coordinator services against in-memory repositories, a settable clock, a recording logger,
 * a storage and a hub. Each test sets public fields on these objects, calls a service, then
 * asserts on the result and on what the objects recorded. SiteFixture and SettingsFixture wire one
 * set of these objects into a service and build a new service on every Service access, so field
 * changes made between calls are seen. The storage and hub classes act as factories whose
 * per-platform views write into the lists of the root object, so one list shows every platform's
 * calls. Interface members that no test path needs throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Dashboard;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Metrics;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.Dashboard;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Models.OperatingEnvelope;
using Quanotia.Data.Repositories;
using Quanotia.Data.Services;
using Quanotia.Data.TelemetryRepository;
using Quanotia.Extensions.Logging;
using Quanotia.Services;
using Quanotia.Services.SiteOverview;
using Quanotia.Subscriptions;
using Quanotia.Units;
using Xunit;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using RossTelemetry = Quanotia.Contracts.Telemetry.RossTelemetry;

namespace Quanotia.Tests
{
    // Part 008: the services. Repositories, storage, hubs and loggers are handed in by the
    // library's caller; the fakes below stand in for them, answer from what a test puts in them
    // and keep what the services write.
    public class QuanotiaServicesTests
    {
        /// <summary>
        /// Caller id passed to the service calls. Users and ProductUsers carry the same value, so
        /// lookups by user land on them.
        /// </summary>
        private const string User = "user-1";
        /// <summary>
        /// Public site id. SiteRepo returns it for any serial number, so every service call that
        /// starts from a product ends on this site.
        /// </summary>
        private const string SiteId = "SITE-1";
        /// <summary>
        /// Windows time-zone id written into each device row and each status. The fixture's own
        /// local date comes from the IANA zone Australia/Sydney instead.
        /// </summary>
        private const string Tz = "AUS Eastern Standard Time";
        /// <summary>
        /// Current time truncated to whole seconds. The tick count is integer-divided by
        /// TicksPerSecond and multiplied back, so 12:00:00.7 becomes 12:00:00. It is set once, when
        /// the class is first used, so dates derived from it follow the real calendar day of the
        /// run.
        /// </summary>
        private static readonly DateTime NowUtc = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);

        // ---------------------------------------------------------------- fakes

        internal class Logger : ILoggerService
        {
            /// <summary>
            /// Collects only the messages passed to the dictionary overload of Error, in call
            /// order. Every other logging method discards its input.
            /// </summary>
            public readonly List<string> Lines = new();
            /// <summary>
            /// Collects exceptions from the dictionary overload of TrackException only. The
            /// CommonLoggingProperties and object overloads record nothing.
            /// </summary>
            public readonly List<Exception> Exceptions = new();
            /// <summary>
            /// Name and properties object of each TrackMetric(name, value, properties) call. The
            /// value is dropped, and tests compare the properties object directly, for example
            /// against a SubscriptionState.
            /// </summary>
            public readonly List<(string Name, object Properties)> Metrics = new();
            public IDictionary<string, string> Properties { get; } = new Dictionary<string, string>();
            public void Flush() { }
            public void Dispose() { }
            public void Debug(string message, CommonLoggingProperties properties) { }
            public void Debug(string message, IDictionary<string, string> properties = null) { }
            public void Info(string message, CommonLoggingProperties properties) { }
            public void Info(string message, IDictionary<string, string> properties = null) { }
            public void Warning(string message, CommonLoggingProperties properties) { }
            public void Warning(string message, IDictionary<string, string> properties = null) { }
            public void Error(string message, CommonLoggingProperties properties) { }
            public void Error(string message, IDictionary<string, string> properties = null) => Lines.Add(message);
            public void Critical(string message, CommonLoggingProperties properties) { }
            public void Critical(string message, IDictionary<string, string> properties = null) { }
            public void Log(string message, LogSeverityLevel level, CommonLoggingProperties properties) { }
            public void Log(string message, LogSeverityLevel level, IDictionary<string, string> properties = null) { }
            public void TrackEvent(string eventName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null) { }
            public void TrackException(Exception exception, CommonLoggingProperties properties, IDictionary<string, double> metrics = null) { }
            public void TrackException(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null) => Exceptions.Add(exception);
            public void TrackException(Exception exception, object properties, IDictionary<string, double> metrics = null) { }
            public void TrackMetric(string metricName, double metric, object properties = null) => Metrics.Add((metricName, properties));
            public void TrackMetric(MetricTelemetry mt) { }
            public void TrackTrace(string message, LogSeverityLevel severityLevel, IDictionary<string, string> properties) { }
            public void TrackTrace(string message, IDictionary<string, string> properties = null) { }
            public void TrackTrace(string message, LogSeverityLevel severityLevel) { }
            public void TrackDependency(string dependencyTypeName, string target, string dependencyName, string data, DateTimeOffset startTime, TimeSpan duration, string resultCode, bool success) { }
        }

        internal class Clock : IClock
        {
            /// <summary>
            /// Mutable field, so a test can move the instant with an object initializer. It starts
            /// at NowUtc.
            /// </summary>
            public Instant Now = Instant.FromDateTimeUtc(NowUtc);
            public Instant GetCurrentInstant() => Now;
        }

        /// <summary>
        /// Product repository that answers from its public fields. Members implemented only through
        /// the interface name are ones no test path expects, and each of them throws.
        /// </summary>
        internal class ProductDb : IProductDbRepository
        {
            /// <summary>
            /// 5000 watts, formed by multiplying the unit value.
            /// </summary>
            public Watt PvSize = 5000 * Watt.Unit;
            /// <summary>
            /// Daily totals per serial number. Both totals readers below filter these rows by date.
            /// </summary>
            public readonly Dictionary<string, List<TotalsDto>> Totals = new();
            /// <summary>
            /// Daily cache rows per serial number. They are returned whole for any requested
            /// window, so the window filtering seen in the gauge tests is done by the service.
            /// </summary>
            public readonly Dictionary<string, List<ProductDailyCacheModel>> DailyCaches = new();
            public readonly Dictionary<string, List<MonthlySiteDataDto>> Monthly = new();
            /// <summary>
            /// Serial, query start and end of every monthly query. A test reads these to check
            /// which dates the service chose.
            /// </summary>
            public readonly List<(string SerialNumber, LocalDate StartQuery, LocalDate End)> MonthlyQueries = new();
            public readonly Dictionary<string, SiteDeviceDto> DeviceInfo = new();
            public ProductInfoLight Product;
            public RenewableGaugeDto Gauge;
            /// <summary>
            /// Access answer for every user and serial. The settings tests flip it to check the
            /// refusal path.
            /// </summary>
            public bool HasAccess = true;
            public List<SiteCoordinatorData> CoordinatorData = new();
            public List<InverterRoleSiteId> RoleSiteIds = new();
            public SiteCoordinatorConfiguration SavedCoordinators;
            public List<DailySiteDataBigDto> DailySiteData;
            public string SavedMeterCheck;

            public Task<Watt> GetPVSizeAsync(string serialNumber) => Task.FromResult(PvSize);
            public Task<Watt> GetPVSize(string serialNumber) => Task.FromResult(PvSize);
            /// <summary>
            /// Returns the DailySiteData list for any user, serial or dates. It is null until a
            /// test sets it.
            /// </summary>
            public Task<IReadOnlyList<DailySiteDataBigDto>> GetDailySiteDataAsync(string userId, string serialNumber, LocalDate startLocal, LocalDate endLocal, CancellationToken cancellationToken) => Task.FromResult<IReadOnlyList<DailySiteDataBigDto>>(DailySiteData);
            /// <summary>
            /// Stores the result and also returns it as the task value.
            /// </summary>
            public Task SetLatestMeterCheckResultTrustedAsync(string serialNumber, string result) => Task.FromResult(SavedMeterCheck = result);
            /// <summary>
            /// Picks the first row whose Date equals the given day. A serial with no list gives
            /// null, not an empty row.
            /// </summary>
            public Task<TotalsDto> GetTodayTotalsDtoTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken = default)
                => Task.FromResult(Totals.GetValueOrDefault(serialNumber)?.FirstOrDefault(t => t.Date == todayInSiteLocalTime));
            /// <summary>
            /// Keeps dates in the window (today minus days, today]. With days 7 and today the 10th
            /// it keeps the 4th through the 10th, seven dates. An unknown serial gives an empty
            /// list.
            /// </summary>
            public Task<IReadOnlyList<TotalsDto>> GetNDayTotalsDtoTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken = default)
                => Task.FromResult<IReadOnlyList<TotalsDto>>(Totals.GetValueOrDefault(serialNumber)?.Where(t => t.Date <= todayInSiteLocalTime && t.Date > todayInSiteLocalTime.PlusDays(-days)).ToList() ?? new List<TotalsDto>());
            public Task<IReadOnlyList<ProductDailyCacheModel>> GetNDayProductDailyCacheTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken = default)
                => Task.FromResult<IReadOnlyList<ProductDailyCacheModel>>(DailyCaches.GetValueOrDefault(serialNumber) ?? new List<ProductDailyCacheModel>());
            /// <summary>
            /// Records the query first, then returns every stored month for the serial whatever the
            /// range or padding flag.
            /// </summary>
            public Task<IReadOnlyList<MonthlySiteDataDto>> GetMonthlySiteDataAsync(string userId, string serialNumber, LocalDate startDataLocal, LocalDate startQueryLocal, LocalDate endLocal, bool withPadding, CancellationToken cancellationToken)
            {
                MonthlyQueries.Add((serialNumber, startQueryLocal, endLocal));
                return Task.FromResult<IReadOnlyList<MonthlySiteDataDto>>(Monthly.GetValueOrDefault(serialNumber) ?? new List<MonthlySiteDataDto>());
            }
            /// <summary>
            /// Indexing the dictionary makes an unregistered serial throw KeyNotFoundException.
            /// SiteFixture.Add registers each device here to avoid that.
            /// </summary>
            public Task<SiteDeviceDto> GetDeviceInfoForAppDashboardAsync(string loggedInUserId, string serialNumber, CancellationToken cancellationToken = default) => Task.FromResult(DeviceInfo[serialNumber]);
            public Task<ProductInfoLight> GetQuanotiaProductAsync(string serialNumber, string userId) => Task.FromResult(Product);
            public Task<RenewableGaugeDto> GetRenewableGaugeTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken = default) => Task.FromResult(Gauge);
            public Task<bool> HasProductAccessAsync(string userId, string serialNumber, CancellationToken cancellationToken = default) => Task.FromResult(HasAccess);
            public Task<IEnumerable<SiteCoordinatorData>> GetSiteCoordinatorDataBySiteAsync(string siteId, string loggedInUserId) => Task.FromResult<IEnumerable<SiteCoordinatorData>>(CoordinatorData);
            /// <summary>
            /// Keeps the configuration the service saved and hands the same object back, which lets
            /// a test compare by reference.
            /// </summary>
            public Task<SiteCoordinatorConfiguration> SetSiteCoordinatorDataAsync(SiteCoordinatorConfiguration siteData) => Task.FromResult(SavedCoordinators = siteData);
            /// <summary>
            /// Returns RoleSiteIds whatever site data is passed, so the coordinator tests control
            /// stored roles through that list.
            /// </summary>
            public Task<List<InverterRoleSiteId>> GetSiteInforByProductNoPermissionCheckAsync(List<SetSiteCoordinatorDataInDto> siteData) => Task.FromResult(RoleSiteIds);
            Task<List<string>> IProductDbRepository.GetAccessibleSerialNumbersAsync(string userId, int page, int pageSize) => throw new NotImplementedException();
            Task<UserType> IProductDbRepository.GetUserTypeTrustedAsync(string userId) => throw new NotImplementedException();
            Task<bool> IProductDbRepository.IsSupportUserAsync(string userId) => throw new NotImplementedException();
            Task<bool> IProductDbRepository.IsNonSupportUserAsync(string userId) => throw new NotImplementedException();
            Task<List<SiteTelemetryDto>> IProductDbRepository.GetActiveSitesAsync(int page, int pageSize) => throw new NotImplementedException();
            Task IProductDbRepository.AddUpdateLatestTelemetryAsync(List<SiteTelemetryDto> data) => throw new NotImplementedException();
            Task<SupportPortalNotesViewModel> IProductDbRepository.GetSupportNotesAsync(string loggedInUserId, string serialNumber) => throw new NotImplementedException();
            Task IProductDbRepository.SetSupportNotesAsync(string loggedInUserId, string serialNumber, SupportPortalNotesViewModel supportNotes) => throw new NotImplementedException();
            Task IProductDbRepository.TransferProductOwnershipAsync(string loggedInUserId, string serialNumber, string newOwnerUserId) => throw new NotImplementedException();
            Task IProductDbRepository.AddUpdateLatestDeviceVersionAsync(List<DeviceTwinInfo> reportedInfo) => throw new NotImplementedException();
            Task<ProductDeleteCheckDetails> IProductDbRepository.GetProductDetailsForDeleteCheckTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task IProductDbRepository.DeleteInverterTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<List<ProductEvent>> IProductDbRepository.GetProductEventsAsync(string serialNumber, ProductEventTypeCodes typeCode) => throw new NotImplementedException();
            Task<global::Cloud.Entities.EntityHelpers.ElectricalConfiguration> IProductDbRepository.GetElectricalConfigurationRoss1Async(string loggedInUserId, string serialNumber) => throw new NotImplementedException();
            Task<ProductAccessOverview> IProductDbRepository.GetProductAccessCountAndFirstProductAsync(string userId) => throw new NotImplementedException();
            Task<List<ProductInfo>> IProductDbRepository.GetQuanotiaProductsAsync(string userId) => throw new NotImplementedException();
            Task<TimeZoneInfoModel> IProductDbRepository.GetTimeZoneInfoAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<IEnumerable<LoadTypeDefinitionModel>> IProductDbRepository.GetLoadTypeDefinitionsAsync() => throw new NotImplementedException();
            Task<DailySiteTotalsDto> IProductDbRepository.GetTodaysDailyTotalsTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<IReadOnlyList<DailySiteTotalsDto>> IProductDbRepository.GetNDayTotalsTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<ScheduleAuditDto>> IProductDbRepository.GetActiveScheduleCreateAuditsTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<List<ScheduleInDbDto>> IProductDbRepository.GetSchedulesAsync(string userId, string serialNumber, DateTime fromUtc, DateTime toUtc) => throw new NotImplementedException();
            Task<int> IProductDbRepository.DeleteScheduleTrustedAsync(string deletedById, string serialNumber, string scheduleId, string channel) => throw new NotImplementedException();
            Task IProductDbRepository.SaveScheduleTrustedAsync(string userId, string serialNumber, string scheduleId, ScheduleInfoDto schedule, string ianaTimeZoneId, string userNotes, string channel) => throw new NotImplementedException();
            Task<Dictionary<ConfigurationType, AccessType>> IProductDbRepository.GetProductAccessForUserAsync(ProductInfoLight product, QuanotiaUserFromDb userDetails, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<SiteAddressDto> IProductDbRepository.GetSiteAddressIdsBySerialNumberAsync(string product) => throw new NotImplementedException();
            Task<int> IProductDbRepository.RemoveProductFromSite(string serialNumber, string userId) => throw new NotImplementedException();
            Task IProductDbRepository.CleanUpUnusedSiteSubscriptionsAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task IProductDbRepository.SetNmiForProductAsync(string userId, string serialNumber, string nmi, bool forceFullSiteUpdate) => throw new NotImplementedException();
            Task<DeviceTwinDiagDto> IProductDbRepository.GetRossLatestDeviceTwinAsync(string loggedInUserId, string serialNumber) => throw new NotImplementedException();
            Task<DeviceTwinDiagDto> IProductDbRepository.GetRossDeviceTwinAtAsync(string loggedInUserId, string serialNumber, long epoch) => throw new NotImplementedException();
            Task<List<DeviceTwinDiagDto>> IProductDbRepository.GetRossDeviceTwinesInRangeAsync(string loggedInUserId, string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<CsipDnspDetailsDto>> IProductDbRepository.GetCsipDnspDetailsAsync() => throw new NotImplementedException();
            Task IProductDbRepository.UpdateExplicitSettingsAsync(string loggedInUserId, string serialNumber, CancellationToken ct) => throw new NotImplementedException();
            Task IProductDbRepository.MakeReadyForWarrantyTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<ProductInfoAndOwner> IProductDbRepository.GetProductWithOwnerAsync(string serialNumber, string currentUserId) => throw new NotImplementedException();
            Task<IEnumerable<SiteCoordinatorData>> IProductDbRepository.GetSiteCoordinatorDataAsync(string serialNumber, string loggedInUserId) => throw new NotImplementedException();
        }

        /// <summary>
        /// Site repository answering from public fields. SiteFixture.Add fills Devices, and tests
        /// set the other fields directly.
        /// </summary>
        internal class SiteRepo : ISiteRepository
        {
            /// <summary>
            /// Devices of the single site. Tests that need to change a device's flags clear this
            /// list and add the device again.
            /// </summary>
            public readonly List<SiteDeviceDto> Devices = new();
            /// <summary>
            /// Site-local date. SiteFixture sets it once from the clock.
            /// </summary>
            public LocalDate Today;
            public AddressDto Address = new AddressDto("place", 0, 0, "1 Main St", null, "Town", "NSW", "AU", "2000", "1 Main St, Town", "Australia/Sydney");
            /// <summary>
            /// Rows of serial number, latest device version time, hardware model type and power
            /// share role, as returned by GetSiteSerialNumbersAsync.
            /// </summary>
            public List<(string, DateTime?, string, string)> SerialRows = new();
            public List<BatteryInverterInformationDto> BatteryInfos = new();
            public List<ProductInfoLightVM> Products = new();
            public List<SiteProductInformation> SnProducts = new();
            public SiteAccessDetails Access;
            public SiteInfoDto Info;
            public string Primary;
            public readonly List<(string SiteId, string Product)> Merged = new();
            public List<SiteCoordinatorSiteData> CoordinatorSiteData = new();

            /// <summary>
            /// Wraps the current Devices list. With no device added the result holds an empty list,
            /// which the not-found test relies on.
            /// </summary>
            public Task<SiteSearchResultDto> GetSiteInfoForAppDashboardAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => Task.FromResult(new SiteSearchResultDto(Devices));
            public Task<LocalDate> GetLocalDateAtSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => Task.FromResult(Today);
            public Task<AddressDto> GetSiteAddressTrustedAsync(string siteSystemId) => Task.FromResult(Address);
            public Task<List<(string Serialnumber, DateTime? LatestDeviceVersionModifiedDate, string HardwareModelType, string PowerShareRole)>> GetSiteSerialNumbersAsync(string publicSiteId, string userId) => Task.FromResult(SerialRows);
            public Task<List<BatteryInverterInformationDto>> GetBatteryInfo(string userId, string publicSiteId) => Task.FromResult(BatteryInfos);
            public Task<List<ProductInfoLightVM>> GetSiteProducts(string publicSiteId, string loggedInUserId) => Task.FromResult(Products);
            public Task<List<ProductInfoLightVM>> GetSiteProductsTrustedAsync(string publicSiteId) => Task.FromResult(Products);
            public Task<List<SiteProductInformation>> GetSiteProductsForSnAsync(string serialNumber, string userId) => Task.FromResult(SnProducts);
            public Task<SiteAccessDetails> GetSiteAccessDetailsAsync(string publicSiteId, string loggedInUserId) => Task.FromResult(Access);
            /// <summary>
            /// Any serial number maps to SiteId, so subscription calls that begin from a serial
            /// land on the same site.
            /// </summary>
            public Task<string> GetPublicSiteIdAsync(string userId, string serialNumber, CancellationToken cancellationToken) => Task.FromResult(SiteId);
            public Task<SiteInfoDto> GetSiteInfoAsync(string loggedInUserId, string publicSiteId) => Task.FromResult(Info);
            /// <summary>
            /// Records each merge request instead of changing any data.
            /// </summary>
            public Task MergeProductsToSiteAsync(string siteId, string product) { Merged.Add((siteId, product)); return Task.CompletedTask; }
            public Task<List<SiteCoordinatorSiteData>> GetSiteDataForSerialNumberAsync(string loggedInUserId, string serialNumber) => Task.FromResult(CoordinatorSiteData);
            /// <summary>
            /// Primary is null unless a test sets it. The ramp-rate test leaves it unset.
            /// </summary>
            public Task<string> GetPrimaryProductForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default) => Task.FromResult(Primary);
            Task<SiteForEnergyData> ISiteRepository.GetEnergyDataForOriginalPrimaryAsync(string userId, string publicSiteId) => throw new NotImplementedException();
            Task<SiteForEnergyData> ISiteRepository.GetEnergyDataFromSerialNumberAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<SiteForDynamicEnergyData> ISiteRepository.GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string publicSiteId) => throw new NotImplementedException();
            Task<List<SiteForDynamicEnergyData>> ISiteRepository.GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string[] publicSiteIds) => throw new NotImplementedException();
            Task<(List<(string, string, string)>, int)> ISiteRepository.GetSites(string userId, int page, int pageSize) => throw new NotImplementedException();
            Task<IReadOnlyList<SiteSearchDto>> ISiteRepository.GetSitesForConsumerAppAsync(string userId, int page, int pageSize, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<IReadOnlyList<SitePageSearchDto>> ISiteRepository.GetPageSitesForConsumerAppAsync(string userId, AppDashboardPageSiteReqDto request, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<string> ISiteRepository.EnsureSiteIdTrustedAsync(string serialNumber, int installationId) => throw new NotImplementedException();
            Task<string> ISiteRepository.GetPublicSiteIdTrustedAsync(string serialNumber, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<bool> ISiteRepository.DoesUserHaveSiteAccessAsync(string userId, string siteSystemId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<bool> ISiteRepository.DoesUserHaveSiteAccessAllProductsAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<SiteSearchResultDto> ISiteRepository.GetSiteInfoForAppDashboardTrustedAsync(string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<string> ISiteRepository.GetPrimaryProductForSiteAsync(string loggedInUserId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<InverterRoleSiteId>> ISiteRepository.GetInverterRolesForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<BaseAboutDevice>> ISiteRepository.GetSiteDevicesBaseAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<BaseAboutDevice>> ISiteRepository.GetSiteDevicesBaseTrustedAsync(string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<int?> ISiteRepository.GetInstallationIdTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<LocalDate?> ISiteRepository.GetSupportsLoadContributorsTrustedAsync(string publicSiteId) => throw new NotImplementedException();
            Task<string> ISiteRepository.AddSiteIdTrustedAsync(string serialNumber, int installationId) => throw new NotImplementedException();
            Task<InstallationDetails> ISiteRepository.GetInstallationDetailsTrustedAsync(int installationId, string callerName) => throw new NotImplementedException();
            Task<string> ISiteRepository.GetBclTimeZoneIdForSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<IReadOnlyList<string>> ISiteRepository.GetActiveDevicesOnSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<SiteProductInformationDto>> ISiteRepository.GetSiteInformationAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<LocalDate?> ISiteRepository.GetInstallationLocalDateAtSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<string>> ISiteRepository.GetPublicSiteIdByNmiAsync(string userId, string nmi, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<string>> ISiteRepository.GetPublicSiteIdsByNmiAsync(string userId, string[] nmis, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<string> ISiteRepository.GetNmiAsync(string id, string serialNumber, CancellationToken none) => throw new NotImplementedException();
            Task<SiteAccessOverview> ISiteRepository.GetSiteAccessCountAndFirstSiteAsync(string userId) => throw new NotImplementedException();
            Task<SiteForDynamicEnergyData> ISiteRepository.GetLatestDynamicEnergyDataForSerialNumberAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<List<SiteForDynamicEnergyData>> ISiteRepository.GetLatestDynamicEnergyDataForSerialNumbersAsync(string userId, string[] serialNumbers) => throw new NotImplementedException();
            Task<List<InverterConfigurationData>> ISiteRepository.GetConfigurationsBySiteIds(string executingUserId, string[] siteIds) => throw new NotImplementedException();
            Task<List<InverterConfigurationData>> ISiteRepository.GetConfigurationsBySerialNumbers(string executingUserId, string[] serialNumbers) => throw new NotImplementedException();
            Task<List<InverterConfigurationData>> ISiteRepository.GetConfigurationsByNmis(string executingUserId, string[] nmis) => throw new NotImplementedException();
            Task<DateTime> ISiteRepository.GetLastConnectionTimeLocalAsync(string publicSiteId, string loggedInUserId) => throw new NotImplementedException();
            Task<List<CollatedSiteProductInfo>> ISiteRepository.GetCollatedSitesOrProducts(string loggedInUserId) => throw new NotImplementedException();
            Task<List<InverterConfigurationData>> ISiteRepository.GetInverterData(string executingUserId, string[] serialNumbers) => throw new NotImplementedException();
            Task<string> ISiteRepository.GetSiteLfdi(Guid? internalSiteId) => throw new NotImplementedException();
            Task<SiteFeaturesDto> ISiteRepository.GetFeaturesForAppDashboardAsync(string userId, string publicSiteId) => throw new NotImplementedException();
        }

        internal class Specs : ISpecificationRepository
        {
            /// <summary>
            /// Default installation spec for ModelInfo.MostConservativeSH5000. The AC-coupled gauge
            /// test replaces it.
            /// </summary>
            public InstallationSpecification Spec = SpecificationFactory.ForTestsOnly(ModelInfo.MostConservativeSH5000);
            public readonly Dictionary<string, DeviceInfoAndSettings> Settings = new();
            public readonly Dictionary<string, DashboardBannerSpecification> Banners = new();

            public Task<InstallationSpecification> GetInstallationSpecAsync(string userId, string serialNumber) => Task.FromResult(Spec);
            /// <summary>
            /// A serial with no entry gives null settings instead of throwing.
            /// </summary>
            public Task<DeviceInfoAndSettings> GetDeviceInfoAndSettings(string userId, string serialNumber, DateTime? asOf = null) => Task.FromResult(Settings.GetValueOrDefault(serialNumber));
            public Task<DeviceInfoAndSettings> GetDeviceInfoAndSettingsTrustedAsync(string serialNumber, DateTime? asOf = null) => Task.FromResult(Settings.GetValueOrDefault(serialNumber));
            /// <summary>
            /// The indexer makes a banner request for a serial that was never set throw
            /// KeyNotFoundException.
            /// </summary>
            public Task<DashboardBannerSpecification> GetDashboardBannerAsync(string userId, string serialNumber) => Task.FromResult(Banners[serialNumber]);
            /// <summary>
            /// Same display pair for every serial. The second item is the model name that the
            /// offline-inverter tests expect.
            /// </summary>
            public Task<(string, string)> GetDisplayName(string serialNumber, string loggedInUserId) => Task.FromResult(("Smart Hybrid", "SH5000"));
            Task<HardwareFirmwareSpecification> ISpecificationRepository.GetSpecAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<DashboardBannerSpecification> ISpecificationRepository.GetDashboardBannerTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<(ModelInfo, DesiredAndReported)> ISpecificationRepository.GetModelInfoAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<DesiredAndReportedString> ISpecificationRepository.GetDesiredAndReported(string serialNumber) => throw new NotImplementedException();
            Task<InverterIdentityCard> ISpecificationRepository.GetIdCardAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<InverterIdentityCard> ISpecificationRepository.GetIdCardTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<InverterIdCardWithDisplay> ISpecificationRepository.GetIdCardWithDisplayTrustedAsync(string serialNumber) => throw new NotImplementedException();
            Task<bool> ISpecificationRepository.CheckInverterSuitableAsWarrantyReplacementAsync(string userId, string serialNumber) => throw new NotImplementedException();
            Task<DeviceInfoAndSettings> ISpecificationRepository.GetDeviceInfoAndSettingsByDeviceTrustedAsync(string deviceId, DateTime? asOf) => throw new NotImplementedException();
        }

        internal class Telemetry : ITelemetryRepository
        {
            public SolarAndBackupPairDto LastHour;
            /// <summary>
            /// Returns the same pair for every window. Only the backup-hours test sets it, and it
            /// is null elsewhere.
            /// </summary>
            public Task<SolarAndBackupPairDto> GetDeviceAverageBackupAndSolarPowerBetweenAsync(string serialNumber, Instant startUtc, Instant endUtc, CancellationToken cancellationToken) => Task.FromResult(LastHour);
            Task<SolarAndBackupPairDto> ITelemetryRepository.GetAverageBackupAndSolarPowerBetweenAsync(string publicSiteId, Instant startUtc, Instant endUtc, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<IReadOnlyList<TelemetryDataPoint<SiteSummaryDataPointDto>>> ITelemetryRepository.GetSitePowerSummaryBetweenAsync(string publicSiteId, Instant startUtc, Instant endUtc, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<(WattHour, WattHour, string)> ITelemetryRepository.GeBatteryEnergyDischargedSinceMidnightAsync(string publicSiteId, Instant nowUtc, DataForDashboard dataForDashboard, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<(WattHour, WattHour, string)> ITelemetryRepository.GetBatteryEnergyDischargedSinceMidnightAsync(AllAboutSiteOverview siteOverview, Instant nowUtc, CancellationToken cancellationToken) => throw new NotImplementedException();
        }

        internal class Users : IUserRepository
        {
            /// <summary>
            /// The first and last name here give the banner's customer name, "Home Owner".
            /// </summary>
            public QuanotiaUserDto User = new QuanotiaUserDto("user-1", "home@example.com", "Home", "Owner", null);
            public Task<QuanotiaUserDto> GetUserDataAsync(string rbUserId, CancellationToken cancellationToken) => Task.FromResult(User);
            Task<List<CompanyUserDto>> IUserRepository.GetCompanyUserDataAsync(List<string> rbUserIds, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<CompanyUserDto> IUserRepository.GetCompanyUserDataAsync(string rbUserId, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<IReadOnlyDictionary<string, QuanotiaUserDto>> IUserRepository.GetUsersAsync(IReadOnlyList<string> userIds, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<QuanotiaUserDto> IUserRepository.GetUserByEmailTrustedAsync(string email, CancellationToken cancellationToken) => throw new NotImplementedException();
        }

        /// <summary>
        /// Every member throws, so a service built with this fails the test if it ever reaches the
        /// setting-change or setting-reader path.
        /// </summary>
        internal class NoSettings : ISettingChangeService
        {
            Task<long> ISettingChangeService.ApplyAsync(string loggedInUserId, string serialNumber, string changeRequestId, IEnumerable<LogicalSettingsChangeRequestDto> changeRequest, CancellationToken cancellationToken, bool updateDeviceSettings) => throw new NotImplementedException();
            Task<UniversalSettingValueDto> ISettingChangeService.GetResponseForSetting(ICommonSettingsReader reader, DeviceSettingsIntent intent, UniversalSettingId setting, string loggedInUserId, string serialNumber, bool quanotiaBatterySwitch) => throw new NotImplementedException();
            Task ISettingChangeService.UpdateExplicitSettingsAsync(string loggedInUserId, string serialNumber, CancellationToken ct) => throw new NotImplementedException();
            Task<IDictionary<UniversalSettingId, UniversalSettingValueDto>> ISettingReaderService.GetLogicalSettingsAsync(string loggedInUserId, string serialNumber, IEnumerable<UniversalSettingId> settings, CancellationToken cancellationToken, bool quanotiaBatterySwitch) => throw new NotImplementedException();
            Task<IDictionary<UniversalSettingId, UniversalSettingValueDto>> ISettingReaderService.GetAllLogicalSettingsAsync(string loggedInUserId, string serialNumber, CancellationToken cancellationToken, bool quanotiaBatterySwitch) => throw new NotImplementedException();
        }

        /// <summary>
        /// Storage factory and per-platform reader in one type. The public constructor makes a root
        /// that is its own shared instance. GetStorageRepository returns a new view bound to the
        /// requested platform, and that view reads the root's Statuses and writes to the root's
        /// Requests.
        /// </summary>
        internal class Storage : IStorageServiceNoRawFactory, IStorageServiceNoRaw
        {
            public readonly Dictionary<CloudPlatformType, List<SystemStatus>> Statuses = new();
            /// <summary>
            /// One entry per range read from any view, so a test can see which platforms and epoch
            /// windows were requested.
            /// </summary>
            public readonly List<(CloudPlatformType Platform, long Start, long End)> Requests = new();
            public RossTelemetry Telemetry;
            /// <summary>
            /// Points at the root. Views never fill lists of their own.
            /// </summary>
            private readonly Storage shared;
            private readonly CloudPlatformType platform;
            public Storage() { shared = this; }
            private Storage(Storage shared, CloudPlatformType platform) { this.shared = shared; this.platform = platform; }
            public IStorageServiceNoRaw GetStorageRepository(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure) => new Storage(shared, cloudPlatformName);
            public Task<List<SystemStatus>> GetDataInRangeAsync(string serialNumber, long startEpoch, long endEpoch)
            {
                shared.Requests.Add((platform, startEpoch, endEpoch));
                // The range is half-open: with start 1000 and end 1600, a status at epoch 1000 is
                // returned and one at 1600 is not. A platform with no list gives an empty result.
                return Task.FromResult(shared.Statuses.GetValueOrDefault(platform)?.Where(s => s.Epoch >= startEpoch && s.Epoch < endEpoch).ToList() ?? new List<SystemStatus>());
            }
            /// <summary>
            /// Same telemetry for any serial and epoch. It is null unless a test sets it.
            /// </summary>
            public Task<RossTelemetry> GetRossTelemetryAtAsync(string serialNumber, long epoch) => Task.FromResult(Telemetry);
            List<string> IStorageServiceNoRaw.SaveData(SystemStatus systemStatus, string rossTelemetry) => throw new NotImplementedException();
            List<SystemStatus> IStorageServiceNoRaw.GetDataInRange(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<int> IStorageServiceNoRaw.GetCountInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<global::Quanotia.Contracts.Telemetry.UnprocessedTelemetry>> IStorageServiceNoRaw.GetDeviceTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<global::Quanotia.Contracts.Telemetry.RossTelemetry>> IStorageServiceNoRaw.GetRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<string> IStorageServiceNoRaw.GetDeviceTelemetryAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
            Task<SystemStatus> IStorageServiceNoRaw.GetSystemStatusAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
            SystemStatus IStorageServiceNoRaw.GetSystemStatusAt(string serialNumber, long epoch) => throw new NotImplementedException();
            string IStorageServiceNoRaw.GetFakeConsumerValues(string serialNumber) => throw new NotImplementedException();
            string IStorageServiceNoRaw.GetFakeConsumerLiveValues(string serialNumber) => throw new NotImplementedException();
        }

        internal class ProductUsers : IProductUserRepository
        {
            /// <summary>
            /// A home user with analysis access. The no-analysis chart test turns HasAnalysis off
            /// on this same object before the service reads it.
            /// </summary>
            public QuanotiaUserFromDb Details = new QuanotiaUserFromDb { UserId = User, UserType = UserType.HomeUser, HasAnalysis = true };
            public Task<QuanotiaUserFromDb> GetQuanotiaUserDetailsTrustedAsync(string userId) => Task.FromResult(Details);
            Task<string> IProductUserRepository.GetQuanotiaUserIdAsync(string apiUserId) => throw new NotImplementedException();
            Task<string> IProductUserRepository.GetQuanotiaUserIdFromEmailAsync(string userEmail) => throw new NotImplementedException();
            Task<ApiAccess> IProductUserRepository.GetApiAccessTrustedAsync(string userId) => throw new NotImplementedException();
            Task IProductUserRepository.AddApiUserTrustedAsync(string userId, string apiId, string apiName) => throw new NotImplementedException();
            Task IProductUserRepository.AddApiSecretTrustedAsync(string apiId, string secretName, string secretId, string secretHint, DateTime expiry) => throw new NotImplementedException();
            Task IProductUserRepository.DBDeleteApiSecretTrustedAsync(string apiId, string secretId) => throw new NotImplementedException();
        }

        /// <summary>
        /// Hub factory and per-platform hub in one type, with the same root-and-view sharing as
        /// Storage. Every view appends to the root's Desired and Commands lists.
        /// </summary>
        internal class Hub : IHubServiceNoModelsFactory, IIotHubServiceNoAzureModels
        {
            /// <summary>
            /// Each desired-property write with the platform of the view that made it, so tests can
            /// see which cloud a device was routed to.
            /// </summary>
            public readonly List<(CloudPlatformType Platform, string DeviceId, string Json)> Desired = new();
            public readonly List<(string DeviceId, string Command)> Commands = new();
            /// <summary>
            /// Number of leading direct commands that fail. The default 0 makes every command
            /// succeed.
            /// </summary>
            public int FailCommands;
            private readonly Hub shared;
            private readonly CloudPlatformType platform;
            public Hub() { shared = this; }
            private Hub(Hub shared, CloudPlatformType platform) { this.shared = shared; this.platform = platform; }
            public IIotHubServiceNoAzureModels GetHubService(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure) => new Hub(shared, cloudPlatformName);
            public Task UpdateDesiredPropertiesAsync(string deviceId, string fullTwinJson) { shared.Desired.Add((platform, deviceId, fullTwinJson)); return Task.CompletedTask; }
            Task IIotHubServiceNoAzureModels.UpdateDesiredPropertiesAsync(string deviceId, string sectionName, string twinJsonPatch) => throw new NotImplementedException();
            public Task SendDirectCommandAsync(string deviceId, string command, TimeSpan? responseTimeout = default)
            {
                shared.Commands.Add((deviceId, command));
                // The command is recorded before the check, so the count includes it. With
                // FailCommands 2, the first two calls fail with TimeoutException and the third
                // succeeds.
                return shared.Commands.Count <= shared.FailCommands ? Task.FromException(new TimeoutException("no answer")) : Task.CompletedTask;
            }
            void IIotHubServiceNoAzureModels.SendMessage(string serial, string command, string value, string logIndicatorType) => throw new NotImplementedException();
            Task IIotHubServiceNoAzureModels.SendMessageAsync(string serial, string command, string value, string logIndicatorType) => throw new NotImplementedException();
            Task IIotHubServiceNoAzureModels.UpdateTagAsync(string deviceId, string element, string value) => throw new NotImplementedException();
            Task IIotHubServiceNoAzureModels.RemoveDeviceAsync(string deviceId) => throw new NotImplementedException();
            Task<List<T>> IIotHubServiceNoAzureModels.GetDeviceDataAsync<T>(string sql) => throw new NotImplementedException();
        }

        internal class Devices : IDeviceManagementRepository
        {
            public readonly Dictionary<string, DeviceFull> BySerial = new();
            public readonly List<(Guid Id, string Patch, string Intent)> Patches = new();
            /// <summary>
            /// An unknown serial gives null, so the service under test raises its own not-found
            /// error.
            /// </summary>
            public Task<DeviceFull> GetRossDeviceBySerialNumberAsync(string serialNumber) => Task.FromResult(BySerial.GetValueOrDefault(serialNumber));
            /// <summary>
            /// Keeps each device id, desired patch JSON and intent JSON in call order.
            /// </summary>
            public Task UpdateDeviceDesiredPatchAndIntentAsync(Guid deviceId, string desiredSettingsPatchJson, string settingsIntentJson) { Patches.Add((deviceId, desiredSettingsPatchJson, settingsIntentJson)); return Task.CompletedTask; }
            Task<GetSoftwareUpdateDataDto> IDeviceManagementRepository.GetSoftwareUpdateDataAsync(string userId, global::Quanotia.Contracts.DeviceManagement.SoftwareSetupRequestDeviceDto data) => throw new NotImplementedException();
            Task IDeviceManagementRepository.AddProvisioningRecordAsync(string deviceId, string edgeId, string outcome, string secretUsed, string applicationName) => throw new NotImplementedException();
            Task<bool?> IDeviceManagementRepository.GetProvisioningAllowAsync(string deviceId) => throw new NotImplementedException();
            Task IDeviceManagementRepository.SafeCreateDeviceAsync(DeviceIds device) => throw new NotImplementedException();
            Task IDeviceManagementRepository.SafeCreateDevicesAsync(IEnumerable<DeviceIds> devices) => throw new NotImplementedException();
            Task IDeviceManagementRepository.CreateOrUpdateDeviceAsync(DeviceFull device) => throw new NotImplementedException();
            Task<DeviceFull> IDeviceManagementRepository.GetDeviceAsync(DeviceIds device) => throw new NotImplementedException();
            Task IDeviceManagementRepository.UpdateDeviceSettingsDesiredAsync(string deviceId, string desired, int desiredVersion, string userId, string cloudPlatformName) => throw new NotImplementedException();
            Task IDeviceManagementRepository.UpdateDeviceSettingsReportedAsync(string deviceId, string reported, DateTime reportedLastUpdated, string userId, string cloudPlatformName) => throw new NotImplementedException();
            Task IDeviceManagementRepository.UpdateDeviceSettingsAsync(string deviceId, string desired, string reported, int desiredVersion, DateTime reportedLastUpdated, string userId, string cloudPlatformName) => throw new NotImplementedException();
            Task<global::Quanotia.Contracts.DeviceManagement.PairingStatus> IDeviceManagementRepository.GetRossPairingsAsync(string userId, string serialNumber, string deviceId) => throw new NotImplementedException();
            Task<global::Quanotia.Contracts.DeviceManagement.PairingStatus> IDeviceManagementRepository.GetRossPairingsTrustedAsync(string serialNumber, string deviceId) => throw new NotImplementedException();
        }

        internal class Envelopes : IOperatingEnvelopeRepository
        {
            /// <summary>
            /// Envelopes returned as due whatever minute and grace period are passed. Each test
            /// sets the list it wants checked.
            /// </summary>
            public List<OperatingEnvelopeForStatusReporting> Due = new();
            public readonly List<OperatingEnvelopeAcknowledgment> Saved = new();
            public readonly List<CreateOperatingEnvelopeDto> Created = new();
            /// <summary>
            /// The Select lambda records each request in Created and yields a null response. ToList
            /// runs it at once, so Created is filled before the task is returned.
            /// </summary>
            public Task<List<global::Quanotia.Public.Api.OperatingEnvelope.CreateOperatingEnvelopeResponseDto>> CreateOperatingEnvelopesAsync(string authenticatedRbUserId, List<CreateOperatingEnvelopeDto> requests, bool isNetworkLevel)
                => Task.FromResult(requests.Select(r => { Created.Add(r); return (global::Quanotia.Public.Api.OperatingEnvelope.CreateOperatingEnvelopeResponseDto)null; }).ToList());
            /// <summary>
            /// Accepts end-time updates without recording them.
            /// </summary>
            public Task UpdateOperatingEnvelopeEndTimeAsync(string authenticatedRbUserId, string eventId, DateTime endTimeUtc) => Task.CompletedTask;
            public Task<List<OperatingEnvelopeForStatusReporting>> GetEnvelopesThatShouldHaveBeenActionedAsync(DateTime currentMinuteUtc, TimeSpan gracePeriodForDeviceConfirmation) => Task.FromResult(Due);
            /// <summary>
            /// Appends the acknowledgments. A run that saves nothing leaves the list empty, which
            /// the Acknowledge helper turns into null.
            /// </summary>
            public Task SaveEnvelopeAcknowledgments(List<OperatingEnvelopeAcknowledgment> envelopeAcknowledgments) { Saved.AddRange(envelopeAcknowledgments); return Task.CompletedTask; }
            Task<List<SiteSubscriberConstraint>> IOperatingEnvelopeRepository.GetSubscriberSiteConstraintsAsync(Guid siteId) => throw new NotImplementedException();
            Task IOperatingEnvelopeRepository.UpdateSiteConstraintsForSubscriptionAsync(Guid siteId, int subscriberId, IEnumerable<SiteSubscriberConstraint> cancelledConstraints, IEnumerable<SiteSubscriberConstraint> newConstraints) => throw new NotImplementedException();
            Task<List<SiteForConstraintsRefresh>> IOperatingEnvelopeRepository.GetSitesRequiringConstraintsRefreshAsync(DateTime utcNow) => throw new NotImplementedException();
            Task<List<global::Quanotia.Public.Api.OperatingEnvelope.CreateOperatingEnvelopeResponseDto>> IOperatingEnvelopeRepository.CreateOperatingEnvelopesTrustedAsync(string authenticatedRbUserId, List<CreateOperatingEnvelopeDto> requests, bool isNetworkLevel) => throw new NotImplementedException();
            Task<string> IOperatingEnvelopeRepository.CreateOperatingEnvelopeAsync(string authenticatedRbUserId, global::Quanotia.Public.Api.OperatingEnvelope.CreateOperatingEnvelopeWithGroupRequestDto request, bool isNetworkLevel) => throw new NotImplementedException();
            Task IOperatingEnvelopeRepository.DeleteOperatingEnvelopeAsync(string authenticatedRbUserId, string eventId) => throw new NotImplementedException();
            Task IOperatingEnvelopeRepository.DeleteAllOperatingEnvelopesAsync(string productDbQuanotiaUserId) => throw new NotImplementedException();
            Task<List<global::Quanotia.Public.Api.OperatingEnvelope.GetOperatingEnvelopeDto>> IOperatingEnvelopeRepository.GetOperatingEnvelopeForGroupAsync(string productDbQuanotiaUserId, string groupName, int? pastHours) => throw new NotImplementedException();
            Task<List<global::Quanotia.Public.Api.OperatingEnvelope.GetOperatingEnvelopeDto>> IOperatingEnvelopeRepository.GetOperatingEnvelopesForSiteAsync(string productDbQuanotiaUserId, IEnumerable<string> nmis, IEnumerable<string> siteIds, int? pastHours, string callerName) => throw new NotImplementedException();
            Task<List<global::Quanotia.Public.Api.OperatingEnvelope.GetOperatingEnvelopeDto>> IOperatingEnvelopeRepository.GetOperatingEnvelopesForEventIdAsync(string productDbQuanotiaUserId, string eventId, int? pastHours) => throw new NotImplementedException();
            Task IOperatingEnvelopeRepository.UpdateDOEComplianceReportRunAsync(global::Quanotia.Data.Models.DOEComplianceReport.DOEComplianceReportRun exportRun, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<int> IOperatingEnvelopeRepository.AddDOEComplianceReportRunAsync(string productDbQuanotiaUserId, global::Quanotia.Data.Models.DOEComplianceReport.DOEComplianceReportRun exportRun, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<global::Quanotia.Data.Models.DOEComplianceReport.DOEComplianceReportRun> IOperatingEnvelopeRepository.GetAPendingDOEComplianceReportRunAsync(CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<global::Quanotia.Data.Models.DOEComplianceReport.DOEComplianceReportRun> IOperatingEnvelopeRepository.GetDOEComplianceReportRunAsync(string productDbQuanotiaUserId, Guid id, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<global::Quanotia.Data.Models.DOEComplianceReport.DOEComplianceReportData>> IOperatingEnvelopeRepository.GetDOEComplianceReportDataAsync(IEnumerable<string> publicSiteIds, CancellationToken cancellationToken) => throw new NotImplementedException();
            Task<List<SiteBasics>> IOperatingEnvelopeRepository.GetGroupSystemsAsync(string productDbQuanotiaUserId, string groupName) => throw new NotImplementedException();
            Task IOperatingEnvelopeRepository.UpdateGroupMembershipsAsync() => throw new NotImplementedException();
        }

        /// <summary>
        /// Status-with-telemetry store with the same root-and-view sharing. Readings are keyed by
        /// platform and serial number, so a reading placed under one platform is invisible to views
        /// of the others.
        /// </summary>
        internal class StatusStore : IStorageRepositoryFactory, IStorageRepository
        {
            public readonly Dictionary<(CloudPlatformType, string), List<SystemStatusWithTelemetry>> Statuses = new();
            /// <summary>
            /// Flat list returned, as a copy, by GetDataInRangeAsync for any serial or range.
            /// </summary>
            public List<SystemStatus> Data = new();
            private readonly StatusStore shared;
            private readonly CloudPlatformType platform;
            public StatusStore() { shared = this; }
            private StatusStore(StatusStore shared, CloudPlatformType platform) { this.shared = shared; this.platform = platform; }
            public IStorageRepository GetStorageRepository(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure) => new StatusStore(shared, cloudPlatformName);
            /// <summary>
            /// The throw expression in the conditional runs during the call itself, so serial
            /// BROKEN throws synchronously rather than returning a faulted task. The envelope
            /// failure test uses this to make one site fail.
            /// </summary>
            public Task<List<SystemStatusWithTelemetry>> GetSystemStatusWithTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch)
                => serialNumber == "BROKEN" ? throw new InvalidOperationException("storage down")
                : Task.FromResult(shared.Statuses.GetValueOrDefault((platform, serialNumber)) ?? new List<SystemStatusWithTelemetry>());
            Task<List<string>> IStorageRepository.SaveTelemetryAsync(SystemStatus systemStatus, string rossTelemetry, string deviceTelemetry) => throw new NotImplementedException();
            Task IStorageRepository.SaveUnknownMessage(string deviceId, DateTime recordTime, string payload) => throw new NotImplementedException();
            public Task<List<SystemStatus>> GetDataInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => Task.FromResult(shared.Data.ToList());
            Task<int> IStorageRepository.GetCountInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<global::Quanotia.Contracts.Telemetry.Telemetries>> IStorageRepository.GetTelemetriesInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<(SystemStatus, global::Quanotia.Contracts.Telemetry.RossTelemetry)>> IStorageRepository.GetSystemStatusAndRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<List<global::Quanotia.Contracts.Telemetry.RossTelemetry>> IStorageRepository.GetRossTelemetryInRangeAsync(string serialNumber, long startEpoch, long endEpoch) => throw new NotImplementedException();
            Task<global::Quanotia.Contracts.Telemetry.Telemetries> IStorageRepository.GetTelemetriesAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
            Task<global::Quanotia.Contracts.Telemetry.RossTelemetry> IStorageRepository.GetRossTelemetryAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
            Task<string> IStorageRepository.GetRawRossTelemetryAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
            Task<SystemStatus> IStorageRepository.GetSystemStatusAtAsync(string serialNumber, long epoch) => throw new NotImplementedException();
        }

        internal class Subscriptions : ISubscriptionApiRepository
        {
            /// <summary>
            /// Current state per subscriber id and public site id. An absent key reads as Inactive.
            /// </summary>
            public readonly Dictionary<(int, string), SubscriptionState> States = new();
            /// <summary>
            /// Site, old state and new state of each progression, in call order.
            /// </summary>
            public readonly List<(string SiteId, SubscriptionState Old, SubscriptionState New)> Progressed = new();
            public readonly List<SubscriberStateActionedDto> Actioned = new();
            /// <summary>
            /// Each AddNewStatesTrusted batch together with its prior-actioned flag.
            /// </summary>
            public readonly List<(List<SubscriberStateProgressionDto> States, bool PriorActioned)> Added = new();
            public readonly List<string> VppAdded = new();
            /// <summary>
            /// Progressions returned as unactioned for any subscriber and page size.
            /// </summary>
            public List<SubscriberStateProgressionDto> Unactioned = new();
            /// <summary>
            /// Name lookup used by the managers. Only "Partner" is known, with id 7, the id the
            /// subscription tests use everywhere.
            /// </summary>
            public readonly Dictionary<string, int> SubscriberIds = new() { { "Partner", 7 } };

            public Task<SubscriptionState> GetCurrentStateTrusted(int subscriberId, string publicSiteId)
                => Task.FromResult(States.GetValueOrDefault((subscriberId, publicSiteId), SubscriptionState.Inactive));
            /// <summary>
            /// Records the transition and overwrites the stored state, so a later
            /// GetCurrentStateTrusted sees it. The old state passed in is recorded as given, not
            /// compared with the stored one.
            /// </summary>
            public Task ProgressStateTrusted(int subscriberId, string publicSiteId, SubscriptionState oldState, string stateData, SubscriptionState newState)
            {
                Progressed.Add((publicSiteId, oldState, newState));
                States[(subscriberId, publicSiteId)] = newState;
                return Task.CompletedTask;
            }
            /// <summary>
            /// Uses the subscription id as the subscriber part of the state key. With id 7 it
            /// reports the state the tests wrote, as its enum name.
            /// </summary>
            public Task<SubscriberExtendedDto> GetSubscriptionExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId, int subscriptionId)
                => Task.FromResult(new SubscriberExtendedDto { Id = subscriptionId, State = States.GetValueOrDefault((subscriptionId, publicSiteId), SubscriptionState.Inactive).ToString() });
            public Task<List<SubscriberStateProgressionDto>> GetUnactionedStatesTrusted(int subscriberId, int pageSize = 100) => Task.FromResult(Unactioned);
            /// <summary>
            /// Builds one progression per site currently in the requested state, taking the site
            /// from the key and giving each the internal id "internal".
            /// </summary>
            public Task<List<SubscriberStateProgressionDto>> GetSitesInStateTrusted(int subscriberId, SubscriptionState state, int pageSize = 100)
                => Task.FromResult(States.Where(s => s.Value == state).Select(s => new SubscriberStateProgressionDto(subscriberId, s.Key.Item2, "internal", null, null, null, state, null, null, null)).ToList());
            public Task MarkStatesAsActionedTrusted(List<SubscriberStateActionedDto> actionedStates) { Actioned.AddRange(actionedStates); return Task.CompletedTask; }
            public Task AddNewStatesTrusted(List<SubscriberStateProgressionDto> newSubscriberStates, bool priorStateActioned = false) { Added.Add((newSubscriberStates, priorStateActioned)); return Task.CompletedTask; }
            /// <summary>
            /// Null for any name not in SubscriberIds, including every name after a test clears the
            /// dictionary.
            /// </summary>
            public Task<int?> GetSubscriberIdFromName(string subscriberName) => Task.FromResult(SubscriberIds.TryGetValue(subscriberName, out var id) ? id : (int?)null);
            public Task AddSiteToVPPAsync(string siteId, int subscriberId) { VppAdded.Add(siteId); return Task.CompletedTask; }
            /// <summary>
            /// Throws synchronously for site BROKEN and succeeds for any other site.
            /// </summary>
            public Task RemoveSiteToVPPAsync(string siteId, int subscriberId) => siteId == "BROKEN" ? throw new InvalidOperationException("plant down") : Task.CompletedTask;
            Task<List<SubscriptionTelemetry>> ISubscriptionApiRepository.GetSubscriptionTelemetryAsync(int page, int pageSize, int minutesSinceLastTelemetrySentThreshold, List<int> activeSubscriptions) => throw new NotImplementedException();
            Task<List<SiteAndSerialNumberModel>> ISubscriptionApiRepository.GetActiveSerialNumbersOfUserAsync(string userId) => throw new NotImplementedException();
            Task<SubscriptionTelemetry> ISubscriptionApiRepository.GetLatestSubscriptionTelemetryForDeviceAsync(string serialNumber, int subscriberId) => throw new NotImplementedException();
            Task<List<SubscriptionRegistration>> ISubscriptionApiRepository.GetPendingRegistrationBatchAsync(int batchSize, int maxRetryCount, List<int> activeSubscriptions) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.UpdateSubscriptionRegistrationResultAsync(Guid siteId, int subscriberId, bool success, string errorMessage) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.ResetSubscriptionActiveFromUtcForResubscribesAsync(string serialNumber, int subscriberId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.ResetSiteSubscriptionActiveFromUtcForResubscribesAsync(string publicSiteId, int subscriberId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.MarkSubscriptionTelemetryProcessedAsync(Guid siteId, int subscriberId, string lastMessageId, DateTime lastSubscriptionSentUtc, string lastSubscriptionErrorMessage) => throw new NotImplementedException();
            Task<List<SiteForEnvelopes>> ISubscriptionApiRepository.GetSitesSubscribedForOperatingEnvelopesAsync(int page, int pageSize, int subscriberId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.MarkSubscriptionEnvelopesProcessedAsync(Guid siteId, int subscriberId, string lastRetrievedErrorMessage) => throw new NotImplementedException();
            Task<List<SubscriptionInstaller>> ISubscriptionApiRepository.GetSubscriptionInstallersAsync(int subscriberType) => throw new NotImplementedException();
            Task<List<SiteAndSerialNumberWithExportLimit>> ISubscriptionApiRepository.GetInvertersInArea(int subscriberId, decimal minLongitude, decimal maxLongitude, decimal minLatitude, decimal maxLatitude) => throw new NotImplementedException();
            Task<List<SubscriberDTO>> ISubscriptionApiRepository.GetSubscriptionsDetailsAsync(bool isSupportUser, string quanotiaProdusctSn) => throw new NotImplementedException();
            Task<List<SubscriberExtendedDto>> ISubscriptionApiRepository.GetSiteSubscriptionsExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId) => throw new NotImplementedException();
            Task<List<SubscriberExtendedDto>> ISubscriptionApiRepository.GetSiteSubscriptionsExtendedDetailsTrustedAsync2(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.SaveSubscriptionInstallationRequirements(string serialNumber, string premiseId, string installerId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.SaveSubscriptionForProductAsync(string serialNumber, int subscriptionId, string installerId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.SubscribeSiteAsync(string loggedInUserId, string publicSiteId, int subscriberId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.RemoveSubscriptionForProductAsync(string serialNumber, int subscriptionId, string installerId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.RemoveSubscriptionForSiteAsync(string publicSiteId, int subscriberId, string loggedInUserId) => throw new NotImplementedException();
            Task<IReadOnlyList<string>> ISubscriptionApiRepository.GetOwnedProductSerialNumbersAsync(string userId) => throw new NotImplementedException();
            Task<int?> ISubscriptionApiRepository.GetSubscriberIdFromPartnerUserId(string partnerId) => throw new NotImplementedException();
            Task ISubscriptionApiRepository.ManageAmberUsersAsync(string subscriberName) => throw new NotImplementedException();
            Task<SiteAndSerialNumberModel> ISubscriptionApiRepository.GetPublicSiteIdFromSerialNumberAsync(string serialNumber) => throw new NotImplementedException();
        }

        // ---------------------------------------------------------------- site building

        internal class SiteFixture
        {
            /// <summary>
            /// One logger, clock and set of repositories per fixture. Every service the fixture
            /// builds shares them, so a test can inspect what any of them recorded.
            /// </summary>
            public readonly Logger Log = new();
            public readonly Clock Clock = new();
            public readonly ProductDb Db = new();
            public readonly SiteRepo Sites = new();
            public readonly Specs Specs = new();
            public readonly Telemetry Telemetry = new();
            public readonly Users Users = new();

            public SiteFixture()
            {
                // Site-local date of Clock.Now in Australia/Sydney, computed once here. Changing
                // Clock.Now afterwards does not move Today.
                Sites.Today = Clock.Now.InZone(DateTimeZoneProviders.Tzdb["Australia/Sydney"]).Date;
            }

            public LocalDate Today => Sites.Today;

            /// <summary>
            /// Builds a new service on each access from the same objects, so fields changed between
            /// calls are picked up. Its coordinator service is given no storage.
            /// </summary>
            public SiteDashboardService Service => new SiteDashboardService(Db, Sites, Specs, Clock, Telemetry, Users,
                new SiteConfigurationAggregatorFactory(Log), Log, new NoSettings(), new SiteCoordinatorService(Db, Sites, null, Log));

            /// <summary>
            /// Registers one device on the site. A null status gives a device with no status JSON,
            /// which the no-live-data test uses.
            /// </summary>
            public SiteDeviceDto Add(string serialNumber, SystemStatus status, Phase phase = Phase.A, PhaseRole role = PhaseRole.Standalone,
                DateTime? supportsLoadContributors = null, string maintainingInstallerId = null)
            {
                // The status is serialized with the null-ignoring settings. The device row is
                // stamped NowUtc with the zone Tz.
                var device = new SiteDeviceDto(serialNumber, status == null ? null : JsonConvert.SerializeObject(status, Quanotia.Utils.Serialization.SettingsIgnoreNullsBlueprint), NowUtc, true, Tz,
                    maintainingInstallerId, supportsLoadContributors, true, BalancingMethods.FixedGrid, phase, role, NowUtc.AddYears(-1));
                Sites.Devices.Add(device);
                // Also registered for the per-device lookup, replacing any earlier device with the
                // same serial. Tests that clear Devices and add again rely on this to change a
                // device's flags.
                Db.DeviceInfo[serialNumber] = device;
                return device;
            }
        }

        /// <summary>
        /// A device report: powers in watts (grid negative when importing is not used here: the
        /// status carries the grid direction), SoC 0 to 100.
        /// </summary>
        private static SystemStatus Status(double pvW = 3000, double gridW = 500, GridStatusValue grid = GridStatusValue.Export,
            double loadW = 1500, double? batteryW = 1000, double soc = 60, BatteryStatusValue battery = BatteryStatusValue.Charging,
            DateTime? dateUtc = null, string batteryModel = null)
        {
            // Report dated NowUtc unless a date is given. InverterP is pvW minus batteryW, so the
            // defaults give 3000 − 1000 = 2000. The battery entry gets the negated batteryW, −1000
            // by default, and is left out entirely when batteryW is null, giving a device without
            // a battery.
            return new SystemStatus
            {
                SchemaVersion = new Version(5, 0, 0),
                Date = dateUtc ?? NowUtc,
                OuijaBoard = new OuijaBoard { SoftwareVersion = "2.20.0", TimeZone = Tz },
                Inverter = new InverterStatus { ModelName = "SH5000", FirmwareVersion = "1.0", InverterSN = "INV", InverterP = pvW - (batteryW ?? 0) },
                PV = new PVStatus { PVs = new List<PV> { new PV { P = pvW, Status = PVStatusValue.Generating } } },
                Grid = new GridStatus { P = gridW, Status = grid },
                ACLoad = new ACLoadStatus { P = loadW },
                BackupLoad = new BackupLoadStatus { P = 0, Status = SystemStatusEnums.Status.On },
                GridInteractivePort = new GridInteractivePort { P = 0 },
                Battery = batteryW == null ? null : new BatteryStatus { P = -batteryW, SoC = soc, Status = battery, RatedCapacity = 10000, BatteryModel = batteryModel }
            };
        }

        // ---------------------------------------------------------------- site dashboard jobs

        [Fact]
        public async Task LiveSiteInfoBuildsFlowBatteryGaugeAndMessages()
        {
            // One device with the default report: 3000 solar, 500 export, 1500 load, 1000 charging
            // at SoC 60.
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // Yesterday's cached day holds 30 of generation and 10 of import. No row exists for
            // today.
            site.Db.DailyCaches["SN1"] = new List<ProductDailyCacheModel>
            {
                new ProductDailyCacheModel { SerialNumber = "SN1", Time = site.Today.PlusDays(-1).ToDateTimeUnspecified(), TotalGeneration = 30, TotalImport = 10 },
            };

            var info = await site.Service.GetSiteInfoAsync(SiteId, User, 7);

            Assert.True(info.EnergyFlow.IsOnline);
            Assert.Equal("Selling", info.EnergyFlow.GridStatus);
            Assert.Equal("Charging", info.EnergyFlow.BatteryStatus);
            // SoC 60 becomes 0.6 on the 0 to 1 scale.
            Assert.Equal(0.6m, info.BatteryStatus.SoC0to1);
            // 30 / (30 + 10) = 75 percent, taken from yesterday's row alone.
            Assert.Equal(75, info.RenewableGauge.PercentageRenewableSevenDays);
            Assert.Equal(SitePowerSourceEnum.AllSolar, info.StatusMessage.MajorPowerSource);
            Assert.Empty(info.StatusMessage.OfflineInverters);
            // Null because the device was added without a load-contributor support date.
            Assert.Null(info.YourHomeToday);
        }
    
        /// <summary>
        /// One accuracy flag is applied to every field, so a day is either wholly accurate or
        /// wholly estimated. The aggregation test passes false for one device to mix the two.
        /// </summary>
        private static TotalsDto Totals(LocalDate date, int usage, int sold, int bought, int generation, int? charged = null, int? discharged = null, bool accurate = true)
            => new TotalsDto
            {
                Date = date, UsageWh = usage, UsageIsAccurate = accurate, SoldWh = sold, SoldIsAccurate = accurate, BoughtWh = bought, BoughtIsAccurate = accurate,
                GenerationWh = generation, GenerationIsAccurate = accurate, BatteryChargedWh = charged, BatteryChargedIsAccurate = accurate,
                BatteryDischargedWh = discharged, BatteryDischargedIsAccurate = accurate
            };

        /// <summary>
        /// Builds a month row from its totals. The further columns are fixed fractions of those
        /// totals and are not asserted, and the row spans 30 days starting at the given month.
        /// </summary>
        private static MonthlySiteDataDto Month(LocalDate month, int usage, int sold, int bought, int generation, int? charged = null, int? discharged = null)
            => new MonthlySiteDataDto(month, (WattHour)generation, (WattHour)sold, (WattHour)bought, (WattHour)usage, (WattHour?)charged, (WattHour?)discharged,
                (WattHour)(generation / 30), (WattHour)(sold / 30), (WattHour)(bought / 30), (WattHour)(usage / 30),
                generation / 20, sold / 20, bought / 20, usage / 20, generation / 40, sold / 40, bought / 40, usage / 40,
                0, 0, 0, 0, 0, 0, 30, 30, month, month.PlusDays(29));

        /// <summary>
        /// Cache rows built here always belong to SN1.
        /// </summary>
        private static ProductDailyCacheModel Cache(LocalDate day, double generationKwh, double importKwh)
            => new ProductDailyCacheModel { SerialNumber = "SN1", Time = day.ToDateTimeUnspecified(), TotalGeneration = generationKwh, TotalImport = importKwh };

        [Fact]
        public async Task LiveDebugDataListsDeviceAggregatorAndSiteRows()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());

            // Queried by serial number, the rows come back as the device, its aggregator and two
            // site rows.
            var debug = await site.Service.GetAppDashboardLiveDebugDataAsync(User, 7, serialNumber: "SN1");

            Assert.Equal(new[] { "Device", "Aggregator", "Site", "Site" }, debug.Data.Select(r => r.RowType));
            Assert.Equal("SingleDeviceSite", debug.Data[1].Id);
            // The device row carries the status's solar figure unchanged.
            Assert.Equal(3000m, debug.Data[0].SolarW);
            // The load of 1500 is reported with its sign flipped.
            Assert.Equal(-1500m, debug.Data[0].AcLoadW);
            // With neither a serial number nor a site id, the call throws ArgumentNullException.
            await Assert.ThrowsAsync<ArgumentNullException>(() => site.Service.GetAppDashboardLiveDebugDataAsync(User, 7));
        }

        [Fact]
        public async Task LiveSiteInfoSplitsTodaysUsageOnlyOnceLoadContributorsAreSupported()
        {
            var site = new SiteFixture();
            // A support date thirty days back turns the today widget on.
            site.Add("SN1", Status(), supportsLoadContributors: NowUtc.AddDays(-30));
            // Solar: 12000 generated less 3000 sold less 2000 charged; grid: 1000 bought; battery: 1000 discharged.
            site.Db.Totals["SN1"] = new List<TotalsDto> { Totals(site.Today, 9000, 3000, 1000, 12000, 2000, 1000) };

            var widget = (await site.Service.GetLiveSiteInfoAsync(SiteId, User, 7)).YourHomeToday;

            Assert.Equal(site.Today, widget.Date);
            // The three contributions add up to the usage: 7000 + 1000 + 1000 = 9000.
            Assert.Equal((WattHour)9000, widget.Usage.Energy);
            Assert.Equal((WattHour)7000, widget.SolarContribution.Energy);
            Assert.Equal((WattHour)1000, widget.GridContribution.Energy);
            Assert.Equal((WattHour)1000, widget.BatteryContribution.Energy);
            // The contribution inherits the accuracy flag of the day's totals, true here.
            Assert.True(widget.SolarContribution.IsAccurate);
            site.Sites.Devices.Clear();
            // Re-added without a support date, the same site gives no widget. Add also replaces
            // the per-device lookup entry.
            site.Add("SN1", Status());
            Assert.Null((await site.Service.GetLiveSiteInfoAsync(SiteId, User, 7)).YourHomeToday);
        }

        [Fact]
        public async Task EnergyFlowAndBatteryStatusOfSite()
        {
            var site = new SiteFixture();
            // 3000 solar, 500 exported, 1500 load, and 1000 charging at SoC 80.
            site.Add("SN1", Status(pvW: 3000, gridW: 500, loadW: 1500, batteryW: 1000, soc: 80));

            var flow = await site.Service.GetSiteEnergyFlowAsync(SiteId, User);
            var battery = await site.Service.GetSiteBatteryStatusAsync(SiteId, User, 7);
            var extended = await site.Service.GetSiteEnergyFlowExtendedAsync(SiteId, User);
            var debug = await site.Service.GetDebugDataForDashboard(SiteId, User);

            // One solar source carries the full 3000.
            Assert.Equal(3000, flow.Solar.Sources.Single().Watts);
            Assert.Equal(500u, flow.GridWatts);
            Assert.Equal(1000, flow.BatteryWatts);
            Assert.Equal(1500, flow.House.TotalWatts);
            Assert.Equal("Charging", battery.State);
            // SoC 80 becomes 0.8 on the 0 to 1 scale.
            Assert.Equal(0.8m, battery.SoC0to1);
            Assert.True(battery.HasBatteries);
            Assert.NotNull(extended.Flow);
            // The dashboard debug data carries the solar figure as a Watt.
            Assert.Equal((Watt)3000, debug.PVP);
        }

        /// <summary>
        /// Averages over the last hour, in watts. Solar 200 under a 500 backup load needs both
        /// sources, no solar leaves the battery alone, solar 800 covers 500 by itself, and a 30 W
        /// backup load is reported as NoBackup.
        /// </summary>
        [Theory]
        [InlineData(500, 200, BackUpSupportStatus.PVAndBatteryMeetingBackupLoad)]
        [InlineData(500, 0, BackUpSupportStatus.BatteryMeetingBackupLoad)]
        [InlineData(500, 800, BackUpSupportStatus.PVMeetingBackupLoad)]
        [InlineData(30, 0, BackUpSupportStatus.NoBackup)]
        public async Task BackupHoursSayWhatCarriesTheBackupLoad(int backupW, int solarW, BackUpSupportStatus expected)
        {
            var site = new SiteFixture();
            site.Add("SN1", Status(soc: 80));
            // The desired settings name a battery manager with two batteries. The reported
            // settings and intent stay empty.
            site.Specs.Settings["SN1"] = new DeviceInfoAndSettings(new RossReportedSettings(),
                JsonConvert.DeserializeObject<RossDesiredSettings>("{\"batteryManager\":{\"manufacturer\":\"Pylon\",\"batteryCount\":2}}"), new DeviceSettingsIntent(), null, null);
            site.Telemetry.LastHour = new SolarAndBackupPairDto { AverageBackupP = backupW * Watt.Unit, AverageSolarP = solarW * Watt.Unit };

            var backup = (await site.Service.GetSiteBatteryStatusAsync(SiteId, User, 7)).BatteryBackUp;

            Assert.Equal(expected, backup.BackUpSupport);
            // Backup hours are null exactly in the case where solar carries the load, and present
            // in every other case.
            Assert.Equal(expected == BackUpSupportStatus.PVMeetingBackupLoad, backup.HrsBackUp == null);
        }

        [Fact]
        public async Task SiteWithoutAnyStatusHasNoLiveData()
        {
            var site = new SiteFixture();
            // The device exists but has no status JSON, so every live view comes back null rather
            // than throwing.
            site.Add("SN1", null);

            Assert.Null(await site.Service.GetSiteEnergyFlowAsync(SiteId, User));
            Assert.Null(await site.Service.GetSiteInfoAsync(SiteId, User, 7));
            Assert.Null((await site.Service.GetLiveSiteInfoAsync(SiteId, User, 7)));
        }

        [Fact]
        public async Task SiteWithoutDevicesIsNotFound()
        {
            var site = new SiteFixture();

            // No device was added, so the site search holds an empty list and the service throws a
            // plain Exception naming the site.
            var error = await Assert.ThrowsAsync<Exception>(() => site.Service.GetSiteDevicesAsync(SiteId, User, CancellationToken.None));
            Assert.Equal("No site found with site id " + SiteId, error.Message);
        }

        [Fact]
        public async Task DeviceWhoseDetailsFailIsStillListedWithoutData()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // SN2's status text is not valid JSON, and it sits beside a good device.
            site.Sites.Devices.Add(new SiteDeviceDto("SN2", "{ not json", NowUtc, true, Tz, null, null, true, null, Phase.B, PhaseRole.Standalone, NowUtc));

            var devices = await site.Service.GetSiteDevicesAsync(SiteId, User, CancellationToken.None);

            // SN2 is still listed, in its place after SN1.
            Assert.Equal(new[] { "SN1", "SN2" }, devices.Select(d => d.SerialNumber));
            Assert.Null(devices[1].DataForDashboard);
            // The logged exception names both the serial and the site, for example 'SN2' of site
            // 'SITE-1'.
            Assert.Contains(site.Log.Exceptions, e => e.Message.Contains("'SN2' of site 'SITE-1'"));
        }

        [Fact]
        public async Task RenewableGaugeOverTodaySevenThirtyAndNinetyDays()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // Rows for today and for 1, 10 and 60 days back, as generation and import. The
            // repository returns all of them, so each window is chosen by the service.
            site.Db.DailyCaches["SN1"] = new List<ProductDailyCacheModel>
            {
                Cache(site.Today, 100, 0),
                Cache(site.Today.PlusDays(-1), 30, 10),
                Cache(site.Today.PlusDays(-10), 0, 40),
                Cache(site.Today.PlusDays(-60), 50, 50),
            };

            // The thirty-day window sums yesterday and ten days back: 30 of generation against 30
            // + 10 + 0 + 40 = 80. Ninety days adds the sixtieth day: 80 against 80 + 100 = 180.
            var gauge = await site.Service.GetRenewableGaugeAsync(SiteId, User);

            // Completed days only: 30/40, 30/80 = 37.5 rounds to even 38, 80/180 = 44.
            Assert.Null(gauge.PercentageRenewableToday);
            // The seven-day window holds only yesterday's completed day.
            Assert.Equal(75, gauge.PercentageRenewableSevenDays);
            Assert.Equal(38, gauge.PercentageRenewableThirtyDays);
            Assert.Equal(44, gauge.PercentageRenewableNinetyDays);
            // The dashboard's gauge keeps today's row.
            Assert.Equal(100, (await site.Service.GetSiteInfoAsync(SiteId, User, 7)).RenewableGauge.PercentageRenewableToday);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task InverterRenewableGaugeComesFromTheSiteAndIsLeftOutWhenAcCoupled(bool acCoupled)
        {
            var site = new SiteFixture();
            // The third argument of the spec is the AC-coupled flag under test.
            site.Specs.Spec = new InstallationSpecification(SpecificationFactory.Get(ModelInfo.MostConservativeSH5000), false, acCoupled, false);
            site.Db.Gauge = new RenewableGaugeDto(SiteId, 10, 20, 30, 40);
            var service = new InverterDashboardV3Service(site.Db, site.Sites, site.Specs, site.Clock, site.Telemetry, new SiteConfigurationAggregatorFactory(site.Log), site.Log);

            var gauge = await service.GetRenewableGaugeAsync("SN1", User);

            // The site gauge is passed through as the same object, or null for an AC-coupled
            // install.
            Assert.Equal(acCoupled ? null : site.Db.Gauge, gauge);
        }

        [Fact]
        public async Task SevenDayHistoryAndTodaysUsage()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // Rows for today and for three and ten days back, given as usage, sold, bought and
            // generation.
            site.Db.Totals["SN1"] = new List<TotalsDto>
            {
                Totals(site.Today, 5000, 1000, 2000, 4000),
                Totals(site.Today.PlusDays(-3), 9000, 0, 9000, 0),
                Totals(site.Today.PlusDays(-10), 7000, 500, 500, 7000),
            };

            var history = await site.Service.GetSite7DayHistoryAppAsync(SiteId, User);
            var today = await site.Service.GetSiteTodayUsageAppAsync(SiteId, User);

            var thisWeek = history.UsageThisWeek.Days.ToList();
            // Eight entries: the seven days before today plus today, oldest first.
            Assert.Equal(8, thisWeek.Count);
            Assert.Equal("Today", thisWeek.Last().Label);
            Assert.Equal((WattHour)5000, thisWeek.Last().Energy);
            // Index 4 is three days back, since index 0 is seven days back and today is index 7.
            Assert.Equal((WattHour)9000, thisWeek[4].Energy);
            // A day with no row shows as zero rather than being dropped.
            Assert.Equal((WattHour)0, thisWeek[0].Energy);
            Assert.Equal(7, history.UsageWeekBefore.Days.Count());
            // Ten days back falls in the previous seven-day block, which has seven entries.
            Assert.Equal((WattHour)7000, history.GenerationWeekBefore.Days.Single(d => d.Date == site.Today.PlusDays(-10)).Energy);
            // Today's figures come straight from today's row.
            Assert.Equal((WattHour)5000, today.Usage);
            Assert.Equal((WattHour)4000, today.Generation);
            Assert.Equal((WattHour)2000, today.Bought);
            Assert.Equal((WattHour)1000, today.Sold);
        }

        [Fact]
        public async Task SevenDayHistoryComparesCompleteWeeks()
        {
            var site = new SiteFixture();
            // A report without a battery entry.
            var device = site.Add("SN1", Status(batteryW: null));
            // Today's 99000 is far above the other days, so counting it would show at once in the
            // percentage.
            site.Db.Totals["SN1"] = new List<TotalsDto>
            {
                Totals(site.Today, 99000, 0, 0, 0),
                Totals(site.Today.PlusDays(-1), 1200, 0, 0, 0),
                Totals(site.Today.PlusDays(-8), 1000, 0, 0, 0),
            };

            var history = await site.Service.GetSite7DayHistoryAsync(SiteId, User);
            // The product dashboard's history for the same serial must give the same week-on-week
            // change.
            var service = new InverterDashboardV3Service(site.Db, site.Sites, site.Specs, site.Clock, site.Telemetry, new SiteConfigurationAggregatorFactory(site.Log), site.Log);
            var product = await service.GetProduct7DayHistoryAsync("SN1", User);

            // Today's partial day is left out of the week-on-week change: 1200 against 1000.
            Assert.Equal(20m, history.PowerUsage.PercentageComparisonPastSevenDays);
            // The seven-day total is yesterday's 1200 alone, as no other day of the last week has
            // a row.
            Assert.Equal(1200m, history.PowerUsage.PastSevenDaysWatts);
            Assert.Equal(20m, product.PowerUsage.PercentageComparisonPastSevenDays);
        }

        [Fact]
        public async Task MonthlyChartAndReport()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // First day of the site-local month.
            var thisMonth = site.Today.With(DateAdjusters.StartOfMonth);
            // Months now, six months back and fourteen months back.
            site.Db.Monthly["SN1"] = new List<MonthlySiteDataDto>
            {
                Month(thisMonth, 320000, 90000, 60000, 360000, 30000, 20000),
                Month(thisMonth.PlusMonths(-6), 200000, 0, 200000, 0, 0, 0),
                Month(thisMonth.PlusMonths(-14), 100000, 0, 100000, 0, 0, 0),
            };

            var chart = await site.Service.GetMonthlyChartAsync(SiteId, User, CancellationToken.None);
            var web = await site.Service.GetMonthlyChartAsyncByWeb(SiteId, User, CancellationToken.None);
            var report = await site.Service.GetMonthlyReportWithoutConfigAsync(SiteId, User);

            // Within twelve months only the current and six-months-back rows exist. The current
            // one is labelled "Current" and the other by its three-letter month name in the
            // invariant culture.
            Assert.Equal(new[] { "Current", thisMonth.PlusMonths(-6).ToString("MMM", System.Globalization.CultureInfo.InvariantCulture) }, chart.UsageLastTwelveMonths.Months.Select(m => m.Label));
            Assert.Equal((WattHour)320000, chart.UsageLastTwelveMonths.Months[0].Energy);
            // Fourteen months back falls outside the twelve months and is the single earlier
            // month, with its 100000 bought.
            Assert.Equal((WattHour)100000, chart.BoughtEarlier.Months.Single().Energy);
            // The web chart labels the current month by its name instead of "Current".
            Assert.Equal(thisMonth.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture), web.UsageLastTwelveMonths.Months[0].Label);
            var latest = report.Data.First();
            Assert.Equal(thisMonth, latest.Month);
            // Solar contribution is generation less sold less charged: 360000 − 90000 − 30000 =
            // 240000. With 60000 from the grid and 20000 discharged, the three add up to the
            // 320000 usage.
            Assert.Equal((WattHour)240000, latest.SolarContribution.Energy);
            Assert.Equal((WattHour)60000, latest.GridContribution.Energy);
            Assert.Equal((WattHour)20000, latest.BatteryContribution.Energy);
        }

        [Fact]
        public async Task MonthlyReportNeedsTheSupportDateAndQueriesFromIt()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());

            // Without a support date the report carries no data.
            Assert.Null((await site.Service.GetMonthlyReportAsync(SiteId, User)).Data);

            site.Sites.Devices.Clear();
            site.Add("SN1", Status(), supportsLoadContributors: new DateTime(2024, 3, 15));
            // Requested from 2024-01-01, but the device supports load contributors only from
            // 2024-03-15.
            await site.Service.GetMonthlyReportAsync(SiteId, User, "2024-01-01", "2024-06-30");

            // The query start is moved up to the support date while the requested end is kept.
            Assert.Equal(new LocalDate(2024, 3, 15), site.Db.MonthlyQueries.Single().StartQuery);
            Assert.Equal(new LocalDate(2024, 6, 30), site.Db.MonthlyQueries.Single().End);
        }

        [Fact]
        public async Task BannerAndProductLists()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            // Banner for SN1 whose last field, "Smart Hybrid 5", the banner reports as its model
            // name.
            site.Specs.Banners["SN1"] = new DashboardBannerSpecification(Quanotia.HardwareConfigurations.HardwareModel.SH5000, (Watt)6600, "Installer", (WattHour)10000, "Smart Hybrid 5");
            // SN1 reported now and SN2 an hour ago. "Garage" sits in the hardware model type slot
            // of the tuple.
            site.Sites.SerialRows = new List<(string, DateTime?, string, string)> { ("SN1", NowUtc, "Garage", SiteId), ("SN2", NowUtc.AddHours(-1), null, SiteId) };
            // Battery details exist for SN1 only.
            site.Sites.BatteryInfos = new List<BatteryInverterInformationDto> { new BatteryInverterInformationDto { ProductSerialNumber = "SN1", BatteryCapacity = "10000", InverterModel = "SH5000" } };

            var banner = await site.Service.GetSiteBannerInfoAsync(SiteId, User, true, CancellationToken.None);
            var products = await site.Service.GetSiteProductsWithSiteAsync(SiteId, User);
            var withProducts = await site.Service.GetSiteBannerInfoWithProductsAsync(SiteId, User, true, CancellationToken.None);

            // The customer name is the user's first and last name from Users.
            Assert.Equal("Home Owner", banner.CustomerName);
            // The test expects a single product here, whose display name is SN1's "Garage".
            Assert.Equal("Garage", withProducts.Products.Single().ProductDisplayname);
            Assert.Equal("Smart Hybrid 5", banner.ModelName);
            // The site entry "My System" comes first, then the products in row order.
            Assert.Equal(new[] { "My System", "SN1", "SN2" }, products.Products.Select(p => p.Name));
            Assert.False(products.Products[0].IsOnline);
            Assert.True(products.Products[1].IsOnline);
            Assert.Equal("10000", products.Products[1].BatteryCapacity);
            // SN2 has no battery details, so its inverter model is empty, not null.
            Assert.Equal("", products.Products[2].InverterModel);
            // Without a user id the list is empty.
            Assert.Empty((await site.Service.GetSiteProductsWithSiteAsync(SiteId, null)).Products);
        }

        [Fact]
        public async Task OfflineInvertersAreGroupedByModel()
        {
            var site = new SiteFixture();
            // SN2 last seen an hour ago, SN1 never, and SN3 at the real current time.
            site.Sites.Products = new List<ProductInfoLightVM>
            {
                new ProductInfoLightVM { Number = "SN2", Model = "SH", LastSystemStatusReceived = NowUtc.AddHours(-1) },
                new ProductInfoLightVM { Number = "SN1", Model = "SH", LastSystemStatusReceived = null },
                new ProductInfoLightVM { Number = "SN3", Model = "SH", LastSystemStatusReceived = DateTime.UtcNow },
            };

            var offline = await site.Service.GetSiteOfflineInvertersAsync(User, SiteId);

            // One group, since all share a model. Its model name comes from the display name that
            // Specs returns.
            var group = Assert.Single(offline);
            Assert.Equal("SH5000", group.Model);
            // The display keeps the list order of the two offline products, while Number holds
            // SN1.
            Assert.Equal("SN2, SN1", group.NumberDisplay);
            Assert.Equal("SN1", group.Number);
        }

        [Theory]
        [InlineData(UserType.InstallerCompany, false, true, true)]
        [InlineData(UserType.HomeUser, false, false, false)]
        [InlineData(UserType.HomeUser, true, false, true)]
        public async Task SiteProductAccessFlags(UserType userType, bool hasAnalysis, bool admin, bool charts)
        {
            // The flag is set on the process environment and stays set for later tests in the same
            // process.
            Environment.SetEnvironmentVariable("FeatureToggle.SiteChartFeature", "true");
            var site = new SiteFixture();
            // Monitor read is granted in every case. The user type and analysis flag vary.
            site.Sites.Access = new SiteAccessDetails { UserType = userType, HasAnalysis = hasAnalysis, HasMonitorRead = true, ProductOwnerId = "owner" };

            var dto = await site.Service.GetSiteProductDtoAsync(SiteId, User);

            Assert.Equal(admin, dto.HasAccessToAdmin);
            Assert.Equal(admin, dto.HasAccessToUserAccess);
            Assert.Equal(charts, dto.HasAccessToCharts);
            site.Sites.Access = null;
            // No access details gives a null result instead of an exception.
            Assert.Null(await site.Service.GetSiteProductDtoAsync(SiteId, User));
        }

        [Fact]
        public async Task SiteInfoAndMergeThroughTheSiteRepository()
        {
            var site = new SiteFixture();
            site.Sites.Info = new SiteInfoDto { Site = SiteId };
            // A connected SN1 on version 2.20 is the only candidate for the merge.
            site.Sites.CoordinatorSiteData = new List<SiteCoordinatorSiteData> { new SiteCoordinatorSiteData { SerialNumber = "SN1", SiteId = SiteId, IsConnected = true, RossVersion = new Version(2, 20), ManufactureSerialNumber = 1 } };
            site.Db.RoleSiteIds = new List<InverterRoleSiteId> { new InverterRoleSiteId { SerialNumber = "SN1", Version = "2.20.0" } };

            // The overload taking the user first returns the repository's object itself.
            Assert.Same(site.Sites.Info, await site.Service.GetSiteInfoAsync(User, SiteId));
            await site.Service.MergeProductsToSiteAsync(SiteId, "SN1", User);

            Assert.Equal((SiteId, "SN1"), site.Sites.Merged.Single());
            // Merging also saves a coordinator configuration that contains SN1.
            Assert.Equal("SN1", site.Db.SavedCoordinators.DeviceConfiguration.Single().SerialNumber);
        }

        [Fact]
        public async Task InverterDashboardProductsAndOfflineInverter()
        {
            var site = new SiteFixture();
            // SN1 and SN2 are on the same site.
            site.Sites.SnProducts = new List<SiteProductInformation>
            {
                new SiteProductInformation { SiteId = SiteId, Product = "SN1", LastSystemStatusReceived = NowUtc },
                new SiteProductInformation { SiteId = SiteId, Product = "SN2", LastSystemStatusReceived = NowUtc },
            };
            // A product carrying only its serial number.
            site.Db.Product = new ProductInfoLight { SerialNumber = "SN1" };
            var service = new InverterDashboardV3Service(site.Db, site.Sites, site.Specs, site.Clock, site.Telemetry, new SiteConfigurationAggregatorFactory(site.Log), site.Log);

            var products = await service.GetSiteProductsForProductWithSiteAsync("SN2", User);
            var unknown = await service.GetSiteProductsForProductWithSiteAsync("SN9", User);
            var offline = await service.GetProductOfflineInverterAsync(User, "SN1");

            Assert.Equal(SiteId, products.Site.Name);
            Assert.True(products.Products.Single(p => p.IsSelected).Name == "SN2");
            // For a serial not on the site, the product list is null and one exception is logged.
            Assert.Null(unknown.Products);
            Assert.Single(site.Log.Exceptions);
            // The offline entry reports SN1 as offline, with the model name that Specs returns.
            Assert.False(offline.IsOnline);
            Assert.Equal("SH5000", offline.ModelName);
            Assert.Same(site.Db.Product, await service.GetProductAsync("SN1", User));
            // A blank serial also yields no products. It is called after the log check, so
            // whatever it logs is not counted.
            Assert.Null((await service.GetSiteProductsForProductWithSiteAsync(" ", User)).Products);
        }

        /// <summary>
        /// Only the RB600 at SoC 98, over a threshold of 97 and with status Idle, is shown full.
        /// Status "charging", SoC 96, another model or a missing threshold all give false.
        /// </summary>
        [Theory]
        [InlineData("RB600", 98.0, 97.0, "Idle", true)]
        [InlineData("RB600", 98.0, 97.0, "charging", false)]
        [InlineData("RB600", 96.0, 97.0, "Idle", false)]
        [InlineData("Other", 98.0, 97.0, "Idle", false)]
        [InlineData("RB600", 98.0, null, "Idle", false)]
        public async Task BatterySoCIsShownAsFullOnlyForRb600AtTheThreshold(string model, double soc, double? threshold, string status, bool expected)
        {
            var site = new SiteFixture();
            site.Add("SN1", Status(batteryModel: model));
            // Lists SN1 as a product of the site.
            site.Sites.Products = new List<ProductInfoLightVM> { new ProductInfoLightVM { Number = "SN1" } };

            var full = await site.Service.IsUpdateSocTo100(SiteId, (decimal?)threshold, (decimal)soc, status, User);

            Assert.Equal(expected, full);
        }
    
        // ---------------------------------------------------------------- charts

        private ChartService Charts(SiteFixture site, Storage storage, ProductUsers users)
            => new ChartService(site.Service, new SiteConfigurationAggregatorFactory(site.Log), site.Log, storage, users);

        [Fact]
        public async Task ChartConfigurationAndDataPointsOfSite()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            var storage = new Storage();
            var day = new LocalDate(2024, 5, 1);
            // Sydney midnight of 1 May 2024 as Unix seconds. The lenient mapping picks a local
            // instant even across a clock change.
            var startEpoch = day.AtMidnight().InZoneLeniently(DateTimeZoneProviders.Tzdb["Australia/Sydney"]).ToInstant().ToUnixTimeSeconds();
            var reading = Status(pvW: 2500);
            // The reading lies ten minutes into that day.
            reading.Epoch = startEpoch + 600;
            // A reading without a grid-interactive port still charts, with a gap for that value.
            reading.GridInteractivePort = null;
            // Only the Azure view holds readings.
            storage.Statuses[CloudPlatformType.Azure] = new List<SystemStatus> { reading };
            var charts = Charts(site, storage, new ProductUsers());

            var config = await charts.GetChartConfigurationForSite(SiteId, User, CancellationToken.None);
            // Start and end dates are in day/month/year form.
            var points = await charts.GetChartDataPointsForSite(new ChartsSitePlotOptions { SiteId = SiteId, StartDate = "01/05/2024", EndDate = "30/05/2024" },
                DateTimeZoneProviders.Tzdb["Australia/Sydney"], 2, User, 600, CancellationToken.None);

            // The configuration reports the device's time zone string, Tz.
            Assert.Equal(Tz, config.Timezone);
            Assert.True(config.HasBattery);
            // One series for the whole system and one per device.
            Assert.Equal(new[] { "System", "SN1" }, points.Keys);
            Assert.Equal(2500, points["System"].Single().Solar_P);
            // Two days shared by one device and the site series: one day is read, from both stores.
            Assert.Equal(startEpoch + 86400, storage.Requests.Max(r => r.End));
            // Reads were made through both platform views, in the order listed.
            Assert.Equal(new[] { CloudPlatformType.Tuya, CloudPlatformType.Azure }, storage.Requests.Select(r => r.Platform).Distinct());
        }

        [Fact]
        public async Task ChartsAreRefusedToACustomerWithoutAnalysis()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status());
            var users = new ProductUsers();
            // This is the same Details object the service reads, so the change takes effect.
            users.Details.HasAnalysis = false;

            // Without analysis access the chart configuration is refused with a plain Exception.
            await Assert.ThrowsAsync<Exception>(() => Charts(site, new Storage(), users).GetChartConfigurationForSite(SiteId, User, CancellationToken.None));
            // A start date in year-month-day form is refused with ArgumentException. The end date
            // here uses day/month/year.
            Assert.Throws<ArgumentException>(() => ChartService.GetStartAndEndDateEpoch("2024-05-01", "30/05/2024", DateTimeZone.Utc));
        }

        // ---------------------------------------------------------------- device settings

        private class SettingsFixture
        {
            public readonly Logger Log = new();
            public readonly Specs Specs = new();
            public readonly SiteRepo Sites = new();
            public readonly ProductDb Db = new();
            public readonly Devices Devices = new();
            public readonly Hub Hub = new();

            /// <summary>
            /// Each access builds a new service with a fresh clock around the fixture's shared
            /// objects.
            /// </summary>
            public DeviceSettingsService Service => new DeviceSettingsService(Log, new Clock(), Hub, Sites, Specs, Db, Devices);

            public void AddDevice(string serialNumber, string cloud = null)
            {
                // Empty reported settings, desired settings and intent.
                Specs.Settings[serialNumber] = new DeviceInfoAndSettings(new RossReportedSettings(), new RossDesiredSettings(), new DeviceSettingsIntent(), null, null);
                // The device id is "device-" plus the serial. The last argument is the cloud
                // value. The tests show null routing to the Azure hub view and "Tuya" to the Tuya
                // view.
                Devices.BySerial[serialNumber] = new DeviceFull(Guid.NewGuid(), null, "device-" + serialNumber, serialNumber, NowUtc, null, null, null, null, cloud);
                // Also lists the product on the site.
                Sites.Products.Add(new ProductInfoLightVM { Number = serialNumber });
            }
        }

        [Fact]
        public async Task SoftSiteLimitsGoToTheDatabaseAndTheDeviceTwin()
        {
            var settings = new SettingsFixture();
            settings.AddDevice("SN1");
            // SN1 is the site's primary product, so the soft limits reach it.
            settings.Sites.Primary = "SN1";

            // 3000 W as the first limit and null as the second. The null is not read as unlimited.
            await settings.Service.ApplyNewSiteSoftLimitsToDeviceTrustedAsync(SiteId, 3000 * Watt.Unit, null, treatNullAsUnlimited: false);

            // One database write, with the patch and the intent both carrying 3000.
            var (id, patch, intent) = settings.Devices.Patches.Single();
            Assert.Equal(settings.Devices.BySerial["SN1"].Id, id);
            Assert.Contains("3000", patch);
            Assert.Contains("3000", intent);
            var twin = settings.Hub.Desired.Single();
            Assert.Equal((CloudPlatformType.Azure, "device-SN1"), (twin.Platform, twin.DeviceId));
            // The desired JSON is the same patch wrapped under properties, desired and settings.
            Assert.StartsWith("{\"properties\": {\"desired\": {\"settings\": " + patch, twin.Json);
        }

        [Fact]
        public async Task JsonPatchNeedsAccessAndReachesTuyaDevicesThroughTheirHub()
        {
            var settings = new SettingsFixture();
            settings.AddDevice("SN1", "Tuya");
            settings.Db.HasAccess = false;

            // Without product access the user-facing patch is refused before anything is written.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => settings.Service.UpdateDesiredDeviceSettingsFromJsonPatchAsync(User, "SN1", "{\"a\":1}"));
            settings.Db.HasAccess = true;
            // With updateDeviceSettings false, only the hub is written.
            await settings.Service.UpdateDesiredDeviceSettingsFromObjectPatchAsync(User, "SN1", new { a = 1 }, updateDeviceSettings: false);
            // The trusted path skips the access check and writes both the hub and the database.
            await settings.Service.UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync("SN1", "{\"b\":2}");

            // Each hub write wraps its patch under settings, in call order.
            Assert.Equal(new[] { "{\"settings\": {\"a\":1} }", "{\"settings\": {\"b\":2} }" }, settings.Hub.Desired.Select(d => d.Json));
            Assert.All(settings.Hub.Desired, d => Assert.Equal(CloudPlatformType.Tuya, d.Platform));
            // Only the trusted patch reached the database.
            Assert.Equal("{\"b\":2}", settings.Devices.Patches.Single().Patch);
            // An unknown serial throws a plain Exception.
            await Assert.ThrowsAsync<Exception>(() => settings.Service.UpdateDesiredDeviceSettingsFromJsonPatchTrustedAsync("SN9", "{}"));
        }

        [Fact]
        public async Task RampRateFirmwareRetryResetAndAgeingMode()
        {
            var settings = new SettingsFixture();
            settings.AddDevice("SN1");

            // No primary product is set, so there is no rate limit.
            Assert.Null(await settings.Service.GetPowerRateLimitForSiteTrustedAsync(SiteId));
            await settings.Service.ResetInverterFirmwareUpdateRetries("SN1");
            await settings.Service.EnsureInverterIsOutOfAgingMode("SN1");

            // The firmware-retry reset is one direct command to the device id.
            Assert.Equal(("device-SN1", "reset_firmware_fetcher"), settings.Hub.Commands.Single());
            // Leaving ageing mode made one desired-property write.
            Assert.Single(settings.Hub.Desired);
            var error = await Assert.ThrowsAsync<Exception>(() => settings.Service.ResetInverterFirmwareUpdateRetries("SN9"));
            // An unknown serial throws with this message, and the failure is also written through
            // Error.
            Assert.Contains("No device found for product SN9.", error.Message);
            Assert.Contains(settings.Log.Lines, l => l.StartsWith("ResetInverterFirmwareUpdateRetries failed for product SN9"));
        }

        // ---------------------------------------------------------------- operating envelopes

        private static readonly DateTime MinuteUtc = new DateTime(2024, 5, 1, 10, 7, 0, DateTimeKind.Utc);

        /// <summary>
        /// Envelope running one hour from its start on SiteId. Tests pass reportedStartUtc to model
        /// an envelope whose start is already reported. The devices become the site's inverter
        /// list.
        /// </summary>
        private static OperatingEnvelopeForStatusReporting Envelope(string eventId, DateTime startUtc, DateTime? reportedStartUtc = null, params BaseAboutDeviceLite[] devices)
            => new OperatingEnvelopeForStatusReporting(eventId, startUtc, startUtc.AddHours(1), null, 1000, Guid.Empty, SiteId, null, null, null, false,
                startUtc.AddHours(-1), reportedStartUtc, null, "Published", devices.ToList());

        private static SystemStatusWithTelemetry Reading(string software, DateTime dateUtc, string activeSchedule = null, params Error[] errors)
        {
            var status = Status(dateUtc: dateUtc);
            // Status at the given time, then its firmware version and its errors replaced.
            status.OuijaBoard.SoftwareVersion = software;
            status.SystemStatusErrors = errors.ToList();
            // Device telemetry lists the active schedule, or no schedule when null.
            var device = new Quanotia.Contracts.Telemetry.RossDeviceTelemetry
            {
                Schedules = new Quanotia.Contracts.Telemetry.ScheduleTelemetry(activeSchedule == null ? new List<string>() : new List<string> { activeSchedule })
            };
            // Pairs the status with its telemetry at the same time.
            return new SystemStatusWithTelemetry(status, new RossTelemetry(device, null, null, dateUtc));
        }

        [Fact]
        public async Task EnvelopeStartIsAcknowledgedFromTheActiveSchedule()
        {
            var log = new Logger();
            var envelopes = new Envelopes();
            var store = new StatusStore();
            var device = new BaseAboutDeviceLite("SN1", Phase.A, PhaseRole.Standalone);
            // The envelope started two minutes before the minute.
            var start = MinuteUtc.AddMinutes(-2);
            envelopes.Due = new List<OperatingEnvelopeForStatusReporting> { Envelope("ev.1", start, null, device) };
            // Nothing on the first platform, so the second is read.
            store.Statuses[(CloudPlatformType.Azure, "SN1")] = new List<SystemStatusWithTelemetry> { Reading("3.2.0", MinuteUtc.AddSeconds(-30), "ev1") };
            // The clock reads 42 seconds into 10:07.
            var clock = new Clock { Now = Instant.FromDateTimeUtc(MinuteUtc.AddSeconds(42)) };

            // Five-minute grace period for device confirmation.
            await new EnvelopeAcknowledgmentProcessor(log, clock, envelopes, store, TimeSpan.FromMinutes(5))
                .CheckAndAcknowledgeEnvelopeActions(Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);

            var ack = envelopes.Saved.Single();
            // The start is confirmed at the envelope's scheduled start, not at the reading time.
            // The reading's schedule is "ev1" while the event is "ev.1", and the acknowledgment is
            // still expected.
            Assert.Equal(("ev.1", (DateTime?)start, (DateTime?)null), (ack.EventId, ack.StartConfirmedUtc, ack.FinishConfirmedUtc));
            // A checked-count metric is written on each run.
            Assert.Contains(log.Metrics, m => m.Name.EndsWith("Envelopes checked"));
        }

        private static async Task<OperatingEnvelopeAcknowledgment> Acknowledge(OperatingEnvelopeForStatusReporting envelope, params SystemStatusWithTelemetry[] readingPerDevice)
        {
            // One due envelope per call.
            var envelopes = new Envelopes { Due = new List<OperatingEnvelopeForStatusReporting> { envelope } };
            var store = new StatusStore();
            for (var i = 0; i < readingPerDevice.Length; i++)
            {
                // Reading i goes under device i of the envelope, on the Quanotia platform only.
                store.Statuses[(CloudPlatformType.Quanotia, envelope.SiteDevices[i].SerialNumber)] = new List<SystemStatusWithTelemetry> { readingPerDevice[i] };
            }

            // The clock is exactly MinuteUtc, with no grace period.
            await new EnvelopeAcknowledgmentProcessor(new Logger(), new Clock { Now = Instant.FromDateTimeUtc(MinuteUtc) }, envelopes, store, TimeSpan.Zero)
                .CheckAndAcknowledgeEnvelopeActions(Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);
            // Null when nothing was saved.
            return envelopes.Saved.SingleOrDefault();
        }

        [Fact]
        public async Task EnvelopeStartAndFinishAreReadFromTheDevicesLimitAlarms()
        {
            var device = new BaseAboutDeviceLite("SN1", Phase.A, PhaseRole.Standalone);
            // Limit alarm for ev-2, fifty minutes ago.
            var started = new Error(SystemStatusError.Inverter, "ev-2", StatusAlarmType.ActivePowerLimitAlarmType, null, MinuteUtc.AddMinutes(-50), 1);
            // Cleared alarm for ev-2, one minute ago.
            var cleared = new Error(SystemStatusError.Inverter, "ev-2", StatusAlarmType.ActivePowerLimitClearedAlarmType, null, MinuteUtc.AddMinutes(-1), 1);
            // The same alarm type, but for another event.
            var other = new Error(SystemStatusError.Inverter, "ev-3", StatusAlarmType.ActivePowerLimitAlarmType, null, MinuteUtc, 1);
            // Start not yet reported.
            var waiting = Envelope("ev-2", MinuteUtc.AddHours(-1), null, device);
            // Start already reported fifty minutes ago.
            var running = Envelope("ev-2", MinuteUtc.AddHours(-1), MinuteUtc.AddMinutes(-50), device);

            // The ev-2 alarm gives its own time as the start. The ev-3 alarm listed before it is
            // passed over.
            Assert.Equal(MinuteUtc.AddMinutes(-50), (await Acknowledge(waiting, Reading("2.20.0", MinuteUtc, null, other, started))).StartConfirmedUtc);
            // Only another event's alarm, so nothing is saved.
            Assert.Null(await Acknowledge(waiting, Reading("2.20.0", MinuteUtc, null, other)));
            // The cleared alarm's time becomes the finish.
            Assert.Equal(MinuteUtc.AddMinutes(-1), (await Acknowledge(running, Reading("2.20.0", MinuteUtc, null, cleared))).FinishConfirmedUtc);
            // With the schedule still active the envelope has not finished; once it is gone the telemetry time stands in.
            Assert.Null(await Acknowledge(running, Reading("3.2.0", MinuteUtc, "ev-2")));
            // The 3.2.0 reading has no active schedule, so the finish is the reading's own time, 5
            // s before the minute.
            Assert.Equal(MinuteUtc.AddSeconds(-5), (await Acknowledge(running, Reading("3.2.0", MinuteUtc.AddSeconds(-5)))).FinishConfirmedUtc);
        }

        [Fact]
        public async Task MultiDeviceSiteWithoutOneCoordinatorIsCheckedOnEveryDevice()
        {
            var started = new Error(SystemStatusError.Inverter, "ev-4", StatusAlarmType.ActivePowerLimitAlarmType, null, MinuteUtc.AddMinutes(-3), 1);
            // Two workers, neither of them a coordinator.
            var envelope = Envelope("ev-4", MinuteUtc.AddHours(-1), null,
                new BaseAboutDeviceLite("SN1", Phase.A, PhaseRole.Worker), new BaseAboutDeviceLite("SN2", Phase.A, PhaseRole.Worker));

            // Only SN2's reading carries the alarm.
            var ack = await Acknowledge(envelope, Reading("2.20.0", MinuteUtc), Reading("2.20.0", MinuteUtc, null, started));

            // One device's alarm is enough for the whole site.
            Assert.Equal(MinuteUtc.AddMinutes(-3), ack.StartConfirmedUtc);
        }

        [Fact]
        public async Task EnvelopeSiteThatFailsIsLoggedAndTheOthersAreStillChecked()
        {
            var log = new Logger();
            var envelopes = new Envelopes();
            var store = new StatusStore();
            var started = new Error(SystemStatusError.Inverter, "ev-6", StatusAlarmType.ActivePowerLimitAlarmType, null, MinuteUtc.AddMinutes(-3), 1);
            // The first envelope's only device makes the store throw. The second is on another
            // site.
            envelopes.Due = new List<OperatingEnvelopeForStatusReporting>
            {
                Envelope("ev-5", MinuteUtc.AddHours(-1), null, new BaseAboutDeviceLite("BROKEN", Phase.A, PhaseRole.Standalone)),
                new OperatingEnvelopeForStatusReporting("ev-6", MinuteUtc.AddHours(-1), MinuteUtc, null, 1000, Guid.Empty, "SITE-2", null, null, null, false,
                    MinuteUtc.AddHours(-2), null, null, "Published", new List<BaseAboutDeviceLite> { new BaseAboutDeviceLite("SN2", Phase.A, PhaseRole.Standalone) }),
            };
            // SN2's reading carries the ev-6 start alarm.
            store.Statuses[(CloudPlatformType.Quanotia, "SN2")] = new List<SystemStatusWithTelemetry> { Reading("2.20.0", MinuteUtc, null, started) };

            await new EnvelopeAcknowledgmentProcessor(log, new Clock { Now = Instant.FromDateTimeUtc(MinuteUtc) }, envelopes, store, TimeSpan.Zero)
                .CheckAndAcknowledgeEnvelopeActions(Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);

            // The second envelope is still acknowledged after the first one failed.
            Assert.Equal("ev-6", envelopes.Saved.Single().EventId);
            // The failure is recorded exactly once, with the store's message.
            Assert.Equal("storage down", log.Exceptions.Single().Message);
        }
    
        // ---------------------------------------------------------------- subscriptions

        private static SubscriptionStateManager StateManager(Subscriptions repository) => new SubscriptionStateManager(repository, new SiteRepo(), new ProductUsers());

        /// <summary>
        /// Offboarded followed by deactivation moves to Inactive. Active followed by Quanotia
        /// onboarding is refused, hence the null after.
        /// </summary>
        [Theory]
        [InlineData(SubscriptionState.Offboarded, SubscriptionEvent.SubscriptionDeactivatedEvent, SubscriptionState.Inactive)]
        [InlineData(SubscriptionState.Active, SubscriptionEvent.QuanotiaOnboardedEvent, null)]
        public async Task SubscriptionStateMachineMovesOnlyAlongItsTable(SubscriptionState before, SubscriptionEvent theEvent, SubscriptionState? after)
        {
            var repository = new Subscriptions();
            // Start state for subscriber 7 on SiteId.
            repository.States[(7, SiteId)] = before;

            var result = await StateManager(repository).CompleteEvent(7, SiteId, "data", theEvent);

            // Success only when the state moves. Otherwise the state is unchanged and nothing is
            // recorded.
            Assert.Equal(after != null, result.Success);
            Assert.Equal(after ?? before, repository.States[(7, SiteId)]);
            Assert.Equal(after == null ? 0 : 1, repository.Progressed.Count);
        }

        [Fact]
        public async Task OnboardingFromEitherSideReachesActiveAndRefusesARepeat()
        {
            var repository = new Subscriptions();
            var manager = StateManager(repository);

            // With no state stored the site reads as Inactive, and partner onboarding moves first.
            Assert.True((await manager.CompletePartnerOnboardedEvent(7, SiteId, null)).Success);
            Assert.True((await manager.CompleteQuanotiaOnboardedEvent(7, SiteId, null)).Success);
            // Once both sides are onboarded, the site is listed as onboarded.
            Assert.Equal(SiteId, (await manager.GetOnboarded(7)).Single().PublicSiteId);
            // The login event completes activation.
            Assert.True((await manager.CompleteEvent(7, SiteId, null, SubscriptionEvent.ProductUserCanLoginEvent)).Success);
            // Repeating partner onboarding from Active is refused.
            var refused = await manager.CompletePartnerOnboardedEvent(7, SiteId, null);

            Assert.Equal(new[] { SubscriptionState.PartnerOnboarded, SubscriptionState.Onboarded, SubscriptionState.Active }, repository.Progressed.Select(p => p.New));
            Assert.False(refused.Success);
            Assert.Equal("Unable to SetPartnerOnboarded, due to current subscription state.", refused.Message);
            // Active counts as an active subscription.
            Assert.True(SubscriptionStateManager.IsSubscriptionActive(repository.States[(7, SiteId)]));
        }

        [Fact]
        public async Task OffboardingFromEitherSideEndsOffboarded()
        {
            var repository = new Subscriptions();
            repository.States[(7, SiteId)] = SubscriptionState.Active;
            var manager = StateManager(repository);

            // From Active, the Quanotia side offboards first.
            Assert.True((await manager.CompleteQuanotiaOffboardedEvent(7, SiteId, null)).Success);
            Assert.True((await manager.CompletePartnerOffboardedEvent(7, SiteId, null)).Success);
            // A repeat after both sides have offboarded is refused.
            Assert.False((await manager.CompleteQuanotiaOffboardedEvent(7, SiteId, null)).Success);

            Assert.Equal(SubscriptionState.Offboarded, repository.States[(7, SiteId)]);
        }

        [Fact]
        public async Task PartnerOnboardingFiresOnceAndNeedsAKnownPartner()
        {
            var repository = new Subscriptions();
            var manager = StateManager(repository);

            // "Partner" resolves to 7, and SN1 resolves to SiteId through SiteRepo.
            var first = await manager.CompletePartnerOnboarding(User, "Partner", "SN1");
            var again = await manager.CompletePartnerOnboardingTrusted(7, SiteId);
            // An unknown partner name is refused.
            var unknown = await manager.CompletePartnerOnboarding(User, "Nobody", "SN1");

            Assert.True(first.PartnerEventComplete);
            // The state text comes from the extended details, written as the enum name.
            Assert.Equal("PartnerOnboarded", first.ExtendedDetail.State);
            Assert.True(again.PartnerEventComplete);
            // The trusted repeat reports the partner event as done but makes no second transition.
            Assert.Single(repository.Progressed);
            Assert.Equal("Insufficient Access.", unknown.ResultMessage);
        }

        [Fact]
        public async Task PartnerOffboardingFiresFromActive()
        {
            var repository = new Subscriptions();
            repository.States[(7, SiteId)] = SubscriptionState.Active;

            // Partner offboarding from Active.
            var offboarding = await StateManager(repository).CompletePartnerOffboarding(User, "Partner", "SN1");

            Assert.True(offboarding.PartnerEventComplete);
            // The partner side is done but the full transition is not.
            Assert.False(offboarding.FullTransitionComplete);
            Assert.Equal(SubscriptionState.PartnerOffboarded, repository.States[(7, SiteId)]);
        }

        /// <summary>
        /// Active sets both flags. PartnerOnboarded sets only onboarded, PartnerOffboarded only
        /// active, and Inactive neither.
        /// </summary>
        [Theory]
        [InlineData(SubscriptionState.PartnerOnboarded, false, true)]
        [InlineData(SubscriptionState.Active, true, true)]
        [InlineData(SubscriptionState.PartnerOffboarded, true, false)]
        [InlineData(SubscriptionState.Inactive, false, false)]
        public async Task PartnerSeesActiveAndOnboardedFlagsOfTheState(SubscriptionState state, bool active, bool onboarded)
        {
            var repository = new Subscriptions();
            repository.States[(7, SiteId)] = state;

            var response = await StateManager(repository).GetStateForPartnerTrusted(7, SiteId);

            Assert.Equal((active, onboarded), (response.IsActive, response.IsPartnerOnboarded));
        }

        [Fact]
        public async Task ActivationAndDeactivationWriteTheirStateDirectly()
        {
            var repository = new Subscriptions();
            var manager = StateManager(repository);

            // Activation writes the site's new state directly.
            await manager.CompleteActivateSubscription(7, new List<string> { "site-a" });
            await manager.CompleteDeactivateSubscription(7, new List<string> { "site-b" }, markAsActioned: false);

            var (activated, activatedPrior) = repository.Added[0];
            // The activated entry carries site-a and Active.
            Assert.Equal(("site-a", SubscriptionState.Active), (activated.Single().InternalSiteId, activated.Single().State));
            Assert.NotNull(activated.Single().StateActionedAtUtc);
            // Activation sets an actioned time and passes the prior-actioned flag as true.
            Assert.True(activatedPrior);
            Assert.Equal(SubscriptionState.Inactive, repository.Added[1].States.Single().State);
            // With markAsActioned false, the deactivation has no actioned time.
            Assert.Null(repository.Added[1].States.Single().StateActionedAtUtc);
        }

        /// <summary>
        /// A partner's event manager, as the host of the subscription jobs writes one: the partner
        /// completes its own onboarding automatically and leaves offboarding to a person.
        /// </summary>
        private class PartnerEventManager : SubscriptionEventManager
        {
            public PartnerEventManager(ISubscriptionStateManager stateManager, ISubscriptionApiRepository repository, ILoggerService log)
                : base(stateManager, repository, log)
            {
            }

            /// <summary>
            /// The name the base class looks up. It resolves to 7 through SubscriberIds.
            /// </summary>
            public override string GetSubscriberName() => "Partner";

            /// <summary>
            /// The partner completes its onboarding at once.
            /// </summary>
            protected override SubscriptionEventProcessResult HandlePartnerCompleteOnboardingEvent(SubscriberStateProgressionDto subscription) => SubscriptionEventProcessResult.EventCompleted;

            /// <summary>
            /// Offboarding is not successful but is marked actioned, with "email sent" kept as
            /// state data.
            /// </summary>
            protected override SubscriptionEventProcessResult HandlePartnerCompleteOffboardingEvent(SubscriberStateProgressionDto subscription)
                => new SubscriptionEventProcessResult(success: false, actioned: true, stateData: "email sent");
        }

        /// <summary>
        /// Pending progression for subscriber 7 with internal id "internal-" plus the site. The id
        /// given here comes back as SiteSubscriberStateId in actioned records.
        /// </summary>
        private static SubscriberStateProgressionDto Pending(string site, SubscriptionState state, long id)
            => new SubscriberStateProgressionDto(7, site, "internal-" + site, null, null, id, state, null, NowUtc, null);

        [Fact]
        public async Task PendingSubscriptionEventsAreProcessedByState()
        {
            var repository = new Subscriptions();
            var log = new Logger();
            // A starts as QuanotiaOnboarded.
            repository.States[(7, "A")] = SubscriptionState.QuanotiaOnboarded;
            // Five pending states, ids 1 to 5 for sites A to E.
            repository.Unactioned = new List<SubscriberStateProgressionDto>
            {
                Pending("A", SubscriptionState.PartnerCompletetOnboarding, 1),
                Pending("B", SubscriptionState.Inactive, 2),
                Pending("C", SubscriptionState.SiteActive, 3),
                Pending("D", SubscriptionState.PartnerCompletetOffboarding, 4),
                Pending("E", SubscriptionState.Onboarded, 5),
            };

            await new PartnerEventManager(StateManager(repository), repository, log).ProcessAsync();

            // A's partner-completed onboarding moves it to Onboarded.
            Assert.Equal(SubscriptionState.Onboarded, repository.States[(7, "A")]);
            // Only B and D are marked actioned, in that order.
            Assert.Equal(new long[] { 2, 4 }, repository.Actioned.Select(a => a.SiteSubscriberStateId));
            // D's record carries the state data from the offboarding handler.
            Assert.Equal("email sent", repository.Actioned[1].StateData);
            // C's internal id is added through AddSiteToVPPAsync.
            Assert.Equal("internal-C", repository.VppAdded.Single());
            // C also gets one new Active state.
            Assert.Equal(SubscriptionState.Active, repository.Added.Single().States.Single().State);
            // Four events are counted as processed, and the failed one carries Onboarded as its
            // properties, which is E's state.
            Assert.Equal(4, log.Metrics.Count(m => m.Name == "Subscription Event Processed"));
            Assert.Equal(SubscriptionState.Onboarded, log.Metrics.Single(m => m.Name == "Subscription Event Failed").Properties);
        }

        [Fact]
        public async Task SubscriptionEventsNeedAKnownSubscriberAndSurviveAFailedDeactivation()
        {
            var repository = new Subscriptions();
            var log = new Logger();
            repository.Unactioned = new List<SubscriberStateProgressionDto> { Pending("BROKEN", SubscriptionState.SiteInactive, 1) };
            // The internal id is set to BROKEN so that removing the site throws.
            repository.Unactioned[0].InternalSiteId = "BROKEN";

            await new PartnerEventManager(StateManager(repository), repository, log).ProcessAsync();
            // After clearing, the second run cannot resolve "Partner".
            repository.SubscriberIds.Clear();
            await new PartnerEventManager(StateManager(repository), repository, log).ProcessAsync();

            // Only the first run reached the removal and logged its exception.
            Assert.Equal("plant down", log.Exceptions.Single().Message);
            // No state was added after the failed removal.
            Assert.Empty(repository.Added);
            // The second run stops after logging this line.
            Assert.Contains("Subscriber 'Partner' not set up. Aborting", log.Lines);
        }

        // ---------------------------------------------------------------- site coordinator

        private static SiteCoordinatorSiteData Candidate(string serialNumber, int manufactureSerial, bool connected = true, string role = null, bool gridTie = false, int minor = 20)
            => new SiteCoordinatorSiteData
            {
                SerialNumber = serialNumber, SiteId = SiteId, IsConnected = connected, RossVersion = new Version(2, minor), Model = "SH5000",
                ManufactureDate = new DateTime(2023, 1, 1), ManufactureSerialNumber = manufactureSerial, SiteRole = role, IsGridTie = gridTie
            };

        /// <summary>
        /// Coordinator service with its own empty storage.
        /// </summary>
        private static SiteCoordinatorService Coordinators(SiteFixture site) => new SiteCoordinatorService(site.Db, site.Sites, new Storage(), site.Log);

        /// <summary>
        /// Stored role rows all on site Guid.Empty, with version 2.20.0 and no role set.
        /// </summary>
        private static void StoredRoles(SiteFixture site, params string[] serialNumbers)
            => site.Db.RoleSiteIds = serialNumbers.Select(s => new InverterRoleSiteId { SerialNumber = s, SiteId = Guid.Empty, Version = "2.20.0", DeviceId = "device-" + s }).ToList();

        [Fact]
        public async Task SiteRolesElectOneCoordinator()
        {
            var site = new SiteFixture();
            // Manufacture serials 1 to 4. SN3 is grid tie and SN4 runs version 2.10.
            site.Sites.CoordinatorSiteData = new List<SiteCoordinatorSiteData>
            {
                Candidate("SN2", 2), Candidate("SN1", 1), Candidate("SN3", 3, gridTie: true), Candidate("SN4", 4, minor: 10),
            };
            StoredRoles(site, "SN1", "SN2", "SN3", "SN4");

            // Roles are set starting from SN2.
            await Coordinators(site).SetSiteRoleBySerialNumberAsync(User, "SN2");

            var roles = site.Db.SavedCoordinators.DeviceConfiguration.ToDictionary(d => d.SerialNumber, d => d.SelectedRole);
            Assert.Equal(SiteId, site.Db.SavedCoordinators.SiteId);
            // Expected: SN1 Coordinator, SN2 Worker, SN3 GridTie, SN4 SecondaryCoordinator.
            Assert.Equal("Coordinator", roles["SN1"]);
            Assert.Equal("Worker", roles["SN2"]);
            Assert.Equal("GridTie", roles["SN3"]);
            Assert.Equal("SecondaryCoordinator", roles["SN4"]);
        }

        [Fact]
        public async Task StoredCoordinatorKeepsItsRole()
        {
            var site = new SiteFixture();
            // SN2 already holds the Coordinator role.
            site.Sites.CoordinatorSiteData = new List<SiteCoordinatorSiteData> { Candidate("SN1", 1), Candidate("SN2", 2, role: "Coordinator") };
            StoredRoles(site, "SN1", "SN2");

            await Coordinators(site).SetSiteRoleBySerialNumberAsync(User, "SN1");

            // SN2 keeps the role even though SN1 has the lower manufacture serial.
            Assert.Equal("Coordinator", site.Db.SavedCoordinators.DeviceConfiguration.Single(d => d.SerialNumber == "SN2").SelectedRole);
        }

        [Theory]
        [InlineData("two sites", "You cannot update products from different sites")]
        [InlineData("grid-tie only", "You cannot have a site without Coordinator")]
        [InlineData("another coordinator", "You can only have one Coordinator per site")]
        public async Task SiteRolesAreRefusedUnlessTheSiteEndsWithOneCoordinator(string setup, string error)
        {
            var site = new SiteFixture();
            var gridTieOnly = setup == "grid-tie only";
            // Both candidates are grid tie only in the grid-tie-only case.
            site.Sites.CoordinatorSiteData = new List<SiteCoordinatorSiteData> { Candidate("SN1", 1, gridTie: gridTieOnly), Candidate("SN2", 2, gridTie: gridTieOnly) };
            StoredRoles(site, "SN1", "SN2", "SN3");
            // SN3 exists only as a stored row, given the Coordinator role.
            site.Db.RoleSiteIds[2].Role = "Coordinator";
            if (setup == "two sites")
            {
                // Moves SN2's stored row to a different site.
                site.Db.RoleSiteIds[1].SiteId = Guid.NewGuid();
            }
            else if (gridTieOnly)
            {
                // Leaves no stored coordinator beside the two grid-tie candidates.
                site.Db.RoleSiteIds[2].Role = "Worker";
            }

            var refused = await Assert.ThrowsAsync<Exception>(() => Coordinators(site).SetSiteRoleBySerialNumberAsync(User, "SN1"));

            Assert.Equal(error, refused.Message);
            // Nothing is saved on any refusal.
            Assert.Null(site.Db.SavedCoordinators);
        }

        [Fact]
        public async Task TwoStoredCoordinatorsCannotBeSettled()
        {
            var site = new SiteFixture();
            // Both candidates claim the Coordinator role, and there are no stored rows.
            site.Sites.CoordinatorSiteData = new List<SiteCoordinatorSiteData> { Candidate("SN1", 1, role: "Coordinator"), Candidate("SN2", 2, role: "Coordinator") };

            var refused = await Assert.ThrowsAsync<Exception>(() => Coordinators(site).SetSiteRoleBySerialNumberAsync(User, "SN1"));

            Assert.Equal("There can be only one Master per site", refused.Message);
        }

        [Fact]
        public async Task CoordinatorDataIsCompletedWithTheComputerNameFromTelemetry()
        {
            var site = new SiteFixture();
            // SN1 has a telemetry time. SN2 already has a computer name.
            site.Db.CoordinatorData = new List<SiteCoordinatorData>
            {
                new SiteCoordinatorData { SerialNumber = "SN1", LatestTelemetryUtc = NowUtc },
                new SiteCoordinatorData { SerialNumber = "SN2", ComputerName = "kept" },
            };
            // The computer name that the telemetry read returns.
            var storage = new Storage
            {
                Telemetry = new RossTelemetry(new Quanotia.Contracts.Telemetry.RossDeviceTelemetry
                {
                    OuijaBoard = new Quanotia.Contracts.Telemetry.OuijaBoardTelemetry { ComputerName = "REDB-1" }
                }, null, null, NowUtc)
            };
            var service = new SiteCoordinatorService(site.Db, site.Sites, storage, site.Log);

            var data = await service.GetSiteCoordinatorDataBySiteAsync(SiteId, User);
            var configuration = new SiteCoordinatorConfiguration(SiteId, data);

            // SN1's name is filled from telemetry and SN2's is kept.
            Assert.Equal(new[] { "REDB-1", "kept" }, data.Select(d => d.ComputerName));
            // The repository hands the saved configuration back as the same object.
            Assert.Same(configuration, await service.SetCoordinatorDataAsync(configuration));
        }

        // ---------------------------------------------------------------- site aggregation

        [Theory]
        [InlineData(PhaseRole.Coordinator, PhaseRole.Worker, Phase.A, "MultiSiteAllSamePhase", 500u)]
        [InlineData(PhaseRole.Standalone, PhaseRole.Standalone, Phase.B, "MultiSiteAllDifferentPhases", 1300u)]
        public async Task SitesOfSeveralDevicesAreAggregatedByPhase(PhaseRole firstRole, PhaseRole secondRole, Phase secondPhase, string aggregator, uint gridWatts)
        {
            var site = new SiteFixture();
            // Coordinator or standalone device on phase A, exporting 500.
            site.Add("SN1", Status(gridW: 500), Phase.A, firstRole);
            // Second device exporting 800, on phase A as a worker or on phase B as standalone.
            site.Add("SN2", Status(gridW: 800), secondPhase, secondRole);
            site.Db.Totals["SN1"] = new List<TotalsDto> { Totals(site.Today, 5000, 1000, 2000, 4000, 300, null) };
            // SN2's totals are all marked inaccurate.
            site.Db.Totals["SN2"] = new List<TotalsDto> { Totals(site.Today, 3000, 700, 1500, 2000, 200, null, accurate: false) };

            var debug = await site.Service.GetAppDashboardLiveDebugDataAsync(User, 7, SiteId);
            var flow = await site.Service.GetSiteEnergyFlowAsync(SiteId, User);
            var today = await site.Service.GetSiteTodayUsageAppAsync(SiteId, User);
            var battery = await site.Service.GetSiteBatteryStatusAsync(SiteId, User, 7);

            Assert.Equal(aggregator, debug.Data.Single(r => r.RowType == "Aggregator").Id);
            // On one phase the grid is the coordinator's 500 alone. On two phases it is 500 + 800
            // = 1300.
            Assert.Equal(gridWatts, flow.GridWatts);
            // Both devices report SoC 60, giving 0.6.
            Assert.Equal(0.6m, battery.SoC0to1);
            // Usage is summed in both layouts: 5000 + 3000 = 8000, and generation 4000 + 2000 =
            // 6000.
            Assert.Equal((WattHour)8000, today.Usage);
            Assert.Equal((WattHour)6000, today.Generation);
            // On a shared phase the grid is the coordinator's meter alone.
            Assert.Equal(firstRole == PhaseRole.Coordinator ? (WattHour)2000 : (WattHour)3500, today.Bought);
            Assert.Equal(firstRole == PhaseRole.Coordinator ? (WattHour)1000 : (WattHour)1700, today.Sold);
        }

        [Fact]
        public async Task MonthsWithoutTheCoordinatorsDataAreSkippedOnASharedPhase()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status(), Phase.A, PhaseRole.Coordinator);
            site.Add("SN2", Status(), Phase.A, PhaseRole.Worker);
            var thisMonth = site.Today.With(DateAdjusters.StartOfMonth);
            // The coordinator has data for this month only.
            site.Db.Monthly["SN1"] = new List<MonthlySiteDataDto> { Month(thisMonth, 300000, 90000, 60000, 360000) };
            // The worker has this month and six months back.
            site.Db.Monthly["SN2"] = new List<MonthlySiteDataDto> { Month(thisMonth, 100000, 0, 0, 120000), Month(thisMonth.PlusMonths(-6), 200000, 0, 0, 0) };

            var chart = await site.Service.GetMonthlyChartAsync(SiteId, User, CancellationToken.None);

            // This month sums 300000 + 100000. The month with only the worker's row is skipped.
            Assert.Equal((WattHour)400000, chart.UsageLastTwelveMonths.Months.Single().Energy);
        }

        [Theory]
        [InlineData(PhaseRole.Worker, PhaseRole.Worker)]
        [InlineData(PhaseRole.Coordinator, PhaseRole.Coordinator)]
        public async Task SharedPhaseNeedsExactlyOneCoordinator(PhaseRole firstRole, PhaseRole secondRole)
        {
            var site = new SiteFixture();
            // Two devices on phase A. The cases give them either no coordinator or two.
            site.Add("SN1", Status(), Phase.A, firstRole);
            site.Add("SN2", Status(), Phase.A, secondRole);

            var refused = await Assert.ThrowsAsync<Exception>(() => site.Service.GetSiteEnergyFlowAsync(SiteId, User));

            // Both cases give the same message.
            Assert.Equal("Invalid site configuration. Must have one Coordinator per phase.", refused.Message);
        }

        [Fact]
        public async Task TwoDevicesOnOnePhaseBesideAnotherAreUnsupported()
        {
            var site = new SiteFixture();
            site.Add("SN1", Status(), Phase.A, PhaseRole.Coordinator);
            site.Add("SN2", Status(), Phase.A, PhaseRole.Worker);
            // A second phase with its own coordinator next to the shared phase A.
            site.Add("SN3", Status(), Phase.B, PhaseRole.Coordinator);

            var refused = await Assert.ThrowsAsync<Exception>(() => site.Service.GetSiteEnergyFlowAsync(SiteId, User));

            // Only the start of the message is fixed.
            Assert.StartsWith("Unsupported.", refused.Message);
        }
    }
}
