using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cloud.Entities.EntityHelpers;
using NodaTime;
using Quanotia.Contracts.Product;
using Quanotia.Dashboard;
using Quanotia.Data.Models;
using Quanotia.Units;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Contract for product-level reads and writes. Members without "Trusted" in the name take a
    /// user id; the "Trusted" members take none, so any access check has to happen before they are
    /// called.
    /// </summary>
    public interface IProductDbRepository
    {
        /// <summary>
        /// Gets the list of serial numbers for which the user has direct access to the products installed on their site.
        /// </summary>
        Task<List<string>> GetAccessibleSerialNumbersAsync(string userId, int page, int pageSize);
        /// <summary>
        /// The token defaults to none, so a caller that passes nothing cannot cancel the lookup.
        /// </summary>
        Task<bool> HasProductAccessAsync(string userId, string serialNumber, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes only a user id and no second user, so the caller must already have settled whose
        /// type may be read.
        /// </summary>
        Task<UserType> GetUserTypeTrustedAsync(string userId);
        /// <summary>
        /// Support and non-support are asked through separate calls, so one user may show as
        /// neither or as both; keep both checks rather than negating one.
        /// </summary>
        Task<bool> IsSupportUserAsync(string userId);
        Task<bool> IsNonSupportUserAsync(string userId);

        /// <summary>
        /// Gets active site information based on telemetry data for a specified page and page size.
        /// </summary>
        /// <param name="page">The page number to retrieve.</param>
        /// <param name="pageSize">The number of sites to retrieve per page.</param>
        Task<List<SiteTelemetryDto>> GetActiveSitesAsync(int page, int pageSize);

        /// <summary>
        /// Adds or updates the latest telemetry data for a list of sites.
        /// </summary>
        Task AddUpdateLatestTelemetryAsync(List<SiteTelemetryDto> data);

        /// <summary>
        /// Notes are keyed by serial number; the logged-in user id goes with both the read and the
        /// write.
        /// </summary>
        Task<SupportPortalNotesViewModel> GetSupportNotesAsync(string loggedInUserId, string serialNumber);
        Task SetSupportNotesAsync(string loggedInUserId, string serialNumber, SupportPortalNotesViewModel supportNotes);
        /// <summary>
        /// Needs the acting user and the new owner as two separate ids; passing the same id twice
        /// is left to the implementation.
        /// </summary>
        Task TransferProductOwnershipAsync(string loggedInUserId, string serialNumber, string newOwnerUserId);
        /// <summary>
        /// Takes a batch of reported device info in one call, so the caller can write many devices
        /// at once.
        /// </summary>
        Task AddUpdateLatestDeviceVersionAsync(List<DeviceTwinInfo> reportedInfo);
        /// <summary>
        /// Goes with DeleteInverterTrustedAsync below; neither takes a user id, so deletion rights
        /// have to be checked before either is called.
        /// </summary>
        Task<ProductDeleteCheckDetails> GetProductDetailsForDeleteCheckTrustedAsync(string serialNumber);
        Task DeleteInverterTrustedAsync(string serialNumber);
        Task<List<ProductEvent>> GetProductEventsAsync(string serialNumber, ProductEventTypeCodes typeCode);
        /// <summary>
        /// The "Ross1" suffix is part of the name as it stands; the result depends on the logged-in
        /// user.
        /// </summary>
        Task<ElectricalConfiguration> GetElectricalConfigurationRoss1Async(string loggedInUserId, string serialNumber);
        /// <summary>
        /// Days count back from the site-local date the caller passes in, not from UTC today.
        /// Passing the wrong zone's date shifts the whole window by a day.
        /// </summary>
        Task<IReadOnlyList<ProductDailyCacheModel>> GetNDayProductDailyCacheTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the access counts and first product for a user.
        /// </summary>
        Task<ProductAccessOverview> GetProductAccessCountAndFirstProductAsync(string userId);

        /// <summary>
        /// Gets a list of accessible (via roles) products for a user
        /// </summary>
        Task<List<ProductInfo>> GetQuanotiaProductsAsync(string userId);

        /// <summary>
        /// Get the PV size of a product.
        /// </summary>
        /// <param name="serialNumber">The serial number of the product.</param>
        /// <returns>The PV size of the product in Watts.</returns>
        Task<Watt> GetPVSizeAsync(string serialNumber);

        /// <summary>
        /// Returns the TZDB time zone ID of a given product.
        /// </summary>
        /// <param name="serialNumber">A serial number of a product.</param>
        /// <returns>The TZDB time zone ID of the given product.</returns>
        Task<TimeZoneInfoModel> GetTimeZoneInfoAsync(string userId, string serialNumber);

        Task<IEnumerable<LoadTypeDefinitionModel>> GetLoadTypeDefinitionsAsync();

        /// <summary>
        /// Needs the site-local date from the caller; this contract has no clock or time zone of
        /// its own.
        /// </summary>
        Task<DailySiteTotalsDto> GetTodaysDailyTotalsTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken);

        /// <summary>
        /// Get daily totals from the last n-1 days + today.
        /// </summary>
        /// <param name="days">The number of days to get data for (inclusive of today) e.g. 7 days == last 6 days + today</param>
        Task<IReadOnlyList<DailySiteTotalsDto>> GetNDayTotalsTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken);

        /// <summary>
        /// Same day-count rule as GetNDayTotalsTrustedAsync: 7 means the last 6 days plus today.
        /// </summary>
        Task<IReadOnlyList<InternalModels.TotalsDto>> GetNDayTotalsDtoTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, int days, CancellationToken cancellationToken = default);

        Task<InternalModels.TotalsDto> GetTodayTotalsDtoTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes three dates. startDataLocal and startQueryLocal are separate inputs and can
        /// differ; withPadding is a separate flag.
        /// </summary>
        Task<IReadOnlyList<MonthlySiteDataDto>> GetMonthlySiteDataAsync(string userId, string serialNumber, LocalDate startDataLocal, LocalDate startQueryLocal, LocalDate endLocal, bool withPadding, CancellationToken cancellationToken);

        Task<IReadOnlyList<DailySiteDataBigDto>> GetDailySiteDataAsync(string userId, string serialNumber, LocalDate startLocal, LocalDate endLocal, CancellationToken cancellationToken);
        /// <summary>
        /// Same inputs and return type as GetPVSizeAsync, so callers can use either one.
        /// </summary>
        Task<Watt> GetPVSize(string serialNumber);
        Task<ProductInfoAndOwner> GetProductWithOwnerAsync(string serialNumber, string currentUserId);

        /// <summary>
        /// Deprecated as only used by old dashboard
        /// </summary>
        Task<SiteDeviceDto> GetDeviceInfoForAppDashboardAsync(string loggedInUserId, string serialNumber, CancellationToken cancellationToken = default);

        Task<ProductInfoLight> GetQuanotiaProductAsync(string serialNumber, string userId);
        Task<List<ScheduleAuditDto>> GetActiveScheduleCreateAuditsTrustedAsync(string serialNumber);
        /// <summary>
        /// The range is in UTC, while the schedules are saved with an IANA zone; convert to UTC
        /// before calling.
        /// </summary>
        Task<List<ScheduleInDbDto>> GetSchedulesAsync(string userId, string serialNumber, DateTime fromUtc, DateTime toUtc);
        /// <summary>
        /// Returns an int count, so zero can be read as nothing deleted. The channel is recorded
        /// along with who deleted it.
        /// </summary>
        Task<int> DeleteScheduleTrustedAsync(string deletedById, string serialNumber, string scheduleId, string channel);
        /// <summary>
        /// Schedule data travels with an IANA zone id, not a BCL id; keep the two zone formats
        /// apart.
        /// </summary>
        Task SaveScheduleTrustedAsync(string userId, string serialNumber, string scheduleId, Contracts.DeviceSettings.ScheduleInfoDto schedule, string ianaTimeZoneId, string userNotes, string channel);

        /// <summary>
        /// Gives an access level per configuration type for an already-loaded product and user; it
        /// does no loading by itself.
        /// </summary>
        Task<Dictionary<ConfigurationType, AccessType>> GetProductAccessForUserAsync(ProductInfoLight product,
            QuanotiaUserFromDb userDetails, CancellationToken cancellationToken = default);

        Task<SiteAddressDto> GetSiteAddressIdsBySerialNumberAsync(string product);
        Task<IEnumerable<SiteCoordinatorData>> GetSiteCoordinatorDataAsync(string serialNumber, string loggedInUserId);
        Task<IEnumerable<SiteCoordinatorData>> GetSiteCoordinatorDataBySiteAsync(string siteId, string loggedInUserId);

        Task<Contracts.Api.Dashboard.RenewableGaugeDto> GetRenewableGaugeTrustedAsync(string serialNumber, LocalDate todayInSiteLocalTime, CancellationToken cancellationToken = default);
        Task<SiteCoordinatorConfiguration> SetSiteCoordinatorDataAsync(SiteCoordinatorConfiguration siteData);
        Task<List<InverterRoleSiteId>> GetSiteInforByProductNoPermissionCheckAsync(List<SetSiteCoordinatorDataInDto> siteData);

        /// <returns>-1 if a role was not deleted; 1 if a Customer role was deleted; 2 if a Tenant role was deleted</returns>
        Task<int> RemoveProductFromSite(string serialNumber, string userId);

        Task CleanUpUnusedSiteSubscriptionsAsync(string userId, string serialNumber);

        /// <summary>
        /// forceFullSiteUpdate lets the update reach past this one product to the rest of the site.
        /// </summary>
        Task SetNmiForProductAsync(string userId, string serialNumber, string nmi, bool forceFullSiteUpdate);

        Task<DeviceTwinDiagDto> GetRossLatestDeviceTwinAsync(string loggedInUserId, string serialNumber);
        /// <summary>
        /// epoch is a long number in the same form as the range bounds in the next method.
        /// </summary>
        Task<DeviceTwinDiagDto> GetRossDeviceTwinAtAsync(string loggedInUserId, string serialNumber, long epoch);
        Task<List<DeviceTwinDiagDto>> GetRossDeviceTwinesInRangeAsync(string loggedInUserId, string serialNumber,
            long startEpoch, long endEpoch);

        Task<List<Contracts.Api.CsipDnspDetailsDto>> GetCsipDnspDetailsAsync();

        /// <summary>
        /// A General Update to a Products Meter Check Result by its Serial Number with the Latest value
        /// </summary>
        /// <param name="serialNumber">Serial Number of Product</param>
        /// <param name="result">Latest Result of Meter Check</param>
        /// <returns>Task</returns>
        Task SetLatestMeterCheckResultTrustedAsync(string serialNumber, string result);

        /// <summary>
        /// Performs Updates on the Product records that are required when Explicit Device settings are saved. This
        /// Currently includes:
        /// <list type="bullet">
        /// <item>
        /// <description>Setting the Product's Export Limits to NOT be the Installer Set Limits</description>
        /// </item>
        /// </list>
        /// Intentionally DOES NOT save the data yet so a db transaction can be used for all entities.
        /// </summary>
        /// <param name="loggedInUserId">The currently logged in user's id</param>
        /// <param name="serialNumber">The serial number of the device to update</param>
        /// <param name="ct">Standard Cancellation Token. If this is cancelled the update will be aborted</param>
        Task UpdateExplicitSettingsAsync(
            string loggedInUserId,
            string serialNumber,
            CancellationToken ct
        );

        /// <summary>
        /// Update the product make ready for warranty status in the DB
        /// </summary>
        /// <param name="serialNumber">The serial number of the product</param>
        Task MakeReadyForWarrantyTrustedAsync(string serialNumber);
    }
}
