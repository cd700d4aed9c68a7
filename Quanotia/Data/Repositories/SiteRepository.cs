/*
 * Reads and writes site records for a product-installation database by running Dapper SQL through
 * a shared DataHelper, then maps the rows into contract DTOs for dashboards, apps and private
 * APIs. Queries that take a user id filter through the AllowedSerialNumbers table function. Many
 * of them also drop a whole site when any installation on it is outside that set. Methods with
 * Trusted in their name run without that filter. Several public methods splice a column expression
 * into the private builders GetEnergyDataAsync and GetConfigurationDataAsync. The time zone
 * helpers turn a site's Windows time zone id into a NodaTime zone, using the injected clock for
 * today's date.
 */
using Cloud.Entities.EntityHelpers;
using Dapper;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Api;
using Quanotia.Contracts.Api.AppDashboard;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.Dashboard;
using Quanotia.Data.Exceptions;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Utils;
using Quanotia.Units;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using TimeZoneConverter;
using DateTime = System.DateTime;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Holds no state beyond the two readonly dependencies set at construction. Most methods run
    /// their SQL through dataHelper's query helpers. AddSiteIdTrustedAsync and
    /// GetCollatedSitesOrProducts instead take a connection from it and call Dapper directly.
    /// </summary>
    public class SiteRepository : ISiteRepository
    {
        /// <summary>
        /// Read only by GetLocalDateAtSiteAsync, so supplying a fixed IClock fixes the date that
        /// method returns.
        /// </summary>
        private readonly IClock clock;
        /// <summary>
        /// Runs all SQL in this class and hands out the connections used for row counts and
        /// multi-mapping.
        /// </summary>
        private readonly DataHelper dataHelper;

        
        // Constructors
        public SiteRepository(IClock clock, Quanotia.Extensions.Logging.IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider) 
            : this(clock, new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        /// <summary>
        /// The other constructor builds a DataHelper from the logger and connection string and
        /// chains here. A null clock or helper throws ArgumentNullException, so no method ever sees
        /// a null dependency.
        /// </summary>
        public SiteRepository(IClock clock, DataHelper dataHelper)
        {
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        /// <summary>
        /// Returns one (site SystemId, product serial, ConnectionPointIdentifier value) tuple per
        /// active installation the user may see, together with a total row count. A site with two
        /// active products yields two tuples. The left join keeps products that have no
        /// ConnectionPointIdentifier detail, and their third value is null. An empty user id throws
        /// UnauthorizedAccessException, and page values of 1000 or more throw, in both cases before
        /// any query runs.
        /// </summary>
        public async Task<(List<(string, string, string)>, int)> GetSites(string userId, int page, int pageSize)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            if (page >= 1000)
            {
                throw new Exception($"'{nameof(pageSize) }' must be <= 1000");
            }
            
            // The same parameter object feeds both queries, so the list and the count are always
            // computed for the same user.
            var wheres = new { ExecutingUserId = userId, Offset = (page * pageSize), PageSize = pageSize};

            var queryResult = await dataHelper.QueryAsync<Site>
                (@"
                SELECT 
                    site.SystemId as Id,
                    installation.QuanotiaProductSn as SerialNumber,
					installationDetails.Value Nmi                
                FROM Site site
                join QuanotiaProductInstallations installation on installation.SiteId = site.Id
                left JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id 
	                AND installationDetails.Name = 'ConnectionPointIdentifier'
                -- security
                inner join dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
                where installation.InstallationEndDate is null
                    order by site.SystemId", wheres).ConfigureAwait(false);
            
            // Flattens each Site row into a tuple, keeping the ORDER BY site.SystemId order from
            // SQL.
            var nodes = queryResult.Select(s => (s.Id, s.SerialNumber, s.Nmi)).ToList();

            // Uses the same joins and WHERE clause as the list query, so it counts product rows
            // rather than distinct sites. Change both queries together to keep the count
            // consistent with the list.
            var count = await dataHelper.ExecuteScalar<int>
                (@"SELECT COUNT(*)                
                FROM Site site
                join QuanotiaProductInstallations installation on installation.SiteId = site.Id
                left JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id 
	                AND installationDetails.Name = 'ConnectionPointIdentifier'
                -- security
                inner join dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
                where installation.InstallationEndDate is null", wheres).ConfigureAwait(false);
            
            return (nodes, count);
        }
        
        /// <summary>
        /// Get-or-create. It returns the public id of the Site already linked to this active
        /// installation, or creates one through AddSiteIdTrustedAsync when the lookup gives null.
        /// No user check is made, so the serial number must already be authorised by the caller.
        /// </summary>
        public async Task<string> EnsureSiteIdTrustedAsync(string serialNumber, int installationId)
        {
            var siteIdInDb = await GetPublicSiteIdTrustedAsync(serialNumber, installationId).ConfigureAwait(false);
            if (siteIdInDb != null)
            {
                return siteIdInDb;
            }

            return await AddSiteIdTrustedAsync(serialNumber, installationId).ConfigureAwait(false);
        }

        /// <summary>
        /// Creates a Site for an installation, copying the installation's AddressId, and points the
        /// installation's SiteId at the new row. It then re-reads the public id. The SQL matches on
        /// installation id only. The serial number is validated and used for the re-read.
        /// </summary>
        public async Task<string> AddSiteIdTrustedAsync(string serialNumber, int installationId)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            // The default int is 0, so an installation id of 0 is rejected here rather than
            // producing a zero-row insert.
            if (installationId == default)
            {
                throw new ArgumentException("Empty installation id", nameof(installationId));
            }

            // The public SystemId comes from SiteHelper, while the internal primary key is the new
            // Guid passed as SiteGuid below.
            var uniqueSiteId = SiteHelper.GetUniquePublicSiteId();

            // A raw connection holder is used so Dapper's ExecuteAsync can return the affected-row
            // total for the whole batch. The using block disposes the holder when the statement
            // completes.
            using (var connectionHolder = dataHelper.GetConnection())
            {
                // Both statements run in one explicit transaction in a single batch. Because the
                // INSERT selects from the installation row, an unknown installation id inserts
                // nothing, and the UPDATE then matches nothing either.
                var rows = await connectionHolder.Connection.ExecuteAsync(@"
                    begin tran; 

                    INSERT INTO [dbo].[Site] ([Id],[AddressId],[SystemId])
                        SELECT @SiteGuid, AddressId, @SiteSystemId
                        FROM QuanotiaProductInstallations WHERE Id = @InstallationId;

                    update QuanotiaProductInstallations set SiteId = @SiteGuid where Id = @InstallationId;

                    commit;
                    ", new { serialNumber, installationId, SiteGuid = Guid.NewGuid(), SiteSystemId = uniqueSiteId }).ConfigureAwait(false);

                // A correct run touches exactly two rows: one inserted Site and one updated
                // installation. An unknown id gives 0 + 0 = 0 and throws RbDbException. This check
                // runs after the batch has committed, so it reports an unexpected count rather
                // than undoing anything.
                if (rows != 2)
                {
                    throw new RbDbException($"{nameof(AddSiteIdTrustedAsync)}: unexpected number of rows from insert: {rows}.");
                }
            }
            // Re-reads through the private installation-specific lookup, so the value returned is
            // the SystemId as stored. It is null if the installation has an InstallationEndDate.
            return await GetPublicSiteIdTrustedAsync(serialNumber, installationId).ConfigureAwait(false);
        }

        /// <summary>
        /// Get the public site id for the given serial number.
        /// Notes:
        /// 1. This is for the specified products installation only.
        /// </summary>
        public async Task<string> GetPublicSiteIdAsync(string userId, string serialNumber, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The serial number is checked before the user id, so when both are empty the
            // exception names serialNumber.
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            // Returns the SystemId of the site holding the product's active installation. The
            // result is null when the user's allowed serial numbers lack the product, when there
            // is no active installation, or when the installation has no linked Site.
            var publicSiteId = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
				SELECT site.SystemId AS Id
                FROM Site site
                JOIN QuanotiaProductInstallations installation ON installation.SiteId = site.Id
                inner join dbo.allowedserialnumbers(@executinguserid) security on security.serialnumber = installation.quanotiaproductsn 
                WHERE installation.InstallationEndDate IS null
				AND installation.QuanotiaProductSn = @SerialNumber", new { ExecutingUserId = userId, SerialNumber = serialNumber }, cancellationToken).ConfigureAwait(false);

            return publicSiteId;
        }

        /// <summary>
        /// Same lookup as GetPublicSiteIdAsync without the AllowedSerialNumbers join, so it
        /// resolves the site of any actively installed serial number regardless of user.
        /// </summary>
        public async Task<string> GetPublicSiteIdTrustedAsync(string serialNumber, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            // The inner join to Site means a product whose active installation has no SiteId yet
            // gives null, the same as a serial with no active installation.
            var publicSiteId = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
				SELECT site.SystemId AS Id
                FROM Site site
                JOIN QuanotiaProductInstallations installation ON installation.SiteId = site.Id
                WHERE installation.InstallationEndDate IS NULL
				AND installation.QuanotiaProductSn = @SerialNumber", new { SerialNumber = serialNumber }, cancellationToken).ConfigureAwait(false);

            return publicSiteId;
        }

        /// <summary>
        /// Narrower than the public trusted lookup because it also matches the installation id. The
        /// result therefore belongs to that exact installation row, and it is null until
        /// AddSiteIdTrustedAsync has linked a Site to it. Both site-creation methods rely on that
        /// null.
        /// </summary>
        private async Task<string> GetPublicSiteIdTrustedAsync(string serialNumber, int installationId)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            if (installationId == default)
            {
                throw new ArgumentException("Empty installation id", nameof(installationId));
            }

            // Runs as a list query and narrows with LINQ SingleOrDefault, so two matching rows
            // throw InvalidOperationException in C# instead of one being picked.
            var siteIds = await dataHelper.QueryAsync<string>(@"
				SELECT site.SystemId AS Id
                FROM Site site
                JOIN QuanotiaProductInstallations installation ON installation.SiteId = site.Id
                WHERE installation.InstallationEndDate IS null
				AND installation.QuanotiaProductSn = @SerialNumber
				AND installation.Id = @InstallationId
                ORDER BY SystemId", new { SerialNumber = serialNumber, InstallationId = installationId, Offset = 0, PageSize = 1 }).ConfigureAwait(false);

            return siteIds.SingleOrDefault();
        }

        /// <summary>
        /// Partial-access check. It returns true when at least one active installation on the site
        /// is among the user's allowed serial numbers, even if other products there are not. Empty
        /// ids return false without querying. DoesUserHaveSiteAccessAllProductsAsync is the
        /// stricter form.
        /// </summary>
        public async Task<bool> DoesUserHaveSiteAccessAsync(string userId, string siteSystemId, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(siteSystemId) || string.IsNullOrEmpty(userId))
            {
                return false;
            }

            // COUNT always yields one row. The nullable read and GetValueOrDefault turn a missing
            // or null value into 0, which gives false.
            var accessCount = await dataHelper.QuerySingleOrDefaultAsync<int?>(@"
				SELECT Count(1)
                FROM dbo.Site sit
                JOIN dbo.QuanotiaProductInstallations ins ON ins.SiteId = sit.Id
                JOIN dbo.allowedserialnumbers(@UserId) sec on sec.serialnumber = ins.quanotiaproductsn 
                WHERE ins.InstallationEndDate IS NULL
                AND sit.SystemId = @SystemId;", new { UserId = userId, SystemId = siteSystemId }, cancellationToken).ConfigureAwait(false);

            return accessCount.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// Strict check. It returns true only when the site has an active installation the user may
        /// see and no installation linked to the site is outside the user's allowed set. The NOT
        /// EXISTS subquery ignores InstallationEndDate, so ended installations count too. For
        /// example, a site with products A and B where the user is allowed only A returns false.
        /// </summary>
        public async Task<bool> DoesUserHaveSiteAccessAllProductsAsync(string userId, string publicSiteId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(publicSiteId) || string.IsNullOrEmpty(userId))
            {
                return false;
            }

            // UserDevices is computed once as a distinct serial set and reused by the main join
            // and the NOT EXISTS test. In that test, the LEFT JOIN with IS NULL finds any
            // installation whose serial is missing from the set.
            var accessCount = await dataHelper.QuerySingleOrDefaultAsync<int?>(@"
                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    FROM dbo.AllowedSerialNumbers(@UserId) asn
                )
				SELECT Count(1)
                FROM dbo.Site sit
                JOIN dbo.QuanotiaProductInstallations ins ON ins.SiteId = sit.Id AND ins.InstallationEndDate IS NULL
                JOIN UserDevices asn on ins.QuanotiaProductSn = asn.SerialNumber
                WHERE sit.SystemId = @SystemId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN UserDevices asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = sit.Id
                    AND asn2.SerialNumber IS NULL
                );",
                    new { UserId = userId, SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);

            return accessCount.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// Returns the ConnectionPointIdentifier detail value of the product's active installation
        /// when the user is allowed that serial. The detail join is inner, so a product without
        /// that detail gives null, exactly as no access does.
        /// </summary>
        public async Task<string> GetNmiAsync(string userId, string serialNumber, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            var publicSiteId = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
				SELECT installationDetails.Value AS NMI
                FROM QuanotiaProductInstallations installation
                inner join dbo.allowedserialnumbers(@executinguserid) security on security.serialnumber = installation.quanotiaproductsn 
                JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id 
                    AND installationDetails.Name = 'ConnectionPointIdentifier'
                WHERE installation.InstallationEndDate IS null
				AND installation.QuanotiaProductSn = @SerialNumber", new { ExecutingUserId = userId, SerialNumber = serialNumber }, cancellationToken).ConfigureAwait(false);

            return publicSiteId;
        }

        /// <summary>
        /// Finds the sites whose active, user-allowed installations carry the given
        /// ConnectionPointIdentifier value. DISTINCT collapses several matching products on one
        /// site into a single id.
        /// </summary>
        public async Task<List<string>> GetPublicSiteIdByNmiAsync(string userId, string nmi, CancellationToken cancellationToken = default(CancellationToken))
        {

            if (string.IsNullOrEmpty(nmi))
            {
                throw new ArgumentNullException(nameof(nmi));
            }

            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            var publicSiteIds = await dataHelper.QueryAsync<string>(@"
				SELECT distinct site.SystemId AS Id
                FROM Site site
                JOIN QuanotiaProductInstallations installation ON installation.SiteId = site.Id
                inner join dbo.allowedserialnumbers(@executinguserid) security on security.serialnumber = installation.quanotiaproductsn 
                JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id 
	                AND installationDetails.Name = 'ConnectionPointIdentifier'
                WHERE installation.InstallationEndDate IS null
                AND installationDetails.Value = @Nmi;", new { ExecutingUserId = userId, Nmi = nmi }, cancellationToken).ConfigureAwait(false);

            return publicSiteIds?.ToList();
        }

        /// <summary>
        /// Batch form of the previous lookup, matching any of the given values through the IN list.
        /// It has no DISTINCT, so a site with two matching products yields its id twice. A null
        /// array throws ArgumentNullException.
        /// </summary>
        public async Task<List<string>> GetPublicSiteIdsByNmiAsync(string userId, string[] nmis, CancellationToken cancellationToken)
        {
            if (nmis == null)
            {
                throw new ArgumentNullException(nameof(nmis));
            }

            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            var publicSiteIds = await dataHelper.QueryAsync<string>(@"
				SELECT site.SystemId AS Id
                FROM Site site
                JOIN QuanotiaProductInstallations installation ON installation.SiteId = site.Id
                inner join dbo.allowedserialnumbers(@executinguserid) security on security.serialnumber = installation.quanotiaproductsn 
                JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id 
	                AND installationDetails.Name = 'ConnectionPointIdentifier'
                WHERE installation.InstallationEndDate IS null
                AND installationDetails.Value in @Nmis;", new { ExecutingUserId = userId, Nmis = nmis }, cancellationToken).ConfigureAwait(false);

            return publicSiteIds?.ToList();
        }

        /// <summary>
        /// Returns the Id of the product's installation with no end date, or null when none exists.
        /// No user check is made.
        /// </summary>
        public async Task<int?> GetInstallationIdTrustedAsync(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            var id = await dataHelper.QuerySingleOrDefaultAsync<int?>(@"
				    SELECT Id 
                    FROM QuanotiaProductInstallations installation 
                    WHERE InstallationEndDate IS null
				    AND QuanotiaProductSn = @SerialNumber", new { SerialNumber = serialNumber }).ConfigureAwait(false);

            return id;
        }

        /// <summary>
        /// Reads the site's SupportsLoadContributors column, which holds a date value, and returns
        /// just its calendar date. A null column and an unknown site both give null.
        /// </summary>
        public async Task<LocalDate?> GetSupportsLoadContributorsTrustedAsync(string publicSiteId)
        {
            if (string.IsNullOrEmpty(publicSiteId))
            {
                throw new ArgumentNullException(nameof(publicSiteId));
            }

            var q = @"
                 SELECT SupportsLoadContributors
                 FROM Site
                 WHERE SystemId = @publicSiteId";

            var fromDb = await dataHelper.QuerySingleOrDefaultAsync<DateTime?>(q, new { publicSiteId }).ConfigureAwait(false);

            if (!fromDb.HasValue)
            {
                return null;
            }

            // Copies year, month and day and discards the time of day without any zone conversion,
            // so a late-evening value keeps its own calendar day.
            return new LocalDate(fromDb.Value.Year, fromDb.Value.Month, fromDb.Value.Day);
        }
         
        /// <summary>
        /// This is used to get the latest data about a system and for queries in the private api
        /// </summary>
        /// <param name="executingUserId"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public Task<SiteForEnergyData> GetEnergyDataFromSerialNumberAsync(string executingUserId, string serialNumber)
        => GetEnergyDataAsync(executingUserId, "installation.QuanotiaProductSn", serialNumber);


        /// <summary>
        /// This is used to get the latest data about a system using the original master battery iteslf due to it having more data available 
        /// for private api queries
        /// </summary>
        /// <param name="executingUserId"></param>
        /// <param name="publicSiteId"></param>
        /// <returns></returns>
        public async Task<SiteForEnergyData> GetEnergyDataForOriginalPrimaryAsync(string executingUserId, string publicSiteId)
       {
           // The "where item" text is spliced into the SQL before "= @Id", so this produces
           // "product.QuanotiaProductSn = site.OriginalPrimarySn and site.SystemId = @Id",
           // restricting to the site's original primary product.
           var data = await GetEnergyDataAsync(executingUserId, "product.QuanotiaProductSn = site.OriginalPrimarySn and site.SystemId", publicSiteId).ConfigureAwait(false);
            // Passes GetEnergyDataAsync's result through unchanged. That result is null when no
            // row matches, for example when the site's original primary has no active installation
            // or no maintaining-installer access row.
            return data;
       }

        /// <summary>
        /// This is used to get the latest data about a bunch of systems using their original master batteries iteslf due to those having 
        /// more data available for private api queries which is otherwise only sent to master batteries
        /// </summary>
        /// <param name="executingUserId"></param>
        /// <param name="siteIds"></param>
        /// <returns></returns>
        public Task<List<InverterConfigurationData>> GetConfigurationsBySiteIds(string executingUserId, string[] siteIds) =>
        GetConfigurationDataAsync(executingUserId, "product.QuanotiaProductSn = site.OriginalPrimarySn and site.SystemId", siteIds);
        

        /// <summary>
        /// This is used to get the latest data about a bunch of systems using their own iteslf 
        /// regardless of whether they are the master battery or not.
        /// </summary>
        public Task<List<InverterConfigurationData>> GetConfigurationsBySerialNumbers(string executingUserId, string[] serialNumbers) =>
        GetConfigurationDataAsync(executingUserId, "installation.QuanotiaProductSn", serialNumbers);

        public Task<List<InverterConfigurationData>> GetConfigurationsByNmis(string executingUserId, string[] nmis) =>
        GetConfigurationDataAsync(executingUserId, "product.QuanotiaProductSn = site.OriginalPrimarySn and installationDetails.Value", nmis);
        
        /// <summary>
        /// Guarded by the compiler-filled caller name. Unless callerName is passed explicitly, only
        /// a method named GetEnergyDataAsync passes the check, and any other caller gets
        /// UnauthorizedAccessException. An installation with no detail rows returns null.
        /// </summary>
        public async Task<InstallationDetails> GetInstallationDetailsTrustedAsync(int installationId, [CallerMemberName] string callerName = "")
        {
            if (callerName != nameof(GetEnergyDataAsync))
                throw new UnauthorizedAccessException("Extra authentication needed.");

            // Pivots name/value detail rows into one row per installation. Each Min(Case ...)
            // keeps that name's value and ignores the others, and Min picks one value if a name
            // repeats. A name with no row becomes null.
            const string installationQuery = @"
                 Select QuanotiaProductInstallationId,
                     Min(Case Name When 'SolarPanelManufacturer' Then Value End) SolarPanelManufacturer,
                     Min(Case Name When 'SolarPanelType' Then Value End) SolarPanelType,
	                 Min(Case Name When 'PVSize1' Then Value End) PVSize1,
	                 Min(Case Name When 'PVSize2' Then Value End) PVSize2,
	                 Min(Case Name When 'PVSize3' Then Value End) PVSize3,
	                 Min(Case Name When 'ConnectionPointIdentifier' Then Value End) ConnectionPointIdentifier,
	                 Min(Case Name When 'SolarPanelConfigurationState' Then Value End) SolarPanelConfigurationState
                 From QuanotiaProductInstallationDetails
                 where QuanotiaProductInstallationId = @InstallationId
                 Group By QuanotiaProductInstallationId";

            var installationInfo = await dataHelper.QuerySingleOrDefaultAsync<InstallationDetails>(installationQuery, new { InstallationId = installationId }).ConfigureAwait(false);
            return installationInfo;
        }
        
        /// <summary>
        /// Gets the latest power flows reported by master for a given site/user.
        /// This function is only for dynamic data
        /// </summary>
        public async Task<SiteForDynamicEnergyData> GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string publicSiteId)
        {
            // A null id returns null without querying. An empty string is passed through to the
            // array overload.
            if (publicSiteId == null)
            {
                return null;
            }

            // Delegates to the array overload, so an empty user id throws
            // UnauthorizedAccessException even for a single site.
            var sites = await GetLatestDynamicEnergyDataForOriginalPrimaryAsync(userId, new[] { publicSiteId }).ConfigureAwait(false);

            if (sites == null || !sites.Any())
            {
                return null;
            }

            // A second row for the same site id throws ApplicationException instead of silently
            // picking one of the rows.
            if (sites.Count > 1)
            {
                throw new ApplicationException($"Multiple records found for single siteid '{publicSiteId}' (user: '{userId}'. Aborting");
            }

            return sites.Single();
        }

        /// <summary>
        /// Checks the serial before the user, so an empty serial returns null even when the user id
        /// is also empty.
        /// </summary>
        public async Task<SiteForDynamicEnergyData> GetLatestDynamicEnergyDataForSerialNumberAsync(string userId, string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                return null;
            }
            
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // The join to QuanotiaUsers on the executing user id means an id with no user row
            // returns nothing even if allowed serial numbers exist.
            var query = @"
                SELECT 
                site.SystemId as SiteId
                , product.LatestSystemStatus as SystemStatus
                , users.UserType as UserType
                , product.QuanotiaProductSN as SerialNumber
                FROM Site site
                JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id
                JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaUsers users on users.Id = @ExecutingUserId
                WHERE installation.InstallationEndDate IS null 
				and product.QuanotiaProductSn = @SerialNumber
                order by site.SystemId";

            // Rows map first to the internal type and are then wrapped in the contract type, whose
            // constructor takes status, serial number and site id in that order.
            var datas = await dataHelper.QueryAsync<SiteForDynamicEnergyDataInternal>(query, new { ExecutingUserId = userId, SerialNumber = serialNumber, Offset = 0, PageSize = 1000 }).ConfigureAwait(false);

            // A null result from the helper yields an instance built from empty strings, while an
            // empty result falls through to FirstOrDefault and gives null. Callers see two
            // different "nothing found" shapes.
            if (datas == null)
            {
                return new SiteForDynamicEnergyData(string.Empty, string.Empty, string.Empty);
            }

            // Only the first row is kept, which is the lowest SystemId because of the ORDER BY.
            var transformed = datas.Select(data => new SiteForDynamicEnergyData(data.SystemStatus, data.SerialNumber, data.SiteId)).FirstOrDefault();

            return transformed;
        }
        
        /// <summary>
        /// Batch form keyed by product serials, each reporting its own latest status whatever its
        /// role on the site. Rows keep the SystemId order, null rows are skipped, and a null result
        /// becomes an empty list.
        /// </summary>
        public async Task<List<SiteForDynamicEnergyData>> GetLatestDynamicEnergyDataForSerialNumbersAsync(string userId, string[] serialNumbers)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            var query = @"
                SELECT 
                site.SystemId as SiteId
                , product.LatestSystemStatus as SystemStatus
                , users.UserType as UserType
                , product.QuanotiaProductSN as SerialNumber
                FROM Site site
                JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id
                JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaUsers users on users.Id = @ExecutingUserId
                WHERE installation.InstallationEndDate IS null 
				and product.QuanotiaProductSn in @Sns
                ORDER BY SystemId";

            var datas = await dataHelper.QueryAsync<SiteForDynamicEnergyDataInternal>(query, new { ExecutingUserId = userId, Sns = serialNumbers, Offset = 0, PageSize = 1000 }).ConfigureAwait(false);

            if (datas == null)
            {
                return new List<SiteForDynamicEnergyData>();
            }

            var transformed = datas
                .Where(data => data != null)
                .Select(data => new SiteForDynamicEnergyData(data.SystemStatus, data.SerialNumber, data.SiteId))
                .ToList();

            return transformed;
        }

        /// <summary>
        /// Gets the latest power flows reported by each site/master.
        /// This function is only for dynamic data
        /// </summary>
        public async Task<List<SiteForDynamicEnergyData>> GetLatestDynamicEnergyDataForOriginalPrimaryAsync(string userId, string[] publicSiteIds)
        {
            // Returns rows only for each requested site's original primary product, because the
            // WHERE clause compares the product serial with site.originalPrimarySN. A site whose
            // original primary is not actively installed, or not allowed for the user, is absent
            // from the list rather than null.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            var query = @"
                SELECT 
                site.SystemId as SiteId
                , product.LatestSystemStatus as SystemStatus
                , users.UserType as UserType
                , product.QuanotiaProductSN as SerialNumber
                FROM Site site
                JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id
                JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaUsers users on users.Id = @ExecutingUserId
                WHERE site.SystemId IN @Ids 
                AND installation.InstallationEndDate IS null 
				and product.QuanotiaProductSn = site.originalPrimarySN
                ORDER BY SystemId";

            var datas = await dataHelper.QueryAsync<SiteForDynamicEnergyDataInternal>(query, new { ExecutingUserId = userId, Ids = publicSiteIds, Offset = 0, PageSize = 1000 }).ConfigureAwait(false);

            if (datas == null)
            {
                return new List<SiteForDynamicEnergyData>();
            }

            var transformed = datas
                .Where(data => data != null)
                .Select(data => new SiteForDynamicEnergyData(data.SystemStatus, data.SerialNumber, data.SiteId))
                .ToList();

            return transformed;
        }

        /// <summary>
        /// Gets sites for consumer app for searching
        /// </summary>
        public async Task<IReadOnlyList<SiteSearchDto>> GetSitesForConsumerAppAsync(string userId, int page, int pageSize, CancellationToken cancellationToken = default(CancellationToken))
        {
            // An empty user id throws before any query runs.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }
            
            var wheres = new { ExecutingUserId = userId, Offset = (page * pageSize), PageSize = pageSize};

            // Returns one row per active, user-allowed product that has reported status and whose
            // IsInWarranty is not 1. Because "<> 1" is unknown for NULL in SQL, products with a
            // null IsInWarranty are excluded too. The address comes from the installation's
            // AddressId. CONCAT treats missing parts as empty, giving "line one, suburb, state".
            var queryResult = await dataHelper.QueryAsync<SiteSearchDto>(
                @"
            SELECT
                site.SystemId as id,
                installation.QuanotiaProductSn as serialNumber,
                product.ProductOwnerId as systemOwnerId,
                concat(addr.AddressLineOne, ', ', addr.Suburb, ', ', addr.State) as addressFormatted
            FROM Site site
                join QuanotiaProductInstallations installation on installation.SiteId = site.Id
                join QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                join Addresses addr on installation.AddressId = addr.Id
                -- security
                inner join dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
            where 
                installation.InstallationEndDate is null
                and product.IsInWarranty <> 1
                and product.LastSystemStatusReceived is not null
            order by site.SystemId
            ", wheres, cancellationToken).ConfigureAwait(false);

            var sites = queryResult.ToList();
            return sites;
        }

        public async Task<IReadOnlyList<SitePageSearchDto>> GetPageSitesForConsumerAppAsync(string userId, AppDashboardPageSiteReqDto request,
            CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // A null keyword becomes empty. In SQL the keyword then has '[', '%' and '_' wrapped
            // in brackets so LIKE matches them literally. '[' is replaced first so the brackets
            // added later are not escaped again. The result is enclosed in '%', so "5_A" becomes
            // "%5[_]A%" and matches that text anywhere, while an empty keyword gives "%%" and
            // matches any non-null value.
            var searchTerm = request.Keyword ?? "";

            // Prepare query parameters
            var wheres = new
            {
                ExecutingUserId = userId,
                SearchTerm = searchTerm,
                Offset = (request.Page * request.PageSize),
                PageSize = request.PageSize
            };


            // Each site row carries a FOR JSON PATH array of its active products that are not
            // marked in warranty, have reported status with a $.Date value, and have an owner with
            // a name or surname claim; ow is an inner join over the pivoted claims. The owner name
            // falls back to the serial: CONCAT of two nulls is one space, NULLIF makes it null,
            // and COALESCE picks the serial. A site qualifies if any of its installation rows,
            // ended or not, is allowed for the user.
            var queryResult = await dataHelper.QueryAsync<SitePageSearchDto>(
                @"
            WITH Params AS (
    SELECT
        @ExecutingUserId AS ExecutingUserId,
        LTRIM(RTRIM(N'')) AS SearchTerm,
        N'%' + REPLACE(REPLACE(REPLACE(@SearchTerm, '[', '[[]'), '%', '[%]'), '_', '[_]') + N'%' AS SearchPattern
),
     UserClaims AS (
         SELECT
             UserId AS RbId,
             REPLACE(ClaimType, 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/', '') AS ClaimType,
             ClaimValue
         FROM AspNetUserClaims_External
         WHERE ClaimType IN (
                             'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name',
                             'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname'
             )
     ),
     PivotedClaims AS (
         SELECT
             RbId,
             [name],
             [surname]
         FROM UserClaims
                  PIVOT (
                  MAX(ClaimValue)
                  FOR ClaimType IN ([name], [surname])
                  ) AS pvt
     ),
     SiteInverters AS (
         SELECT
             site.SystemId AS id,
             (
                 SELECT
                     installation.QuanotiaProductSn AS serialNumber,
                     CONCAT(addr.AddressLineOne, ', ', addr.Suburb, ', ', addr.State) AS addressFormatted,
                     COALESCE(NULLIF(CONCAT(ow.firstName, ' ', ow.lastName), ' '), product.QuanotiaProductSn) AS systemOwnerName,
product.ProductOwnerId AS systemOwnerId,  
    JSON_QUERY(product.LatestSystemStatus) AS systemStatus
                 FROM QuanotiaProductInstallations installation
                          JOIN QuanotiaProducts product with (nolock)
                               ON product.QuanotiaProductSn = installation.QuanotiaProductSn
                                   AND installation.InstallationEndDate IS NULL
                                   AND product.IsInWarranty <> 1
                                   AND product.LastSystemStatusReceived IS NOT NULL
                                   AND JSON_VALUE(product.LatestSystemStatus, '$.Date') IS NOT NULL
                          JOIN Addresses addr
                               ON installation.AddressId = addr.Id
                          JOIN (
                     SELECT
                         u.Id,
                         pc.[name] AS firstName,
                         pc.[surname] AS lastName
                     FROM PivotedClaims pc
                              JOIN AspNetUsers_External u ON u.Id = pc.RbId
                 ) ow ON product.ProductOwnerId = ow.Id
                 WHERE installation.SiteId = site.Id
                 FOR JSON PATH
             ) AS inverters
         FROM Site site, Params p
         WHERE EXISTS (
             SELECT 1
             FROM QuanotiaProductInstallations rpi
             WHERE rpi.SiteId = site.Id
               AND rpi.QuanotiaProductSn IN (
                 SELECT SerialNumber
                 FROM dbo.AllowedSerialNumbers(p.ExecutingUserId)
             )
         )
     )
SELECT
    id,
    JSON_VALUE(inverters,'$[0].addressFormatted') AS addressFormatted,
    JSON_VALUE(inverters,'$[0].systemOwnerName') AS systemOwnerName,
    inverters
FROM SiteInverters, Params p
WHERE EXISTS (
    SELECT 1
    FROM OPENJSON(inverters) WITH (
        serialNumber NVARCHAR(255) '$.serialNumber',
        addressFormatted NVARCHAR(255) '$.addressFormatted',
        systemOwnerName NVARCHAR(255) '$.systemOwnerName'
        )
    WHERE serialNumber LIKE p.SearchPattern
       OR addressFormatted LIKE p.SearchPattern
       OR systemOwnerName LIKE p.SearchPattern
)
ORDER BY systemOwnerName",
                wheres, cancellationToken).ConfigureAwait(false);

            // Rows are ordered by the first product's owner name. A site with no qualifying
            // products gets a null inverters value, OPENJSON of null yields no rows, and EXISTS
            // then drops that site.
            var sites = queryResult.ToList();
            return sites;
        }

        /// <summary>
        /// Returns one device row per active installation on the site, but only when the user is
        /// allowed every installation linked to the site, ended ones included. Otherwise the list
        /// is empty. A product appears once per access row that the maintaining-installer subquery
        /// matches, meaning rows whose configuration type and user type are both 2.
        /// </summary>
        public async Task<SiteSearchResultDto> GetSiteInfoForAppDashboardAsync(string userId, string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var devices = await dataHelper.QueryAsync<SiteDeviceDto>(@"
                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    FROM dbo.AllowedSerialNumbers(@ExecutingUserId) asn
                )
                SELECT 
                    installation.QuanotiaProductSn as SerialNumber, 
                    product.LatestSystemStatus,
                    product.LastSystemStatusReceived as lastSystemStatusReceivedUtc,
                    IsInWarranty,
                    addr.TimeZoneId as BclTimeZoneId,
                    maintainingInstaller.MaintainingInstallerId as MaintainingInstallerId,
                    site.SupportsLoadContributors,
                    site.HasReports,
                    site.EnergyBalancingMethod,
                    installation.Phase,
                    installation.PhaseRole,
                    installation.InstallationStartDate as InstallationDateUtc
                FROM Site site
                inner join QuanotiaProductInstallations installation on installation.SiteId = site.Id and installation.InstallationEndDate is null
                -- security
                inner join UserDevices asn on installation.QuanotiaProductSn = asn.SerialNumber
                inner join QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                inner join Addresses addr on addr.Id = site.AddressId

            	-- Maintaining Installer
				LEFT JOIN ( SELECT usr.Id AS MaintainingInstallerId, access.QuanotiaProductsn 
							FROM QuanotiaProductAccesses access
							INNER JOIN Configurations configuration on configuration.Id = access.ConfigurationId and configuration.ConfigurationType = 2
							INNER JOIN QuanotiaUsers usr on usr.Id = access.QuanotiaUserId and usr.UserType = 2 ) maintainingInstaller
                ON maintainingInstaller.QuanotiaProductsn = installation.QuanotiaProductsn

                WHERE site.SystemId = @SystemId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN UserDevices asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = site.Id
                    AND asn2.SerialNumber IS NULL
                );
                ", new { ExecutingUserId = userId, SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);

            // An empty device list still produces a result object. GetSiteDevicesBaseAsync treats
            // zero devices as an unknown site.
            return new SiteSearchResultDto(devices.ToList());
        }
        
        /// <summary>
        /// Same columns and maintaining-installer join as the user-scoped form, but with no access
        /// filter, so it returns the devices of any site id given.
        /// </summary>
        public async Task<SiteSearchResultDto> GetSiteInfoForAppDashboardTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var devices = await dataHelper.QueryAsync<SiteDeviceDto>(@"
                SELECT 
                    installation.QuanotiaProductSn as SerialNumber, 
                    product.LatestSystemStatus,
                    product.LastSystemStatusReceived as lastSystemStatusReceivedUtc,
                    IsInWarranty,
                    addr.TimeZoneId as BclTimeZoneId,
                    maintainingInstaller.MaintainingInstallerId as MaintainingInstallerId,
                    site.SupportsLoadContributors,
                    site.HasReports,
                    site.EnergyBalancingMethod,
                    installation.Phase,
                    installation.PhaseRole,
                    installation.InstallationStartDate as InstallationDateUtc
                FROM Site site
                inner join QuanotiaProductInstallations installation on installation.SiteId = site.Id and installation.InstallationEndDate is null
                inner join QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                inner join Addresses addr on addr.Id = site.AddressId

            	-- Maintaining Installer
				LEFT JOIN ( SELECT usr.Id AS MaintainingInstallerId, access.QuanotiaProductsn 
							FROM QuanotiaProductAccesses access
							INNER JOIN Configurations configuration on configuration.Id = access.ConfigurationId and configuration.ConfigurationType = 2
							INNER JOIN QuanotiaUsers usr on usr.Id = access.QuanotiaUserId and usr.UserType = 2 ) maintainingInstaller
                ON maintainingInstaller.QuanotiaProductsn = installation.QuanotiaProductsn

                WHERE site.SystemId = @SystemId;
                ", new { SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);

            return new SiteSearchResultDto(devices.ToList());
        }

        /// <summary>
        /// Gets the primary product of a site, preferring the coordinator and then the original primary.
        /// </summary>
        public async Task<string> GetPrimaryProductForSiteAsync(string loggedInUserId, string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var wheres = new { ExecutingUserId = loggedInUserId, PublicSiteId = publicSiteId };

            // Takes TOP 1 after sorting on two CASE keys: a Coordinator installation wins, and
            // among equal rows the site's original primary comes first. With B as Coordinator and
            // A as original primary, B is returned; with no Coordinator, A is. Because the
            // Addresses join is inner, a site without an address row returns null, as do an
            // unknown site and incomplete access.
            var devices = await dataHelper.QueryAsync<string>(@"
                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    FROM dbo.AllowedSerialNumbers(@ExecutingUserId) asn
                )

                SELECT TOP 1 installation.QuanotiaProductSn
                
                FROM dbo.Site site
                JOIN dbo.QuanotiaProductInstallations installation ON installation.SiteId = site.Id AND installation.InstallationEndDate IS NULL
                -- security
                JOIN UserDevices asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaProducts product ON product.QuanotiaProductSn = installation.QuanotiaProductSn
                JOIN dbo.Addresses addr ON addr.Id = site.AddressId

            	-- Maintaining Installer
				LEFT JOIN
                (
                    SELECT usr.Id AS MaintainingInstallerId, access.QuanotiaProductsn 
                    FROM QuanotiaProductAccesses access
                    JOIN Configurations configuration ON configuration.Id = access.ConfigurationId AND configuration.ConfigurationType = 2
                    JOIN QuanotiaUsers usr ON usr.Id = access.QuanotiaUserId AND usr.UserType = 2
                ) AS maintainingInstaller
                ON maintainingInstaller.QuanotiaProductsn = installation.QuanotiaProductsn

                WHERE site.SystemId = @PublicSiteId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN UserDevices asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = site.Id
                    AND asn2.SerialNumber IS NULL
                )
                ORDER BY
                    CASE WHEN installation.PhaseRole = 'Coordinator' THEN 1 ELSE 2 END,
                    CASE WHEN site.OriginalPrimarySN = installation.QuanotiaProductSn THEN 1 ELSE 2 END
                ;", wheres, cancellationToken).ConfigureAwait(false);

            return devices.FirstOrDefault();
        }

        public async Task<string> GetPrimaryProductForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var wheres = new { PublicSiteId = publicSiteId };

            // Same ordering without access checks or the Addresses join, so a site with no address
            // still yields a product.
            var devices = await dataHelper.QueryAsync<string>(@"
                SELECT TOP 1 installation.QuanotiaProductSn
                FROM dbo.Site site
                JOIN dbo.QuanotiaProductInstallations installation ON installation.SiteId = site.Id AND installation.InstallationEndDate IS NULL
                WHERE site.SystemId = @PublicSiteId
                ORDER BY
                    CASE WHEN installation.PhaseRole = 'Coordinator' THEN 1 ELSE 2 END,
                    CASE WHEN site.OriginalPrimarySN = installation.QuanotiaProductSn THEN 1 ELSE 2 END;", wheres, cancellationToken).ConfigureAwait(false);

            return devices.FirstOrDefault();
        }

        public async Task<List<InverterRoleSiteId>> GetInverterRolesForSiteTrustedAsync(string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var wheres = new { PublicSiteId = publicSiteId };

            // One row per active installation with its PhaseRole, internal site Guid, public
            // SystemId and any Ross device id. The version is cleaned in three REPLACE steps:
            // spaces removed, commas turned to dots, then the "Rossv" prefix stripped, so "Ross
            // v1, 2" becomes "Rossv1,2", then "Rossv1.2", then "1.2". The lax path mode gives null
            // rather than an error when the JSON path is missing.
            var inverters = await dataHelper.QueryAsync<InverterRoleSiteId>(@"
                SELECT DISTINCT
                  i.QuanotiaProductSn AS SerialNumber
                , i.PhaseRole AS [Role]
                , s.Id as SiteId
                , Replace(Replace(Replace(Json_Value(p.LatestSystemStatus, 'lax $.OuijaBoard.SoftwareVersion'), ' ', ''), ',','.'),'Rossv','') AS Version
                , d.DeviceId
                , s.SystemId as SystemId
                FROM dbo.Site s
                JOIN dbo.QuanotiaProductInstallations i ON i.SiteId = s.Id AND i.InstallationEndDate IS NULL
                JOIN dbo.QuanotiaProducts p ON p.QuanotiaProductSn = i.QuanotiaProductSn
                LEFT JOIN dbo.Device d ON d.SerialNumber = p.QuanotiaProductSn AND d.ApplicationName = 'Ross'
                WHERE s.SystemId = @PublicSiteId
                ;", wheres, cancellationToken).ConfigureAwait(false);

            return inverters.ToList();
        }

        /// <summary>
        /// Returns the site's HasReports flag and the user's ShowPartnerVPP flag, with 0 when that
        /// flag is null. The inner join on QuanotiaUsers and the all-products NOT EXISTS test mean
        /// an unknown user, an unknown site and partial access all give null.
        /// </summary>
        public async Task<SiteFeaturesDto> GetFeaturesForAppDashboardAsync(string userId, string publicSiteId)
        {
            try
            {
                // The leading semicolon terminates any earlier statement, which a WITH clause
                // requires.
                var featureList = await dataHelper.QuerySingleOrDefaultAsync<SiteFeaturesDto>(
                                    $@"              
                    ;WITH UserDevices AS (
                        SELECT DISTINCT asn.SerialNumber
                        FROM dbo.AllowedSerialNumbers(@UserId) asn
                    )
                    SELECT site.HasReports, ISNULL(ru.ShowPartnerVPP,0) as ShowPartnerVPP
                    FROM Site site
                    JOIN dbo.QuanotiaUsers ru ON ru.Id = @UserId
                    WHERE site.SystemId = @SystemId
                    AND NOT EXISTS (
                        SELECT 1
                        FROM dbo.QuanotiaProductInstallations ins2
                        LEFT OUTER JOIN UserDevices asn2 
                            ON asn2.SerialNumber = ins2.QuanotiaProductSn
                        WHERE ins2.SiteId = site.Id
                        AND asn2.SerialNumber IS NULL
                     );", new { UserId = userId, SystemId = publicSiteId }).ConfigureAwait(false);

                return featureList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Common basic site info for dashboards
        /// </summary>
        public async Task<List<BaseAboutDevice>> GetSiteDevicesBaseAsync(string publicSiteId, string loggedInUserId, CancellationToken cancellationToken)
        {
            // Reuses the user-scoped dashboard query, so the all-products rule applies. Denied
            // access, an unknown site and a site with no active installations all reach the same
            // exception below.
            var site = await GetSiteInfoForAppDashboardAsync(loggedInUserId, publicSiteId, cancellationToken).ConfigureAwait(false);

            if (site.Devices.Count == 0)
            {
                throw new Exception("No site found with site id " + publicSiteId);
            }

            var siteDevices = new List<BaseAboutDevice>();
            foreach (var device in site.Devices)
            {
                // Raw status JSON is converted only when present. A null status passes null into
                // DataForDashboard.Make.
                var systemStatus = device.LatestSystemStatus != null ? Conversion.ConvertStatus(device.LatestSystemStatus) : null;
                siteDevices.Add(new BaseAboutDevice(device.SerialNumber, DataForDashboard.Make(systemStatus), device.Phase, device.PhaseRole));
            }
            return siteDevices;
        }

        public async Task<List<BaseAboutDevice>> GetSiteDevicesBaseTrustedAsync(string publicSiteId, CancellationToken cancellationToken)
        {
            // Use trusted because we have already checked before.
            const string query = @"
                SELECT 
                    inst.QuanotiaProductSn AS SerialNumber, 
                    prod.LatestSystemStatus AS SystemStatus,
                    inst.Phase,
                    inst.PhaseRole
                FROM Site site
                JOIN QuanotiaProductInstallations inst ON inst.SiteId = site.Id AND inst.InstallationEndDate IS NULL
                JOIN QuanotiaProducts prod ON prod.QuanotiaProductSn = inst.QuanotiaProductSn
                WHERE site.SystemId = @SystemId;";

            // No status conversion happens in C# here. Dapper maps the four selected columns
            // straight onto BaseAboutDevice by name.
            var devices = await dataHelper.QueryAsync<BaseAboutDevice>(query, new { SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);

            // An unknown site, or one with no active installations, throws rather than returning
            // an empty list.
            if (!devices.Any())
            {
                throw new Exception("No site found with site id " + publicSiteId);
            }

            return devices.ToList();
        }

        /// <summary>
        /// Get information about every device on a site
        /// </summary>
        public async Task<List<SiteProductInformationDto>> GetSiteInformationAsync(string userId, string publicSiteId, CancellationToken cancellationToken)
        {
            // One row per active, user-allowed installation on the site, combining values from the
            // latest status JSON, Ross device settings, explicit SoC limits and named installation
            // details. There is no all-products check, so partial access returns just the allowed
            // products. The electrical configuration is joined only when it is valid JSON.
            var devices = await dataHelper.QueryAsync<SiteProductInformationInternalDto>(@"
                SELECT 
                    installation.QuanotiaProductSn as InverterSerialNumber,
                    JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as InverterModelName,
                    JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as InverterFirmwareVersion,                 
                    JSON_VALUE(product.LatestSystemStatus, '$.Inverter.BatteryMeasurements.SoC') as InverterBatterySoc0To100,
                    product.LatestSystemStatus as SystemStatus,
                    CONVERT(date, installation.InstallationStartDate) as InverterInstallDate,
                    JSON_VALUE(product.LatestSystemStatus, '$.ConnectionStatus.LANConnectionName') as NetworkName,
                    JSON_VALUE(product.LatestSystemStatus, '$.ConnectionStatus.LANConnectionSignalStrength') as NetworkSignalStrength,
                    JSON_VALUE(product.LatestSystemStatus, '$.ConnectionStatus.LANConnectionType') as NetworkConnectionType,
                    JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion') as SoftwareVersion,
                    (CASE WHEN TRY_CONVERT(float, installationDetails1.Value) IS NULL THEN 0 ELSE CONVERT(float, installationDetails1.Value) END) 
                        + (CASE WHEN TRY_CONVERT(float, installationDetails2.Value) IS NULL THEN 0 ELSE CONVERT(float, installationDetails2.Value) END) 
                        + (CASE WHEN TRY_CONVERT(float, installationDetails3.Value) IS NULL THEN 0 ELSE CONVERT(float, installationDetails3.Value) END) as TotalPvSizekW,
                    installationDetails4.Value as SolarPanelManufacturer,
                    installationDetails5.Value as SolarPanelType,                    
                    maintainingInstaller.MaintainingInstallerId as MaintainingInstallerId,
                    settings.DeviceSettingsIntent,
                    settings.ReportedDeviceSettings,
                    settings.DesiredDeviceSettings,
                    settings.ReportedLastUpdated,
                    settings.DesiredVersion,
                    c.Configurations as ElectricalConfiguration,
                    product.HardwareConfig as HardwareConfigurationName
                    , explicit.MinOnGridSoC0to100
                    , explicit.MaxOnGridSoC0to100
                    , explicit.MinOffGridSoC0to100
                    , explicit.MaxOffGridSoC0to100
                    FROM Site site
                    INNER JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id and installation.InstallationEndDate is null
                    -- security
                    INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
                    INNER JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                    LEFT JOIN ExplicitSettings explicit on product.QuanotiaProductSn = explicit.SerialNumber
                       -- Maintaining Installer
					LEFT JOIN ( SELECT usr.Id AS MaintainingInstallerId, access.QuanotiaProductSn 
								FROM QuanotiaProductAccesses access
								INNER JOIN Configurations configuration on configuration.Id = access.ConfigurationId and configuration.ConfigurationType = 2
								INNER JOIN QuanotiaUsers usr on usr.Id = access.QuanotiaUserId and usr.UserType = 2 ) maintainingInstaller ON maintainingInstaller.QuanotiaProductsn = installation.QuanotiaProductsn
									
                    LEFT OUTER JOIN Configurations c on c.QuanotiaProductSn = product.QuanotiaProductSn and c.ConfigurationType = 0  and ISJSON(c.Configurations) = 1 -- electrical configuration (ross1)
                    LEFT OUTER JOIN Device d on d.SerialNumber = installation.QuanotiaProductSn and d.ApplicationName = 'ROSS'
                    LEFT OUTER JOIN DeviceSettings settings on settings.DeviceId = d.Id -- device settings (ross2)
                    LEFT JOIN QuanotiaProductInstallationDetails installationDetails1 on installationDetails1.QuanotiaProductInstallationId = installation.Id AND installationDetails1.Name = 'PVSize1'
                    LEFT JOIN QuanotiaProductInstallationDetails installationDetails2 on installationDetails2.QuanotiaProductInstallationId = installation.Id AND installationDetails2.Name = 'PVSize2'
                    LEFT JOIN QuanotiaProductInstallationDetails installationDetails3 on installationDetails3.QuanotiaProductInstallationId = installation.Id AND installationDetails3.Name = 'PVSize3'
                    LEFT JOIN QuanotiaProductInstallationDetails installationDetails4 on installationDetails4.QuanotiaProductInstallationId = installation.Id AND installationDetails4.Name = 'SolarPanelManufacturer'
                    LEFT JOIN QuanotiaProductInstallationDetails installationDetails5 on installationDetails5.QuanotiaProductInstallationId = installation.Id AND installationDetails5.Name = 'SolarPanelType'
                    WHERE site.SystemId = @SystemId
                    ", new { ExecutingUserId = userId, SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);
            
            // TotalPvSizekW was summed in SQL from PVSize1 to PVSize3, with each missing or
            // non-numeric value counted as 0, so "3.5", missing and "n/a" give 3.5. The four SoC
            // limits are bundled into ExplicitSettings. The argument order follows
            // SiteProductInformationDto's constructor, not the SELECT order.
            var r = devices.Select(x => new SiteProductInformationDto(
                x.InverterSerialNumber,
                x.InverterModelName,
                x.InverterInstallDate,
                x.InverterBatterySoc0To100,
                x.SystemStatus,
                x.NetworkName,
                x.SoftwareVersion,
                x.NetworkConnectionType,
                x.NetworkSignalStrength,
                x.TotalPvSizekW,
                x.SolarPanelManufacturer,
                x.SolarPanelType,
                x.MaintainingInstallerId,
                x.DesiredDeviceSettings,
                x.DesiredVersion,
                x.ReportedDeviceSettings,
                x.DeviceSettingsIntent,
                x.ReportedLastUpdated,
                x.ElectricalConfiguration,
                x.InverterFirmwareVersion,
                x.HardwareConfigurationName,
                new ExplicitSettings(x.MinOnGridSoC0to100, x.MaxOnGridSoC0to100, x.MinOffGridSoC0to100, x.MaxOffGridSoC0to100)))
                .ToList();
            // The list keeps SQL's order, which the query leaves unspecified because it has no
            // ORDER BY.
            return r;
        }

        /// <summary>
        /// Get the serial numbers of the active devices on a site
        /// </summary>
        public async Task<IReadOnlyList<string>> GetActiveDevicesOnSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Lists only the active serials on the site that the user is allowed, without the
            // all-products rule, so partial access yields a partial list.
            var devices = await dataHelper.QueryAsync<string>(@"
                SELECT ist.QuanotiaProductSn AS SerialNumber 
                FROM Site sit
                JOIN QuanotiaProductInstallations ist ON ist.SiteId = sit.Id AND ist.InstallationEndDate IS NULL
                JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) sec ON sec.SerialNumber = ist.QuanotiaProductSn 
                WHERE sit.SystemId = @SystemId;",
                new { ExecutingUserId = userId, SystemId = publicSiteId }, cancellationToken).ConfigureAwait(false);

            return devices.ToList();
        }

        public async Task<string> GetBclTimeZoneIdForSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken)
        {
            // Only the site id is validated. The user id is passed to the query unchanged.
            if (string.IsNullOrEmpty(publicSiteId))
            {
                throw new ArgumentNullException(nameof(publicSiteId));
            }

            var @params = new { SystemId = publicSiteId, ExecutingUserId = userId };

            // Returns the Windows (BCL) TimeZoneId of the site's address when any installation
            // linked to the site, active or ended, is allowed for the user. Otherwise it returns
            // null.
            var bclTimeZoneId = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
                SELECT adr.TimeZoneId
                  FROM dbo.Site sit
                  JOIN dbo.Addresses adr
                    ON adr.Id = sit.AddressId
                 WHERE sit.SystemId = @SystemId
                   AND EXISTS
                       (
                        SELECT 1
                          FROM dbo.AllowedSerialNumbers(@ExecutingUserid) asn
                          JOIN dbo.QuanotiaProductInstallations ins
                            ON ins.QuanotiaProductSn = asn.SerialNumber
                         WHERE ins.SiteId = sit.Id
                       );", @params, cancellationToken).ConfigureAwait(false);

            return bclTimeZoneId;
        }

        /// <summary>
        /// Converts an instant to the calendar date at a site. The Windows id goes to an IANA id
        /// through TimeZoneConverter, then to a NodaTime TZDB zone, and finally to the instant's
        /// date in that zone. An instant at 20:00 UTC in a UTC+10 zone therefore falls on the next
        /// local day. Empty ids and ids with no TZDB zone throw InvalidOperationException.
        /// </summary>
        public static LocalDate GetLocalDateFromBclTimeZone(Instant dateTime, string bclTimeZoneId)
        {
            if (string.IsNullOrEmpty(bclTimeZoneId))
            {
                throw new InvalidOperationException("No time zone configured for given site");
            }

            var ianaTimeZone = TZConvert.WindowsToIana(bclTimeZoneId);  // "Australia/Brisbane";  

            var timeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(ianaTimeZone);
            if (timeZone == null)
            {
                throw new InvalidOperationException("No valid time zone configured for given site");
            }

            var localDate = dateTime.InZone(timeZone).Date;
            return localDate;
        }


        /// <summary>
        /// Applies the same conversion to the current moment. A site the user cannot see has no
        /// time zone returned, so it throws the same "No time zone configured" exception as a site
        /// whose address lacks one.
        /// </summary>
        public async Task<LocalDate> GetLocalDateAtSiteAsync(string userId, string publicSiteId, CancellationToken cancellationToken)
        {
            var bclTimeZoneId = await GetBclTimeZoneIdForSiteAsync(userId, publicSiteId, cancellationToken).ConfigureAwait(false);

            if (string.IsNullOrEmpty(bclTimeZoneId))
            {
                throw new InvalidOperationException("No time zone configured for given site");
            }

            var ianaTimeZone = TZConvert.WindowsToIana(bclTimeZoneId);  // "Australia/Brisbane";  

            var timeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(ianaTimeZone);
            if (timeZone == null)
            {
                throw new InvalidOperationException("No valid time zone configured for given site");
            }

            // ZonedClock ties the injected IClock to the site zone with the ISO calendar, so
            // GetCurrentDate follows that clock rather than machine time.
            var zonedClock = new ZonedClock(clock, timeZone, CalendarSystem.Iso);
            LocalDate todaysDateInLocalTime = zonedClock.GetCurrentDate();
            return todaysDateInLocalTime;
        }

        public async Task<LocalDate?> GetInstallationLocalDateAtSiteAsync(string userId, string publicSiteId,
            CancellationToken cancellationToken)
        {
            // Returns the install date of the first product that GetSiteInformationAsync lists, or
            // null when the user sees no products there. Unlike GetLocalDateAtSiteAsync, a missing
            // or unknown time zone falls back instead of throwing.
            if (string.IsNullOrEmpty(publicSiteId))
            {
                throw new ArgumentNullException(nameof(publicSiteId));
            }

            // Only whether any rows exist and the first row's install date are used, and that
            // row's position is whatever order SQL returned.
            var siteInfo = await GetSiteInformationAsync(userId, publicSiteId, CancellationToken.None).ConfigureAwait(false);
            if (siteInfo.Count() == 0)
            {
                return null;
            }

            var bclTimeZoneId = await GetBclTimeZoneIdForSiteAsync(userId, publicSiteId, CancellationToken.None).ConfigureAwait(false);
            if (string.IsNullOrEmpty(bclTimeZoneId))
            {
                // An empty time zone falls back to this Windows id, which is then converted like a
                // stored one.
                bclTimeZoneId = "E. Australia Standard Time";
            }

            var ianaTimeZone = TZConvert.WindowsToIana(bclTimeZoneId);

            var timeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(ianaTimeZone);
            if (timeZone == null)
            {
                // If TZDB has no zone for the converted id, the zone falls back to
                // Australia/Brisbane directly.
                timeZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull("Australia/Brisbane");
            }

            var firstSite = siteInfo.FirstOrDefault();
            // InverterInstallDate comes from CONVERT(date, ...), so it holds midnight. It is read
            // as a local date-time at the site and placed in the zone strictly, which in NodaTime
            // throws if that time is skipped or ambiguous. Otherwise the returned Date is the
            // stored calendar date itself.
            var localTime = LocalDateTime.FromDateTime(firstSite.InverterInstallDate);
            var zonedTime = localTime.InZoneStrictly(timeZone);
            return zonedTime.Date;
        }

        /// <summary>
        /// Pulls the address for a site
        /// </summary>
        public async Task<AddressDto> GetSiteAddressTrustedAsync(string siteSystemId)
        {
            var query = @"
                SELECT adr.GooglePlaceId
                , adr.AddressLineOne
                , adr.AddressLineTwo
                , adr.Suburb
                , adr.[State]
                , adr.PostCode
                , adr.Country
                , adr.Latitude
                , adr.Longitude
                , adr.TimeZoneId
                FROM dbo.Site sit
                JOIN dbo.Addresses adr
                ON adr.Id = sit.AddressId
                WHERE sit.SystemId = @SystemId;";

            // Reads the site's address with no access check. If no row matches, address is null
            // and the member accesses below throw NullReferenceException.
            var address = await dataHelper.QuerySingleOrDefaultAsync<Address>(query, new { SystemId = siteSystemId }).ConfigureAwait(false);
            
            decimal lat, lng;
            // Latitude and longitude are stored as text and parsed with the invariant culture, so
            // "12.5" parses to 12.5 even where the server culture writes decimal commas. Any value
            // that fails to parse becomes 0.
            return new AddressDto(address.GooglePlaceId, 
                    decimal.TryParse(address.Latitude, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lat) ? lat : 0,
                    decimal.TryParse(address.Longitude, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lng) ? lng : 0,
                    address.AddressLineOne, address.AddressLineTwo, address.Suburb, address.State, address.Country, address.PostCode,
                    FormattedAddress(address),
                    address.TimeZoneId);
        }

        /// <summary>
        /// Return a list of serial number and last connection information for every product on a site, when given the public site id
        /// </summary>
        public async Task<List<(string, DateTime?, string, string)>> GetSiteSerialNumbersAsync(string publicSiteId, string userId)
        {
            // Returns, per active product on the site, its serial, last status time, this user's
            // friendly name for it and the public site id. The all-products rule applies, so
            // partial access returns nothing.
            var query = @"
                SELECT 
                    ins.QuanotiaProductSn AS Product
                    , p.LastSystemStatusReceived
                    , ud.Value ProductFriendlyName
                    , sit.SystemId SiteId
                FROM dbo.Site sit
                JOIN dbo.QuanotiaProductInstallations ins ON ins.SiteId = sit.Id and ins.InstallationEndDate is null
                join dbo.QuanotiaProducts p on ins.QuanotiaProductSn = p.QuanotiaProductSn
                left join QuanotiaUserDetails ud on ud.QuanotiaProductSn = p.QuanotiaProductSn and ud.Name = 'ProductFriendlyName' and ud.QuanotiaUserId = @userid
                WHERE sit.SystemId = @SystemId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN dbo.AllowedSerialNumbers(@UserId) asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = sit.Id
                    AND asn2.SerialNumber IS NULL
                );";
            
            // Maps columns to the value tuple by position, so the SELECT order (Product,
            // LastSystemStatusReceived, ProductFriendlyName, SiteId) must match (string,
            // DateTime?, string, string).
            var products = await dataHelper.QueryAllAsync<(string,DateTime?, string, string)>(query, new { SystemId = publicSiteId, UserId = userId }).ConfigureAwait(false);

            return products.ToList();
        }

        public async Task<List<SiteProductInformation>> GetSiteProductsForSnAsync(string serialNumber, string userId)
        {
            // Finds the site through the product's active installation, then lists that site's
            // products. The main SELECT does not filter InstallationEndDate, so products on ended
            // installations appear too. With no active installation, @siteId is NULL and nothing
            // matches. With two or more, the scalar subquery raises an error.
            var query = @"
                declare @siteId uniqueidentifier

                set @siteId = (select siteId from dbo.QuanotiaProductInstallations where InstallationEndDate is null and QuanotiaProductSn = @SerialNumber)

                SELECT 
                    sit.SystemId AS SiteId
                    , ins.QuanotiaProductSn AS Product
                    , p.LastSystemStatusReceived
                    , ud.Value ProductFriendlyName
                FROM dbo.Site sit
                JOIN dbo.QuanotiaProductInstallations ins ON ins.SiteId = sit.Id
                join dbo.QuanotiaProducts p on ins.QuanotiaProductSn = p.QuanotiaProductSn
                left join QuanotiaUserDetails ud on ud.QuanotiaProductSn = p.QuanotiaProductSn and ud.Name = 'ProductFriendlyName' and ud.QuanotiaUserId = @userid
                WHERE sit.Id = @siteId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN dbo.AllowedSerialNumbers(@UserId) asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = sit.Id
                    AND asn2.SerialNumber IS NULL
                );";

            try
            {
                var products = await dataHelper.QueryAllAsync<SiteProductInformation>(query, new { SerialNumber = serialNumber, UserId = userId }).ConfigureAwait(false);
                return products.ToList();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Good to show the most important data when signing in in the app
        /// </summary>
        public async Task<SiteAccessOverview> GetSiteAccessCountAndFirstSiteAsync(string userId)
        {
            // Counts the distinct sites where the user is allowed every installation and reports
            // the smallest SystemId as the first site. Allowed sites "B" and "A" plus a partially
            // allowed "C" give a count of 2 and first site "A". Aggregates over no rows still
            // return one row, with count 0 and a null id, so QuerySingleAsync always finds exactly
            // one row.
            var siteAccess = await dataHelper.QuerySingleAsync<SiteAccessOverview>(@"
                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    FROM dbo.AllowedSerialNumbers(@UserId) asn
                )
                , sites AS (
                    SELECT DISTINCT sit.SystemId
                    FROM UserDevices dev
                    JOIN dbo.QuanotiaProductInstallations ins ON ins.QuanotiaProductSn = dev.SerialNumber AND ins.InstallationEndDate IS NULL
                    JOIN dbo.Site sit ON ins.SiteId = sit.Id
                    -- Ignore site if the user doesn't have access to one or more products within it --
                    WHERE NOT EXISTS
                    (
                        SELECT 1
                        FROM dbo.QuanotiaProductInstallations ins2
                        LEFT OUTER JOIN UserDevices asn ON asn.SerialNumber = ins2.QuanotiaProductSn
                        WHERE ins2.SiteId = sit.Id
                        AND asn.SerialNumber IS NULL
                    )
                )
                SELECT Count(sites.SystemId) AS NumberOfSitesUserHasAccessTo, Min(sites.SystemId) AS PublicSiteIdOfFirstSite
                FROM sites;", new { UserId = userId }).ConfigureAwait(false);

            return siteAccess;
        }

        /// <summary>
        /// Gets full detail on if user has access and single site.
        /// Good to do checks when accessing data, to stop user getting data they don't have access to.
        /// </summary>
        public async Task<SiteAccessDetails> GetSiteAccessDetailsAsync(string publicSiteId, string loggedInUserId)
        {
            // Builds per-site permission flags in three steps. allPermissions has one row per
            // allowed product and grant, from direct access (pra/con) or group access (gpa/gcn),
            // with 0/1 columns per configuration type and level. ProductPermissions takes Max per
            // product, so any one grant suffices. SitePermissions takes Min across products, so
            // the site needs the flag on every product. If product A has Monitor read and B has
            // none, Max gives A=1 and B=0, and Min gives 0.
            var siteAccess = await dataHelper.QueryAllAsync<SiteAccessDetails>(@"
                DECLARE @ConfigurationTypeElectrical INT = 0;
                DECLARE @ConfigurationTypeNetwork INT = 1;
                DECLARE @ConfigurationTypeDeviceControl INT = 2;
                DECLARE @ConfigurationTypeSystemGeneratedDeviceControl INT = 3;
                DECLARE @ConfigurationTypeMonitor INT = 4;

                DECLARE @AccessTypeRw INT = 0;
                DECLARE @AccessTypeR INT = 1;

                DECLARE @UserTypeSupportUser INT = 3;

                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    FROM dbo.AllowedSerialNumbers(@UserId) asn
                )
                -- Grab all permissions for products and the user (either product or group based) --
                , allPermissions AS (
                    SELECT sit.SystemId, dev.SerialNumber
                    , pro.ProductOwnerId, mit.MaintainingInstallerId
	                , (CASE WHEN pro.LastSystemStatusReceived IS NOT NULL AND DateDiff(n, pro.LastSystemStatusReceived, GetUtcDate()) <= 10 THEN 1 ELSE 0 END) AS ProductOnline

                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeElectrical)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeElectrical)
                            THEN 1 ELSE 0 END) AS ElectricalRead
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeElectrical AND pra.AccessType = @AccessTypeRw)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeElectrical AND gpa.AccessType = @AccessTypeRw)
                            THEN 1 ELSE 0 END) AS ElectricalReadWrite
                    
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeNetwork)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeNetwork)
                            THEN 1 ELSE 0 END) AS NetworkRead
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeNetwork AND pra.AccessType = @AccessTypeRw)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeNetwork AND gpa.AccessType = @AccessTypeRw)
                            THEN 1 ELSE 0 END) AS NetworkReadWrite
                    
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeDeviceControl)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeDeviceControl)
                            THEN 1 ELSE 0 END) AS DeviceControlRead
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeDeviceControl AND pra.AccessType = @AccessTypeRw)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeDeviceControl AND gpa.AccessType = @AccessTypeRw)
                            THEN 1 ELSE 0 END) AS DeviceControlReadWrite
                    
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeSystemGeneratedDeviceControl)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeSystemGeneratedDeviceControl)
                            THEN 1 ELSE 0 END) AS SystemGeneratedDeviceControlRead
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeSystemGeneratedDeviceControl AND pra.AccessType = @AccessTypeRw)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeSystemGeneratedDeviceControl AND gpa.AccessType = @AccessTypeRw)
                            THEN 1 ELSE 0 END) AS SystemGeneratedDeviceControlReadWrite
                    
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeMonitor)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeMonitor)
                            THEN 1 ELSE 0 END) AS MonitorRead
                    , (CASE WHEN (con.ConfigurationType IS NOT NULL AND con.ConfigurationType = @ConfigurationTypeMonitor AND pra.AccessType = @AccessTypeRw)
                                OR (gcn.ConfigurationType IS NOT NULL AND gcn.ConfigurationType = @ConfigurationTypeMonitor AND gpa.AccessType = @AccessTypeRw)
                            THEN 1 ELSE 0 END) AS MonitorReadWrite

                    FROM UserDevices dev
                    JOIN dbo.QuanotiaProductInstallations ins ON ins.QuanotiaProductSn = dev.SerialNumber AND ins.InstallationEndDate IS NULL
                    JOIN dbo.Site sit ON ins.SiteId = sit.Id
                    JOIN dbo.QuanotiaProducts pro ON dev.SerialNumber = pro.QuanotiaProductSn
                    -- Maintaining Installer --
                    LEFT JOIN ( SELECT usr.Id AS MaintainingInstallerId, acc.QuanotiaProductsn 
                                FROM QuanotiaProductAccesses acc
                                JOIN Configurations con ON con.Id = acc.ConfigurationId AND con.ConfigurationType = 2
                                JOIN QuanotiaUsers usr ON usr.Id = acc.QuanotiaUserId AND usr.UserType = 2 ) mit
                    ON mit.QuanotiaProductsn = pro.QuanotiaProductsn
                    -- Direct product access --
                    LEFT JOIN dbo.QuanotiaProductAccesses pra ON pra.QuanotiaProductSn = dev.SerialNumber AND pra.QuanotiaUserId = @UserId
                    LEFT JOIN dbo.Configurations con ON pra.ConfigurationId = con.Id
                    -- Group access to product --
                    LEFT JOIN dbo.GroupQuanotiaProducts prg ON prg.QuanotiaProduct_QuanotiaProductSn = dev.SerialNumber
                    LEFT JOIN dbo.Groups grp ON prg.Group_Id = grp.Id
                    LEFT JOIN dbo.GroupQuanotiaUsers gru ON gru.Group_Id = grp.Id AND (gru.QuanotiaUser_Id = @UserId OR grp.GroupOwnerId = @UserId)
                    LEFT JOIN dbo.GroupConfigurationAccesses gpa ON gpa.GroupId = grp.Id AND gpa.QuanotiaUserId = gru.QuanotiaUser_Id
                    LEFT JOIN dbo.GroupConfigurations gcn ON gpa.GroupConfigurationId = gcn.Id
                    -- Only look at sites where user has access to all its products --
                    WHERE sit.SystemId = @SystemId
                    AND NOT EXISTS
                    (
                        SELECT 1
                        FROM dbo.QuanotiaProductInstallations ins2
                        LEFT OUTER JOIN UserDevices asn ON asn.SerialNumber = ins2.QuanotiaProductSn
                        WHERE ins2.SiteId = sit.Id
                        AND asn.SerialNumber IS NULL
                    )
                )
                -- Aggregate product permissions (any entry = product permission) --
                , ProductPermissions AS (
                    SELECT SystemId, SerialNumber, ProductOwnerId, MaintainingInstallerId, ProductOnline
                    , Max(ElectricalRead) AS ElectricalRead
                    , Max(ElectricalReadWrite) AS ElectricalReadWrite
                    , Max(NetworkRead) AS NetworkRead
                    , Max(NetworkReadWrite) AS NetworkReadWrite
                    , Max(DeviceControlRead) AS DeviceControlRead
                    , Max(DeviceControlReadWrite) AS DeviceControlReadWrite
                    , Max(SystemGeneratedDeviceControlRead) AS SystemGeneratedDeviceControlRead
                    , Max(SystemGeneratedDeviceControlReadWrite) AS SystemGeneratedDeviceControlReadWrite
                    , Max(MonitorRead) AS MonitorRead
                    , Max(MonitorReadWrite) AS MonitorReadWrite
                    FROM allPermissions
                    GROUP BY SystemId, SerialNumber, ProductOwnerId, MaintainingInstallerId, ProductOnline
                )
                -- Aggregate site permissions (all products needed for site access) --
                , SitePermissions AS (
                    SELECT SystemId
                    , (CASE WHEN Min(ProductOwnerId) = Max(ProductOwnerId) THEN Min(ProductOwnerId) ELSE NULL END) AS ProductOwnerId
                    , Cast((CASE WHEN 
                      (CASE WHEN Min(ProductOwnerId) = Max(ProductOwnerId) THEN Min(ProductOwnerId) ELSE NULL END)
                      = @UserId THEN 1 ELSE 0 END) AS BIT) AS IsProductOwner
                    , (CASE WHEN Min(MaintainingInstallerId) = Max(MaintainingInstallerId) THEN Min(MaintainingInstallerId) ELSE NULL END) AS MaintainingInstallerId
                    , Cast(Min(ProductOnline) AS BIT) AS SiteOnline
                    , Cast(Min(ElectricalRead) AS BIT) AS ElectricalRead
                    , Cast(Min(ElectricalReadWrite) AS BIT) AS ElectricalReadWrite
                    , Cast(Min(NetworkRead) AS BIT) AS NetworkRead
                    , Cast(Min(NetworkReadWrite) AS BIT) AS NetworkReadWrite
                    , Cast(Min(DeviceControlRead) AS BIT) AS DeviceControlRead
                    , Cast(Min(DeviceControlReadWrite) AS BIT) AS DeviceControlReadWrite
                    , Cast(Min(SystemGeneratedDeviceControlRead) AS BIT) AS SystemGeneratedDeviceControlRead
                    , Cast(Min(SystemGeneratedDeviceControlReadWrite) AS BIT) AS SystemGeneratedDeviceControlReadWrite
                    , Cast(Min(MonitorRead) AS BIT) AS MonitorRead
                    , Cast(Min(MonitorReadWrite) AS BIT) AS MonitorReadWrite
                    FROM ProductPermissions
                    GROUP BY SystemId
                )
                , UserDetails AS (
                    SELECT usr.UserType
                    , usr.IsSitesOn
                    , Cast((CASE WHEN usr.UserType = @UserTypeSupportUser THEN 1 ELSE 0 END) AS BIT) AS IsSupportUser
                    , usr.IsElectricalCertified
                    , usr.IsLargeInstaller
                    , usr.HasVPPFeature
                    , usr.HasEmbeddedNetworkFeature
                    , usr.HasLoadDisaggregationFeature
                    , usr.HasAnalysis
                    , usr.HasPartnerConnect
                    FROM dbo.QuanotiaUsers usr
                    WHERE usr.Id = @UserId
                )
                SELECT SystemId AS PublicSiteId
                , SiteOnline AS IsOnline
                , ProductOwnerId
                , MaintainingInstallerId
                , (ElectricalRead | IsSupportUser | IsProductOwner) AS HasElectricalRead
                , ((ElectricalReadWrite | IsSupportUser | IsProductOwner) & IsElectricalCertified) AS HasElectricalReadWrite
                , (NetworkRead | IsSupportUser | IsProductOwner) AS HasNetworkRead
                , (NetworkReadWrite | IsSupportUser | IsProductOwner) AS HasNetworkReadWrite
                , (DeviceControlRead | IsSupportUser | IsProductOwner) AS HasDeviceControlRead
                , (DeviceControlReadWrite | IsSupportUser | IsProductOwner) AS HasDeviceControlReadWrite
                , (SystemGeneratedDeviceControlRead | IsSupportUser | IsProductOwner) AS HasSystemGeneratedDeviceControlRead
                , (SystemGeneratedDeviceControlReadWrite | IsSupportUser | IsProductOwner) AS HasSystemGeneratedDeviceControlReadWrite
                , (MonitorRead | IsSupportUser | IsProductOwner) AS HasMonitorRead
                , (MonitorReadWrite | IsSupportUser | IsProductOwner) AS HasMonitorReadWrite
                , UserType
                , IsSitesOn
                , IsLargeInstaller
                , HasVPPFeature
                , HasEmbeddedNetworkFeature
                , HasLoadDisaggregationFeature
                , HasAnalysis
                , HasPartnerConnect
                FROM SitePermissions
                CROSS APPLY UserDetails;", new { SystemId = publicSiteId, UserId = loggedInUserId }).ConfigureAwait(false);
            
            // Final flags OR in support-user status and sole ownership. IsProductOwner is 1 only
            // when all products share one owner equal to the user, and electrical read-write also
            // needs IsElectricalCertified. IsOnline needs every product to have reported within 10
            // minutes. CROSS APPLY yields no row for an unknown user, and the filters yield none
            // for a denied or unknown site, so SingleOrDefault returns null.
            return siteAccess.SingleOrDefault();
        }

        /// <summary>
        /// Gets the products on a site. Trusted, so don't expose to users.
        /// </summary>
		public async Task<List<ProductInfoLightVM>> GetSiteProductsTrustedAsync(string publicSiteId)
        {
            // Passing null as the user omits the AllowedSerialNumbers join, so every active
            // product on the site is returned.
            return await GetSiteProductsInternalAsync(publicSiteId, null).ConfigureAwait(false);
        }

        public async Task<List<ProductInfoLightVM>> GetSiteProducts(string publicSiteId, string loggedInUserId)
        {
            // An empty user id returns an empty list before reaching the internal method. There a
            // null user would mean trusted access to every product.
            if (string.IsNullOrEmpty(loggedInUserId))
            {
                return new List<ProductInfoLightVM>();
            }

            return await GetSiteProductsInternalAsync(publicSiteId, loggedInUserId).ConfigureAwait(false);
        }

        private async Task<List<ProductInfoLightVM>> GetSiteProductsInternalAsync(string publicSiteId, string loggedInUserId)
        {
            // The security join is concatenated in only when a user id is given. Model and
            // firmware are read only when LatestSystemStatus is valid JSON, and are null
            // otherwise.
            var query = @"
                SELECT 
                  i.QuanotiaProductSn AS [Number]
                , p.LastSystemStatusReceived
                , CASE WHEN ISJSON(p.LatestSystemStatus) > 0 THEN JSON_VALUE(p.LatestSystemStatus, '$.Inverter.ModelName') ELSE NULL END AS Model
                , CASE WHEN ISJSON(p.LatestSystemStatus) > 0 THEN JSON_VALUE(p.LatestSystemStatus, '$.Inverter.FirmwareVersion') ELSE NULL END AS FirmwareVersion
                FROM dbo.Site s
                JOIN dbo.QuanotiaProductInstallations i ON i.SiteId = s.Id AND i.InstallationEndDate IS NULL
                JOIN dbo.QuanotiaProducts p ON p.QuanotiaProductSn = i.QuanotiaProductSn" + (loggedInUserId == null ? string.Empty : @"
                JOIN dbo.AllowedSerialNumbers(@UserId) asn ON i.QuanotiaProductSn = asn.SerialNumber") + @"
                WHERE s.SystemId = @SystemId;";
            
            var products = await dataHelper.QueryAsync<ProductInfoLightVM>(query, new { UserId = loggedInUserId, SystemId = publicSiteId }).ConfigureAwait(false);

            return products.ToList();
        }

        /// <summary>
        /// Get basic site information for given user.
        /// </summary>
		public async Task<SiteInfoDto> GetSiteInfoAsync(string loggedInUserId, string publicSiteId)
        {
            try
            {
                // Lists the user's allowed active products on the site, with the Site table's Nmi
                // and an address built from the installation's address. ISNULL turns each missing
                // part into empty text while the separators remain, so line one "X" with only
                // country "Y" otherwise set gives "X     Y", with five spaces.
                var productsRaw = await dataHelper.QueryAsync<SiteInfoRawDto>(@"
                select 
                    i.QuanotiaProductSn Product,
                    s.SystemId PublicSiteId,
                    s.Nmi,
	                isnull(a.AddressLineOne,'') + ' ' + isnull(a.AddressLineTwo,'') + ' ' + isnull(a.Suburb,'') + ' ' + isnull(a.State,'') + ' ' + isnull(a.PostCode,'') + ' ' + isnull(a.Country,'') Address
                from dbo.QuanotiaProductInstallations i
                join dbo.Addresses a on a.Id = i.AddressId
                join dbo.Site s on s.Id = i.SiteId
                join dbo.AllowedSerialNumbers(@UserId) asn on i.QuanotiaProductSn = asn.SerialNumber
                where i.InstallationEndDate is null
                and s.SystemId = @SystemId", new

                {
                    UserId = loggedInUserId,
                    SystemId = publicSiteId
                }).ConfigureAwait(false);

                var products = productsRaw.ToList();

                // Address and Nmi are taken from the first row only. With no rows both are null,
                // Site still echoes the requested id and Products is empty.
                var siteInfo = new SiteInfoDto()
                {
                    Address = products.Count > 0 ? products.First().Address : null,
                    Nmi = products.Count > 0 ? products.First().Nmi : null,
                    Site = publicSiteId,
                    Products = products.Select(x => x.Product).ToList()
                };

                return siteInfo;
            }
            catch (Exception)
            {
                throw;
            }            
        }

        /// <summary>
        /// Add products to a site. Only works for products installed at same NMI as site. Trusted, so don't expose to users.
        /// </summary>
        public async Task MergeProductsToSiteAsync(string siteId, string product)
        {
            try
            {
                // Runs as one batch. If the product already has an active installation on the
                // site, RAISERROR at severity 16 aborts the batch and surfaces as a database
                // exception. Otherwise the site's OriginalPrimarySN is read and both serials are
                // passed to dbo.MergeProductsToOneSite.
                await dataHelper.ExecuteAsync(@"
                if(exists (select i.QuanotiaProductSn
                from dbo.Site s 
                join dbo.QuanotiaProductInstallations i on i.SiteId = s.Id
                where s.SystemId = @SiteId
                and i.InstallationEndDate is null
                and i.QuanotiaProductSn = @Product))
                begin
	                RAISERROR ('Product belongs to the site already',
                               16,
                               1
                               );
	                return
                end

                declare @MainProduct varchar(100) = ''

                select @MainProduct = s.OriginalPrimarySN from dbo.Site s where s.SystemId = @SiteId

                exec dbo.MergeProductsToOneSite @MainProduct, @Product", new
                {
                    SiteId = siteId,
                    Product = product
                }).ConfigureAwait(false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<DateTime> GetLastConnectionTimeLocalAsync(string publicSiteId, string loggedInUserId)
        {
            // Returns the earliest $.OuijaBoard.WindowsTime among the site's products, so the
            // product with the oldest value decides the result. The JSON text is cast to DATETIME
            // as is, with no zone conversion here. Installations are not limited to active ones,
            // and the all-products access rule applies.
            const string query = @"
                SELECT Min(Cast(JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.WindowsTime') AS DATETIME))
                FROM dbo.Site sit
                JOIN dbo.QuanotiaProductInstallations ins ON ins.SiteId = sit.Id
                JOIN dbo.QuanotiaProducts pro ON ins.QuanotiaProductSn = pro.QuanotiaProductSn

                WHERE sit.SystemId = @PublicSiteId

                -- Filter out sites where the user only has partial access to the devices within it. --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN dbo.AllowedSerialNumbers(@UserId) asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = sit.Id
                    AND asn2.SerialNumber IS NULL
                );";

            var data = await dataHelper.QuerySingleOrDefaultAsync<DateTime>(query, new
            {
                PublicSiteId = publicSiteId,
                UserId = loggedInUserId
            }).ConfigureAwait(false);

            return data;
        }

        public async Task<List<CollatedSiteProductInfo>> GetCollatedSitesOrProducts(string loggedInUserId)
        {
            // The connection comes directly from the helper because Dapper's multi-mapping
            // overload is called on it. It is disposed when the method returns.
            using var dbConnection = dataHelper.GetDbConnection();

            // UserDevices holds every allowed product with an online flag (status within the last
            // 10 minutes) and values from its status JSON. The sites CTE keeps product-site pairs
            // only for sites where the user is allowed every installation. The FULL OUTER JOIN
            // gives each product one row, collated as "Site" by SystemId when paired and as
            // "Product" by serial otherwise. A product on a partially allowed site appears as a
            // Product, yet its PublicSiteId is still filled from its own installation.
            const string query = @"
                WITH UserDevices AS (
                    SELECT DISTINCT asn.SerialNumber
                    , Cast(CASE WHEN pro.LastSystemStatusReceived > DateAdd(MINUTE, -10, GetUtcDate()) THEN 1 ELSE 0 END AS BIT) AS IsOnline
                    , pro.LastSystemStatusReceived
                    , pro.ProductOwnerId
                    , pro.LatestSystemStatus
                    , pro.LastSCCMHeartbeat
                    , pro.SCCMUniqueId
                    , pro.IsInWarranty
                    , (CASE WHEN IsJson(pro.LatestSystemStatus) > 0 THEN Json_Value(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion') ELSE NULL END) AS RossVersion
                    , (CASE WHEN IsJson(pro.LatestSystemStatus) > 0 THEN Json_Value(pro.LatestSystemStatus, '$.Inverter.ModelName') ELSE NULL END) AS ModelName
                    FROM dbo.AllowedSerialNumbers(@UserId) asn
                    JOIN dbo.QuanotiaProducts pro ON asn.SerialNumber = pro.QuanotiaProductSn
                )
                , sites AS (
                    SELECT DISTINCT sit.SystemId, sit.Nmi, sit.AddressId, dev.SerialNumber, ins.InstallationInstallerCompany
                    FROM UserDevices dev
                    JOIN dbo.QuanotiaProductInstallations ins ON ins.QuanotiaProductSn = dev.SerialNumber AND ins.InstallationEndDate IS NULL
                    JOIN dbo.Site sit ON ins.SiteId = sit.Id
                    -- Ignore site if the user doesn't have access to one or more products within it --
                    WHERE NOT EXISTS
                    (
                        SELECT 1
                        FROM dbo.QuanotiaProductInstallations ins2
                        LEFT OUTER JOIN UserDevices asn ON asn.SerialNumber = ins2.QuanotiaProductSn
                        WHERE ins2.SiteId = sit.Id
                        AND asn.SerialNumber IS NULL
                    )
                )
                SELECT
                -- Collation fields --
                  (CASE WHEN sites.SystemId IS NOT NULL THEN 'Site' ELSE 'Product' END) AS CollationType
                , Coalesce(sites.SystemId, dev.SerialNumber) AS CollationId

                -- Device fields --
                , dev.SerialNumber
                , usd.Value AS ProductFriendlyName
                , ins.InstallationStartDate AS DateCreated --OriginalInstallDateUtc
                , dev.LastSystemStatusReceived
                , dev.ProductOwnerId OwnerId
                , dev.IsOnline
                , Cast((CASE WHEN adr.Id IS NOT NULL THEN 1 ELSE 0 END) AS BIT) AS IsRegistered
                , ins.InstallationInstallerCompany OriginalInstallerCompanyId
                , dev.LastSCCMHeartbeat
                , dev.SCCMUniqueId
                , dev.IsInWarranty
                , Cast((CASE WHEN prd.[Value] IS NULL THEN 1 ELSE 0 END) AS BIT) AS IsSupposedToHaveInternetConnection
                , Cast((CASE WHEN dev.LastSystemStatusReceived IS NULL AND prd.Value IS NULL THEN 1 ELSE 0 END) AS BIT) IsPending
                --, NULL AS GroupId
                , dev.RossVersion
                , u.Email AS UserEmail --OwnerEmail
                , u.PhoneNumber UserPhone
                , dev.ModelName
                , adr.GooglePlaceId, adr.AddressLineOne, adr.AddressLineTwo, adr.Suburb, adr.State, adr.PostCode, adr.Country
                , adr.Latitude, adr.Longitude, adr.TimeZoneId
                , uc.ClaimValue AS UserName --OwnerFirstName
                , cc.ClaimValue AS CompanyName --OriginalInstallerCompanyName
                , Coalesce(sites.SystemId, pst.SystemId) AS PublicSiteId
                , Coalesce(sites.Nmi, pst.Nmi) AS Nmi
                , mit.MaintainingInstallerId AS MaintainingInstallerCompanyId
                , us.ClaimValue AS UserSurname
                , cm.ClaimValue AS MaintainingInstallerCompanyName
                , mit.LastModifiedUtc AS MaintainintInstallerSinceUtc

                FROM sites
                FULL OUTER JOIN UserDevices dev ON sites.SerialNumber = dev.SerialNumber
                LEFT JOIN dbo.QuanotiaUserDetails usd ON usd.QuanotiaProductSn = dev.SerialNumber AND usd.Name = 'ProductFriendlyName' AND usd.QuanotiaUserId = @UserId
	            LEFT JOIN dbo.QuanotiaProductDetails prd ON prd.QuanotiaProductSn = dev.SerialNumber and prd.Name = 'IsSupposedToHaveInternetConnection'

                LEFT JOIN dbo.QuanotiaProductInstallations ins ON ins.QuanotiaProductSn = dev.SerialNumber AND ins.InstallationEndDate IS NULL
                LEFT JOIN dbo.site pst ON ins.SiteId = pst.Id
                LEFT JOIN dbo.Addresses adr ON adr.Id = Coalesce(sites.AddressId, pst.AddressId)

                -- Product Owner --
                LEFT JOIN dbo.AspNetUsers_External u ON u.Id = dev.ProductOwnerId
                LEFT JOIN dbo.AspNetUserClaims_External uc ON uc.userId = dev.ProductOwnerId AND uc.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name'
                LEFT JOIN dbo.AspNetUserClaims_External us ON us.userId = dev.ProductOwnerId AND us.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname'

                -- Original Installer --
                LEFT JOIN dbo.AspNetUserClaims_External cc ON cc.userId = ins.InstallationInstallerCompany AND cc.ClaimType = 'CompanyName'

            	-- Maintaining Installer --
				LEFT JOIN ( SELECT usr.Id AS MaintainingInstallerId, acc.QuanotiaProductsn, acc.LastModifiedUtc
							FROM QuanotiaProductAccesses acc
							JOIN Configurations con ON con.Id = acc.ConfigurationId AND con.ConfigurationType = 2
							JOIN QuanotiaUsers usr ON usr.Id = acc.QuanotiaUserId AND usr.UserType = 2 ) mit
                ON mit.QuanotiaProductsn = dev.SerialNumber
                LEFT JOIN dbo.AspNetUserClaims_External cm ON cm.userId = mit.MaintainingInstallerId AND cm.ClaimType = 'CompanyName'
                ;";

            // Multi-mapping splits each row at the SerialNumber column. Columns before it fill
            // CollatedSiteProductInfo, and the rest fill ProductInfo, which the callback adds to
            // that object's Products. Moving SerialNumber or reordering the SELECT changes which
            // properties each object receives.
            var result = await dbConnection.QueryAsync<CollatedSiteProductInfo, ProductInfo, CollatedSiteProductInfo>(query,
                    (collatedSiteProductInfo, productInfo) =>
                    {
                        collatedSiteProductInfo.Products.Add(productInfo);
                        return collatedSiteProductInfo;
                    },
                    new { UserId = loggedInUserId }, splitOn: "SerialNumber").ConfigureAwait(false);

            // Each product arrives as its own collation object. Grouping by CollationId keeps the
            // first object and gives it all the group's products. A site with three allowed
            // products becomes one entry with three Products, while an unsited product stays an
            // entry with one. GroupBy keeps the order in which each key first appears.
            var distinct = result
                .GroupBy(c => c.CollationId)
                .Select(c =>
                {
                    var cg = c.First();
                    cg.Products = c.SelectMany(p => p.Products).ToList();
                    return cg;
                });

            var list = distinct.ToList();
            return list;
        }

        /// <summary>
        /// Get information for setting banner in dashboard
        /// </summary>   
        public async Task<List<BatteryInverterInformationDto>> GetBatteryInfo(string userId, string publicSiteId)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            var returnData = new List<BatteryInverterInformationDto>();

            // One row per active installation on the site that the user may see, without the
            // all-products rule. PV details come from the highest active installation Id for the
            // serial through the ins subquery. The display name comes from HardwareModel, matched
            // on the status model name. SoftwareVersion drops "ROSS v" and turns ", " into ".", so
            // "ROSS v2, 5" becomes "2.5" for Version.TryParse.
            var query = @"
                SELECT 
                    pro.LatestSystemStatus
                    , pro.LastSystemStatusReceived
                    , pro.QuanotiaProductSn as SerialNumber
                    , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                    , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                    , REPLACE(REPLACE(JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                    , pro.HardwareConfig
                    , isd1.Value as PVSize1
	                , isd2.Value as PVSize2
	                , isd3.Value as PVSize3
	                , cnf.Configurations as ElectricalConfiguration
                    , dvs.DesiredDeviceSettings -- for SiteExportLimit and more
                    , dvs.ReportedDeviceSettings -- for SiteExportLimit and more
                    , dvs.DeviceSettingsIntent
                    , hwm.DisplayName AS ModelDisplayName
                    , explicit.MinOnGridSoC0to100
                    , explicit.MaxOnGridSoC0to100
                    , explicit.MinOffGridSoC0to100
                    , explicit.MaxOffGridSoC0to100
                FROM dbo.QuanotiaProducts pro
                join dbo.QuanotiaProductInstallations i on pro.QuanotiaProductSn = i.QuanotiaProductSn
                join dbo.Site s on i.SiteId = s.Id
                -- security
                JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON pro.QuanotiaProductSn = asn.SerialNumber
                LEFT JOIN Device dev ON dev.SerialNumber = pro.QuanotiaProductSn AND dev.ApplicationName = 'Ross'
                LEFT JOIN DeviceSettings dvs ON dvs.DeviceId = dev.Id
                LEFT JOIN Configurations cnf ON cnf.QuanotiaProductSn = pro.QuanotiaProductSn AND cnf.ConfigurationType = 0 -- ROSS1
                LEFT JOIN (
                    SELECT installation.QuanotiaProductSn, Max(installation.Id) AS Id
                    FROM dbo.QuanotiaProductInstallations installation
                    WHERE installation.InstallationEndDate IS NULL
                    GROUP BY installation.QuanotiaProductSn
                ) AS ins ON ins.QuanotiaProductSn = pro.QuanotiaProductSn
                LEFT JOIN QuanotiaProductInstallationDetails isd1 ON isd1.QuanotiaProductInstallationId = ins.Id AND isd1.Name = 'PVSize1'
                LEFT JOIN QuanotiaProductInstallationDetails isd2 ON isd2.QuanotiaProductInstallationId = ins.Id AND isd2.Name = 'PVSize2'
                LEFT JOIN QuanotiaProductInstallationDetails isd3 ON isd3.QuanotiaProductInstallationId = ins.Id AND isd3.Name = 'PVSize3'
                LEFT JOIN dbo.HardwareModel hwm ON hwm.[Name] = JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName')
                LEFT JOIN ExplicitSettings explicit on pro.QuanotiaProductSn = explicit.SerialNumber
                WHERE i.InstallationEndDate is null
                and s.SystemId = @SystemId";

            var data = await dataHelper.QueryAsync<DashboardBannerData>(query, new
            {
                ExecutingUserId = userId,
                SystemId = publicSiteId,
            }).ConfigureAwait(false);

            if (data == null || data.Count() == 0)
            {
                return returnData;
            }

            returnData = data.Select(d =>
            {
                var systemStatus = Conversion.ConvertStatus(d.LatestSystemStatus);
                // Desired and reported settings are combined once and used both to extract the
                // model information and, when desired settings exist, to build the settings
                // reader.
                var desAndRep = new DesiredAndReported(d.DesiredDeviceSettings, d.ReportedDeviceSettings);
                var electricalConfiguration = !string.IsNullOrEmpty(d.ElectricalConfiguration) ? ElectricalConfiguration.FromJson(d.ElectricalConfiguration) : null;
                var modelInfo = CommonFunctions.ExtractModelInfo(systemStatus, desAndRep);
                UnifiedElectricalSettings unifiedSettings = null;
                // Unified electrical settings are built only when desired settings exist.
                // Otherwise GetBatteryCapacity receives null for them.
                if (desAndRep.Desired != null)
                {
                    var dAndI = string.IsNullOrEmpty(d.DeviceSettingsIntent) ? null : JsonConvert.DeserializeObject<DeviceSettingsIntent>(d.DeviceSettingsIntent, Quanotia.Utils.Serialization.QuanotiaFormattedJsonSettings);
                    // A software version that Version cannot parse becomes null rather than
                    // failing the row.
                    var invIentity = new InverterIdentityCard(d.SerialNumber, d.ModelName, d.FirmwareVersion, Version.TryParse(d.SoftwareVersion, out var softwareVersion) ? softwareVersion : null, d.HardwareConfig);
                    var devInfoAndSettings = new DeviceInfoAndSettings(desAndRep.Reported, desAndRep.Desired, dAndI, invIentity, d.AsExplicitSettings());
                    
                    var reader = SettingsReaderProvider.Get(devInfoAndSettings);
                    unifiedSettings = UnifiedElectricalSettingsHelper.FromBoth(systemStatus, reader, electricalConfiguration);
                }

                var (batteryCapacity, batteryCapacitySettingsFrom) = CommonFunctions.GetBatteryCapacity(modelInfo, systemStatus, unifiedSettings);
                // PV capacity comes from the three PVSize detail values through QuanotiaDataUtils.
                var pvCapacity = QuanotiaDataUtils.GetPVSizeW(d.PVSize1, d.PVSize2, d.PVSize3);

                // InverterModel is the HardwareModel from the extracted model info.
                // DisplayModelName is the HardwareModel table's DisplayName, which is null when
                // the status model name has no matching row.
                return new BatteryInverterInformationDto()
                {
                    BatteryCapacity = batteryCapacity.ToString(),
                    InverterModel = modelInfo.HardwareModel.ToString(),
                    ProductSerialNumber = d.SerialNumber,
                    PvCapacity = pvCapacity.ToString(),
                    DisplayModelName = d.ModelDisplayName,
                };
            }).ToList();

            return returnData;
        }

        public async Task<List<SiteCoordinatorSiteData>> GetSiteDataForSerialNumberAsync(string loggedInUserId,
            string serialNumber)
        {
            // Resolves the product's site through its active installation, then returns each
            // active product there, provided the user is allowed all of the site's installations.
            // The manufacture-date text is "20" plus serial characters 3 to 8, and the manufacture
            // serial is characters 13 to 16. CROSS APPLY OPENJSON drops any product whose
            // LatestSystemStatus is null.
            string sql = @"
                declare @siteId uniqueidentifier

                set @siteId = (select siteId from dbo.QuanotiaProductInstallations where InstallationEndDate is null and QuanotiaProductSn = @SerialNumber)

               SELECT 
	                p.QuanotiaProductSn rossSerialNumber, 
					sysStatus.RossVersion version,
					cast(CTComms as bit) isConnected, 
					sysStatus.ModelName as model,
	                '20' + SUBSTRING(p.QuanotiaProductSn,3, 6) manufactureDate, 
	                SUBSTRING(p.QuanotiaProductSn, 13, 4) manufactureSerialNumber, 
	                i.PhaseRole siteRole,
					hm.IsGridTie isGridTie,
                    s.SystemId siteId
                from dbo.QuanotiaProducts p				
					CROSS APPLY OPENJSON(p.LatestSystemStatus) WITH (
						RossVersion VARCHAR(MAX) '$.OuijaBoard.SoftwareVersion',
						FirmwareVersion VARCHAR(MAX) '$.Inverter.FirmwareVersion',
						CTComms VARCHAR(MAX) '$.OuijaBoard.CTComms',
						ModelName VARCHAR(MAX) '$.Inverter.ModelName'
						) sysStatus
                join dbo.QuanotiaProductInstallations i on i.QuanotiaProductSn = p.QuanotiaProductSn and i.InstallationEndDate is null
                join dbo.Site s on s.Id = i.SiteId
                LEFT JOIN dbo.HardwareModel hm ON hm.Name = sysStatus.ModelName
                where s.Id = @siteId
                -- Ignore site if the user doesn't have access to one or more products within it --
                AND NOT EXISTS
                (
                    SELECT 1
                    FROM dbo.QuanotiaProductInstallations ins2
                    LEFT OUTER JOIN dbo.AllowedSerialNumbers(@UserId) asn2 ON asn2.SerialNumber = ins2.QuanotiaProductSn
                    WHERE ins2.SiteId = s.Id
                    AND asn2.SerialNumber IS NULL
                )
            ";
            // The value tuple is filled by column position. These element names exist only on the
            // C# side, so the SELECT column order must stay as it is.
            var data = await dataHelper.QueryAllAsync<(string SerialNumber, string Version, bool? IsConnected, string Model, string ManufacturerDateGuess,
                int? ManufactureSerialNumber, string SiteRole, bool IsGridTie, string SiteId)>(sql, new { SerialNumber = serialNumber, UserId = loggedInUserId }).ConfigureAwait(false);

            var returnData = data.Select(p =>
            {
                // manufacture date is actually just a best guess
                DateTime? manufactureDate = null;
                // Only an eight-character guess is parsed: "YYYYMMDD" is split into "YYYY-MM-DD"
                // before DateTime.TryParse. A shorter serial gives a shorter guess and leaves the
                // date null, as does text that is not a valid date.
                if (p.ManufacturerDateGuess.Length == 8)
                {
                    if (DateTime.TryParse(p.ManufacturerDateGuess.Substring(0, 4) + "-" +
                                          p.ManufacturerDateGuess.Substring(4, 2) + "-" +
                                          p.ManufacturerDateGuess.Substring(6, 2), out var manufactureDateResult))
                    {
                        manufactureDate = manufactureDateResult;
                    }
                }

                return new SiteCoordinatorSiteData()
                {
                    SerialNumber = p.SerialNumber,
                    IsConnected = p.IsConnected,
                    RossVersion = new RossVersion(p.Version).RossVersionNumber,
                    Model = p.Model,
                    ManufactureDate = manufactureDate,
                    ManufactureSerialNumber = p.ManufactureSerialNumber,
                    SiteRole = p.SiteRole,
                    IsGridTie = p.IsGridTie,
                    SiteId = p.SiteId
                };
            });

            return returnData.ToList();
        }

        /// <summary>
        /// Same selection as GetConfigurationsBySerialNumbers: each given serial's own active
        /// installation, whatever its role on the site.
        /// </summary>
        public Task<List<InverterConfigurationData>> GetInverterData(string executingUserId, string[] serialNumbers) =>
        GetConfigurationDataAsync(executingUserId, "installation.QuanotiaProductSn", serialNumbers);
        
        /// <summary>
        /// Looks up by internal site Guid, not public SystemId. A null or empty Guid returns null
        /// without querying. Only endpoint requests whose site and subscriber pair also exists in
        /// SiteSubscriberTracking and SiteSubscriber count. Among those, successful registrations
        /// sort first, then the most recent registration start wins.
        /// </summary>
        public async Task<string> GetSiteLfdi(Guid? internalSiteId)
        {
            if (internalSiteId == null || internalSiteId == Guid.Empty)
            {
                return null;
            }

            var lfdi = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
                SELECT TOP 1 ser.Lfdi
                  FROM dbo.CsipSiteEndpointRequest ser
                    -- Join to all the site subscriber tables, so we can make sure we only get the active subscription (IE testing and initially wrong DNSP selections). --
                  JOIN dbo.SiteSubscriberTracking sst
                    ON sst.SiteId = ser.SiteId
                   AND sst.SubscriberId = ser.SubscriberId
                  JOIN dbo.SiteSubscriber ssb
                    ON sst.SubscriberId = ssb.SubscriberId
                   AND sst.SiteId = ssb.SiteId
                 WHERE ser.SiteId = @SiteId
                 ORDER BY CASE WHEN sst.RegistrationSuccessfulUtc IS NOT NULL THEN 1 ELSE 2 END
                     , sst.RegistrationStartDateUtc DESC;", new { SiteId = internalSiteId }).ConfigureAwait(false);

            return lfdi;
        }

        /// <summary>
        /// Joins the address parts and skips blank ones. Line two and country are followed by a
        /// space, and the others by ", ". Line one "X", line two "Y", suburb "S", state "T",
        /// postcode "P" and country "C" give "X, Y S, T, P, C ". With line two blank the result is
        /// "X, S, T, P, C ", and the trailing space remains in both.
        /// </summary>
        string FormattedAddress(Address address) => 
            $@"{FormatAddressPart(address.AddressLineOne)}{FormatAddressPart(address.AddressLineTwo, true)}{FormatAddressPart(address.Suburb)}{FormatAddressPart(address.State)}{FormatAddressPart(address.PostCode)}{FormatAddressPart(address.Country, true)}";

        /// <summary>
        /// Null, empty and whitespace-only parts all produce an empty string, so no separator is
        /// added for them.
        /// </summary>
        internal static string FormatAddressPart(string part, bool noComma = false)
        {
            if (string.IsNullOrWhiteSpace(part))
            {
                return "";
            }
            else if (noComma)
            {
                return part + " ";
            }
            else
            {
                return part + ", ";
            }
        }

        /// <summary>
        /// This is used to get the latest data about a system and for queries in the private api
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="whereItem"></param>
        /// <param name="id"></param>
        private async Task<SiteForEnergyData> GetEnergyDataAsync(string userId, string whereItem, string id)
        {
            // An empty user id throws before the query is built, since the security join needs it.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // whereItem is concatenated before "= @Id", so callers pass a column or a condition
            // ending in a column, while the id itself stays a parameter. The maintaining-installer
            // joins are inner, so a product without an access row of configuration type 2 held by
            // a user of type 2 returns no row. Device settings, explicit settings and the
            // connection-point detail are left joins, so they give nulls instead.
            var query = @"
                SELECT 
                site.SystemId
                , product.LatestSystemStatus
                , product.LastSystemStatusReceived
                , product.QuanotiaProductSn as SerialNumber
                , installationDetails.Value as NMI
                , installation.InstallationStartDate as CommissioningDate
                , installation.InstallationInstallerCompany as OriginalInstallerId
                , usr.Id as MaintainingInstallerId
                , settings.DesiredDeviceSettings -- for SiteExportLimit and more
                , settings.ReportedDeviceSettings -- for SiteExportLimit and more
                , address.Latitude
                , address.Longitude
                , address.AddressLineOne
                , address.AddressLineTwo
                , address.Suburb
                , address.State
                , address.Country
                , address.PostCode
                , installation.Id as InstallationId
                , users.UserType as UserType
                -- ID CARD START
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , model.DisplayName as ModelNumber
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , product.HardwareConfig
                -- ID CARD END 
                , explicit.MinOnGridSoC0to100
                , explicit.MaxOnGridSoC0to100
                , explicit.MinOffGridSoC0to100
                , explicit.MaxOffGridSoC0to100
                FROM Site site
                JOIN Addresses address on site.AddressId = address.Id
                JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id
                LEFT JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id AND installationDetails.Name = 'ConnectionPointIdentifier'
                JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                LEFT JOIN HardwareModel model on model.Name = JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName')
                -- maintaining installer id START
                -- the current business rule is that there can only be one installer with access to a system 
                JOIN QuanotiaProductAccesses access on access.QuanotiaProductSn = installation.QuanotiaProductSn 
                JOIN Configurations configuration on configuration.Id = access.ConfigurationId and configuration.ConfigurationType = 2
                JOIN QuanotiaUsers usr on usr.Id = access.QuanotiaUserId and usr.UserType = 2
                -- maintaining installer id END
                -- LEFT JOIN = support for brand new systems, before they send telemetry
                LEFT JOIN Device device on device.SerialNumber = installation.QuanotiaProductSn AND device.ApplicationName = 'Ross' 
                LEFT JOIN DeviceSettings settings on settings.DeviceId = device.Id
                LEFT JOIN ExplicitSettings explicit on installation.QuanotiaProductSn = explicit.SerialNumber
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaUsers users on users.Id = @ExecutingUserId
                WHERE " + whereItem + @" = @Id 
                AND installation.InstallationEndDate IS null 
                ORDER BY SystemId";

            // A query that matches nothing leaves x null, and null is then returned as no data.
            var x = await dataHelper.QuerySingleOrDefaultAsync<SiteForEnergyDataInternal>(query, new
            {
                ExecutingUserId = userId,
                Id = id
            }).ConfigureAwait(false);

            if (x == null)
            {
                return null;
            }

            // The argument order follows SiteForEnergyData's constructor, and the four SoC limits
            // are bundled into one ExplicitSettings.
            var r = new SiteForEnergyData(
                x.SystemId
                , x.LatestSystemStatus
                , x.LastSystemStatusReceived
                , x.SerialNumber
                , x.NMI
                , x.CommissioningDate
                , x.OriginalInstallerId
                , x.MaintainingInstallerId
                , x.DesiredDeviceSettings
                , x.ReportedDeviceSettings
                , x.Latitude
                , x.Longitude
                , x.AddressLineOne
                , x.AddressLineTwo
                , x.Suburb
                , x.State
                , x.Country
                , x.PostCode
                , x.InstallationId
                , x.UserType
                , x.ModelName
                , x.ModelNumber
                , x.FirmwareVersion
                , x.SoftwareVersion
                , x.HardwareConfig
                , new ExplicitSettings(x.MinOnGridSoC0to100, x.MaxOnGridSoC0to100, x.MinOffGridSoC0to100, x.MaxOffGridSoC0to100));

            return r;
        }

        private async Task<List<InverterConfigurationData>> GetConfigurationDataAsync(string userId, string whereItem, string[] ids)
        {
            // Batch counterpart of GetEnergyDataAsync, with whereItem spliced before "in @Ids" so
            // the ids are matched as a set. It has no maintaining-installer join, so products
            // without one are still returned. TimeZoneId comes from the installation's address
            // rather than the site's.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            var query = @"
                SELECT 
                site.SystemId
                , product.LatestSystemStatus
                , product.LastSystemStatusReceived
                , product.QuanotiaProductSn as SerialNumber
                , installationDetails.Value as NMI
                , settings.DesiredDeviceSettings -- for SiteExportLimit and more
                , settings.ReportedDeviceSettings -- for SiteExportLimit and more
                , installation.Id as InstallationId
                , users.UserType as UserType
                -- ID CARD START
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , product.HardwareConfig
                -- ID CARD END 
                , explicit.MinOnGridSoC0to100
                , explicit.MaxOnGridSoC0to100
                , explicit.MinOffGridSoC0to100
                , explicit.MaxOffGridSoC0to100
                , device.DeviceTwinId
                , device.CloudPlatformName
                , a.TimeZoneId
                FROM Site site
                JOIN QuanotiaProductInstallations installation on installation.SiteId = site.Id
                JOIN dbo.Addresses a ON installation.AddressId = a.Id
                LEFT JOIN QuanotiaProductInstallationDetails installationDetails on installationDetails.QuanotiaProductInstallationId = installation.Id AND installationDetails.Name = 'ConnectionPointIdentifier'
                JOIN QuanotiaProducts product on product.QuanotiaProductSn = installation.QuanotiaProductSn
                
                -- LEFT JOIN = support for brand new systems, before they send telemetry
                LEFT JOIN Device device on device.SerialNumber = installation.QuanotiaProductSn AND device.ApplicationName = 'Ross' 
                LEFT JOIN DeviceSettings settings on settings.DeviceId = device.Id
                LEFT JOIN ExplicitSettings explicit on installation.QuanotiaProductSn = explicit.SerialNumber
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                JOIN dbo.QuanotiaUsers users on users.Id = @ExecutingUserId
                WHERE " + whereItem + @" in @Ids 
                AND installation.InstallationEndDate IS null 
                ORDER BY SystemId";

            var data = await dataHelper.QueryAsync<InverterConfigurationDataInternal>(query, new
            {
                ExecutingUserId = userId,
                Ids = ids
            }).ConfigureAwait(false);

            // Each row becomes one InverterConfigurationData in SystemId order. The constructor
            // order differs from the SELECT order: DeviceTwinId, TimeZoneId and CloudPlatformName
            // come last.
            var r = data.Select(x => new InverterConfigurationData(
                x.SystemId
                , x.LatestSystemStatus
                , x.LastSystemStatusReceived
                , x.SerialNumber
                , x.NMI
                , x.DesiredDeviceSettings
                , x.ReportedDeviceSettings
                , x.ModelName
                , x.FirmwareVersion
                , x.SoftwareVersion
                , x.HardwareConfig
                , new ExplicitSettings(x.MinOnGridSoC0to100, x.MaxOnGridSoC0to100, x.MinOffGridSoC0to100, x.MaxOffGridSoC0to100)
                , x.DeviceTwinId
                ,x.TimeZoneId
                ,x.CloudPlatformName)).
                ToList();

            return r;
        }
    }
}
