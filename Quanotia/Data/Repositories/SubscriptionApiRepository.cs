/*
 * Stores and reads site-to-subscriber subscriptions, mostly as Dapper SQL whose parameters come
 * from anonymous objects. A site is linked to a subscriber in SiteSubscriber. EnsureTracking gives
 * each new link a tracking row. The pending-registration batch reads those rows, and
 * UpdateSubscriptionRegistrationResultAsync stamps the outcome that the telemetry, single-device
 * and envelope queries then require. A separate state history in SiteSubscriberState is appended
 * by ProgressStateTrusted and AddNewStatesTrusted, which point the tracking row at the newest
 * entry; the other ...Trusted methods read it back or mark entries actioned. The portal queries
 * build subscriber cards with partner onboarding URLs, and the subscribe and unsubscribe writes
 * are limited to serials that dbo.AllowedSerialNumbers returns for the calling user.
 */
using Dapper;
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using Quanotia.Subscriptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Data access for partner subscriptions: site-to-subscriber links, the tracking row per site
    /// and subscriber, the state history, and the lookups that feed them. Every query goes through
    /// DataHelper.
    /// </summary>
    public class SubscriptionApiRepository : ISubscriptionApiRepository
    {
        #region --[ Fields ]--

        /// <summary>
        /// Used directly only to report DataTable rows that cannot be built in AddNewStatesTrusted
        /// and MarkStatesAsActionedTrusted. The string constructor also hands this same instance to
        /// the DataHelper it creates.
        /// </summary>
        private readonly IRbLogger logger;
        /// <summary>
        /// Read only by the two resubscribe resets, which both set and compare
        /// SubscriptionActiveFromUtc with this clock's current instant. The SQL elsewhere uses the
        /// server's GETUTCDATE, and a few writes use the host's DateTime.UtcNow, so these times
        /// come from different clocks.
        /// </summary>
        private readonly IClock clock;
        /// <summary>
        /// Every method reaches the database through this one helper: its QueryAsync,
        /// QuerySingleOrDefaultAsync and ExecuteAsync wrappers, or a connection it hands out. It is
        /// readonly and set once in the constructor.
        /// </summary>
        private readonly DataHelper dataHelper;
        /// <summary>
        /// The constructor overwrites this initializer. When false, both Mark...Processed methods
        /// return before any SQL runs, so LastProcessedMessageId, which the telemetry queries
        /// return, and the envelope columns keep whatever they already held.
        /// </summary>
        private readonly bool logDiagnostics = false;

        #endregion

        #region --[ Constructors ]--

        /// <summary>
        /// Convenience overload: it builds a DataHelper from the connection string and the same
        /// logger, then runs the main constructor, so the null checks on logger and clock still
        /// apply.
        /// </summary>
        public SubscriptionApiRepository(IRbLogger logger, IClock clock, string productDbConnectionString, bool logDiagnostics = false)
            : this(logger, clock, new DataHelper(logger, productDbConnectionString), logDiagnostics)
        { }

        /// <summary>
        /// All three dependencies are required. logDiagnostics controls whether the two
        /// Mark...Processed methods write anything.
        /// </summary>
        public SubscriptionApiRepository(IRbLogger logger, IClock clock, DataHelper dataHelper, bool logDiagnostics = false)
        {
            // A null dependency throws ArgumentNullException with the parameter name here, at
            // construction. Because the fields are readonly and set only here, no method has to
            // check them again.
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
            this.logDiagnostics = logDiagnostics;
        }

        #endregion

        #region --[ Public Methods ]--

        /// <summary>
        /// Returns only subscriptions whose registration has succeeded, whose active-from time has
        /// passed, and whose last telemetry is newer than the threshold. Only the listed subscriber
        /// ids are included.
        /// </summary>
        public async Task<List<SubscriptionTelemetry>> GetSubscriptionTelemetryAsync(int page, int pageSize, int minutesSinceLastTelemetryThreshold, List<int> activeSubscriptions)
        {
            if (page >= 1000) throw new Exception("'pageSize' must be <= 1000");
            // Each row joins a site, its tracking row, the matching SiteSubscriber link, the
            // site's active installation (InstallationEndDate IS NULL) and that product's latest
            // status. ModelName takes the model from the reported device settings first and falls
            // back to the status JSON. The two JSON paths differ only in case, and JSON_VALUE
            // paths are case-sensitive, so each must match the key case in its own document. The
            // detail joins use LIKE with no wildcard characters, so they behave like an equality
            // test, and a missing detail leaves its column NULL.
            var queryResult = await dataHelper.QueryAsync<SubscriptionTelemetry>(
				@"                    
	            SELECT 
	                S.SystemId,
                    t.SiteId,
	                P.QuanotiaProductSn AS SerialNumber,
					COALESCE(
						JSON_VALUE(ds.ReportedDeviceSettings, '$.inverter.ModelName'), 
						JSON_VALUE(p.LatestSystemStatus, '$.Inverter.ModelName')) AS ModelName,
					nmi.[Value] AS ConnectionPointIdentifier,
					ipid.[Value] AS InstallerProponentId,
	                t.SubscriberId, 
	                P.LatestSystemStatus AS SystemStatus,
	                p.LastSystemStatusReceived,
                    JSON_VALUE(p.LatestSystemStatus, '$.ReferenceMessageId') as LatestMessageId,
                    t.LastProcessedMessageId 
                FROM [dbo].[Site] S
                INNER JOIN dbo.SiteSubscriberTracking t ON t.SiteId = S.Id
                INNER JOIN dbo.SiteSubscriber ss ON ss.SiteId = t.SiteId AND ss.SubscriberId = t.SubscriberId
                INNER JOIN [dbo].[QuanotiaProductInstallations] I 
                    ON S.Id = I.SiteId 
                    AND I.InstallationEndDate IS NULL
                INNER JOIN [dbo].[QuanotiaProducts] P 
                    ON I.QuanotiaProductSn = P.QuanotiaProductSn
				LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] nmi
					ON I.Id = nmi.QuanotiaProductInstallationId
					AND nmi.[Name] LIKE 'ConnectionPointIdentifier'
				LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] ipid
					ON I.Id = ipid.QuanotiaProductInstallationId
					AND ipid.[Name] LIKE 'InstallerProponentId'
				LEFT OUTER JOIN [dbo].[Device] d 
					ON d.SerialNumber = p.QuanotiaProductSn
					AND d.ApplicationName = 'Ross'
				LEFT OUTER JOIN [dbo].[DeviceSettings] ds  
					ON d.Id = ds.DeviceId
                WHERE t.SubscriptionActiveFromUtc IS NOT NULL 
	                AND t.SubscriptionActiveFromUtc <= GETUTCDATE()
	                AND t.RegistrationSuccessfulUtc IS NOT NULL
	                AND DATEDIFF(minute, P.LastSystemStatusReceived, GETUTCDATE()) < @MinutesSinceLastTelemetryThreshold
                    and t.SubscriberId in @ActiveSubscriptions
                ORDER BY t.SubscriptionActiveFromUtc",
                new 
                { 
                    OffsetCount = page * pageSize, 
                    PageSize = pageSize,
                    MinutesSinceLastTelemetryThreshold = minutesSinceLastTelemetryThreshold,
                    ActiveSubscriptions = activeSubscriptions
                }).ConfigureAwait(false);

            // The freshness filter counts minute boundaries with DATEDIFF. With a threshold of 15,
            // a status received at 10:00:59 and checked at 10:15:00 spans 15 boundaries and is
            // dropped, although only just over 14 minutes have passed. A NULL
            // LastSystemStatusReceived makes DATEDIFF NULL, so that product is left out. Dapper
            // expands activeSubscriptions into one parameter per id, and an empty list matches no
            // subscriber, so the result is empty.
            return queryResult.ToList();
        }
        /// <summary>
        /// Same shape as the telemetry list, but for one serial and one subscriber, with no
        /// freshness limit. Returns null when the pair is not registered and active.
        /// </summary>
        public async Task<SubscriptionTelemetry> GetLatestSubscriptionTelemetryForDeviceAsync(string serialNumber, int subscriberId)
        {
            // The serial filter sits in the installation join and the subscriber filter in the
            // tracking join, so only that serial's active installations and that subscriber's
            // tracking row can take part. The optional detail and device joins can still yield
            // more than one row. Because there is no ORDER BY, which of those rows comes back
            // first is not fixed.
            var data = await dataHelper.QueryAsync<SubscriptionTelemetry>(
				@"                    
	            SELECT 
		            S.SystemId,
                    t.SiteId,
		            P.QuanotiaProductSn AS SerialNumber,
					COALESCE(
						JSON_VALUE(ds.ReportedDeviceSettings, '$.inverter.ModelName'), 
						JSON_VALUE(p.LatestSystemStatus, '$.Inverter.ModelName')) AS ModelName,
					nmi.[Value] AS ConnectionPointIdentifier,
					ipid.[Value] AS InstallerProponentId,
		            t.SubscriberId, 
		            P.LatestSystemStatus AS SystemStatus,
		            p.LastSystemStatusReceived,
                    JSON_VALUE(p.LatestSystemStatus, '$.ReferenceMessageId') as LatestMessageId,
                    t.LastProcessedMessageId 
	            FROM [dbo].[Site] S
	            INNER JOIN [dbo].[QuanotiaProductInstallations] I 
                    ON S.Id = I.SiteId 
                    AND I.InstallationEndDate IS NULL
                    AND I.QuanotiaProductSn = @SerialNumber
	            INNER JOIN [dbo].[SiteSubscriberTracking] t ON t.SiteId = S.Id AND t.SubscriberId = @SubscriberId            
                INNER JOIN dbo.SiteSubscriber ss ON ss.SiteId = t.SiteId AND ss.SubscriberId = t.SubscriberId
	            INNER JOIN [dbo].[QuanotiaProducts] P 
                    ON I.QuanotiaProductSn = P.QuanotiaProductSn
				LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] nmi
					ON I.Id = nmi.QuanotiaProductInstallationId
					AND nmi.[Name] LIKE 'ConnectionPointIdentifier'
				LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] ipid
					ON I.Id = ipid.QuanotiaProductInstallationId
					AND ipid.[Name] LIKE 'InstallerProponentId'
				LEFT OUTER JOIN [dbo].[Device] d 
					ON d.SerialNumber = p.QuanotiaProductSn
					AND d.ApplicationName = 'Ross'
				LEFT OUTER JOIN [dbo].[DeviceSettings] ds  
					ON d.Id = ds.DeviceId
                WHERE t.SubscriptionActiveFromUtc IS NOT NULL 
	                AND t.SubscriptionActiveFromUtc <= GETUTCDATE()
	                AND t.RegistrationSuccessfulUtc IS NOT NULL "
               ,
               new
               {
                   SerialNumber = serialNumber,
                   SubscriberId = subscriberId
               }).ConfigureAwait(false);

            // An empty result becomes null rather than an exception. When several rows come back,
            // all but the first are discarded without error.
            return data.FirstOrDefault();
        }
        /// <summary>
        /// Rows are the registration payload for each pending pair, built from the site's lowest-id
        /// active installation. SystemId prefers the installation's connection point identifier
        /// over the public site id. With a detail value of X, a row carries SystemId X, Nmi X and
        /// PublicSiteId set to the site's SystemId. Without the detail, SystemId and PublicSiteId
        /// are both the site's SystemId and Nmi is NULL. Address columns are NULL when the site has
        /// no address row.
        /// </summary>
        public async Task<List<SubscriptionRegistration>> GetPendingRegistrationBatchAsync(int batchSize, int maxRetryCount, List<int> activeSubscriptions)
        {
            // This must run before the query below. That query inner-joins the tracking table, so
            // a newly subscribed site with no tracking row would never be picked up for
            // registration.
            await EnsureTracking().ConfigureAwait(false);

            // A pair qualifies when it has started but not yet succeeded registration, and its
            // attempts are still within the retry limit. Rows come oldest registration start
            // first.
            var data = await dataHelper.QueryAsync<SubscriptionRegistration>(
				@"                    
	            SELECT 
	                COALESCE(NMIS.nmi, S.SystemId) as SystemId,
                    t.SiteId,
	                P.QuanotiaProductSn AS SerialNumber,
                    S.SystemId AS PublicSiteId,
                    NMIS.nmi AS Nmi,
	                t.SubscriberId, 
	                A.GooglePlaceId,
                    A.AddressLineOne,
                    A.AddressLineTwo,
                    A.Suburb,
                    A.State,
                    A.Country,
                    A.PostCode,
                    A.Latitude,
                    A.Longitude,
	                A.TimeZoneId,
	                JSON_VALUE(P.LatestSystemStatus, '$.Inverter.ModelName') AS ModelName,
	                JSON_VALUE(P.LatestSystemStatus, '$.Inverter.FirmwareVersion') AS FirmwareVersion,
                    I.Id AS InstallationId,
                    A.Id AS AddressId,
                    I.InstallationStartDate
                FROM [dbo].[SiteSubscriberTracking] t                                        
                INNER JOIN [dbo].[Site] S ON t.SiteId = S.Id
                INNER JOIN dbo.SiteSubscriber ss ON ss.SiteId = t.SiteId AND ss.SubscriberId = t.SubscriberId
                INNER JOIN (
                    -- First product installation for site (so we don't register multiple times) --
                    SELECT ins.SiteId, Min(ins.Id) AS InstallationId
                    FROM dbo.QuanotiaProductInstallations ins
                    WHERE ins.InstallationEndDate IS NULL
                    GROUP BY ins.SiteId
                ) spi
                    ON t.SiteId = spi.SiteId
                INNER JOIN [dbo].[QuanotiaProductInstallations] I 
                    ON S.Id = I.SiteId 
                    AND I.InstallationEndDate IS NULL
                    AND I.Id = spi.InstallationId
				left join (
					SELECT 
					d.Value NMI,
					i.Id As QuanotiaProductInstallationId
					FROM QuanotiaProductInstallations i
					INNER JOIN [dbo].[QuanotiaProductInstallationDetails] d on d.QuanotiaProductInstallationId = i.Id
					WHERE d.Name = 'ConnectionPointIdentifier'
				) nmis on nmis.QuanotiaProductInstallationID = I.Id
                INNER JOIN [dbo].[QuanotiaProducts] P 
                    ON I.QuanotiaProductSn = P.QuanotiaProductSn
                LEFT JOIN [dbo].[Addresses] A
	                ON A.Id = S.AddressId
                WHERE t.RegistrationSuccessfulUtc IS NULL 
                    AND t.RegistrationStartDateUtc IS NOT NULL
                    AND t.RegistrationStartDateUtc <= GETUTCDATE()
                    AND t.RegistrationAttempts <= @MaxRetryCount
                    and t.SubscriberId in @ActiveSubscriptions
                ORDER BY t.RegistrationStartDateUtc",
                new 
                { 
                    OffsetCount = 0, 
                    PageSize = batchSize,
                    MaxRetryCount = maxRetryCount,
                    ActiveSubscriptions = activeSubscriptions
                }).ConfigureAwait(false);

            // The list holds every qualifying row the query returns. An empty list means nothing
            // is pending for the listed subscribers, and an empty activeSubscriptions list gives
            // an empty result.
            return data.ToList();
        }
        /// <summary>
        /// Records the outcome of one registration attempt for a site and subscriber pair. On
        /// success, RegistrationSuccessfulUtc and SubscriptionActiveFromUtc are both stamped with
        /// server time, and both must be set before the telemetry, single-device and envelope
        /// queries return the pair.
        /// </summary>
        public async Task UpdateSubscriptionRegistrationResultAsync(Guid siteId, int subscriberId, bool success, string errorMessage)
        {
            // An empty message is stored as NULL, so the column holds either a real error or
            // nothing.
            if (string.IsNullOrEmpty(errorMessage))
            {
                // Null and empty both reach SQL as NULL, so a call with no message clears whatever
                // error text the row held before.
                errorMessage = null;
            }
            // These two fragments are the only text spliced into the SQL, and they are fixed
            // literals, never caller input. A failed attempt sets both columns back to NULL, so it
            // also clears any earlier success.
            var registrationSuccessful = success ? "GETUTCDATE()" : "NULL";
            var subscriptionActiveFrom = success ? "GETUTCDATE()" : "NULL";

            // The attempt counter goes up on every call, success or failure. The pending batch
            // compares it with maxRetryCount to stop retrying.
            string query = @"
		        UPDATE [dbo].[SiteSubscriberTracking] SET         
                    RegistrationSuccessfulUtc = " + registrationSuccessful + @",
                    SubscriptionActiveFromUtc = " + subscriptionActiveFrom + @",
                    RegistrationAttempts = RegistrationAttempts + 1,
                    ErrorMessage = @ErrorMessage                                    
                WHERE SubscriberId = @SubscriberId
	            AND SiteId = @SiteId";

            // The WHERE names the pair exactly, so an unknown pair updates nothing and raises no
            // error. Worked retry example: with maxRetryCount 3, a row stays in the pending batch
            // while RegistrationAttempts is 3 or less. After the call that moves it to 4, it is no
            // longer picked. A success removes it as well, because RegistrationSuccessfulUtc is
            // then set.
            await dataHelper.ExecuteAsync(query, new { ErrorMessage = errorMessage, SubscriberId = subscriberId, SiteId = siteId }).ConfigureAwait(false);
        }
        /// <summary>
        /// Moves the active-from time forward to now, but only when it is already set and earlier
        /// than now. A subscription that never became active stays NULL. The subquery must find a
        /// single active installation for the serial; more than one makes the scalar subquery fail.
        /// </summary>
        public async Task ResetSubscriptionActiveFromUtcForResubscribesAsync(string serialNumber, int subscriberId)
        {
            // The SiteId subquery finds the site of the serial's active installation. A serial
            // with none yields NULL, and the update then touches no row. Worked example: with
            // active-from 09:00 and the clock at 10:00, the column becomes 10:00. With active-from
            // 11:00 it stays 11:00, because the stored time must be earlier than now.
            string query = @"
		        UPDATE dbo.SiteSubscriberTracking
                SET SubscriptionActiveFromUtc = @TimeNow
                WHERE SubscriberId = @SubscriberId
                AND SiteId = (SELECT SiteId FROM dbo.QuanotiaProductInstallations WHERE QuanotiaProductSn = @SerialNumber AND InstallationEndDate IS NULL)
                AND SubscriptionActiveFromUtc IS NOT NULL
                AND SubscriptionActiveFromUtc < @TimeNow;";

            // TimeNow comes from the injected IClock as a UTC DateTime and serves as both the new
            // value and the comparison bound, so a test clock controls the whole update. The
            // telemetry and envelope queries still compare against the server's GETUTCDATE.
            await dataHelper.ExecuteAsync(query, new { SerialNumber = serialNumber, SubscriberId = subscriberId, TimeNow = clock.GetCurrentInstant().ToDateTimeUtc() }).ConfigureAwait(false);
        }
        /// <summary>
        /// Same reset as above, keyed by the public site id instead of a serial.
        /// </summary>
        public async Task ResetSiteSubscriptionActiveFromUtcForResubscribesAsync(string publicSiteId, int subscriberId)
        {
            // A public site id that matches no site makes the subquery NULL, and nothing is
            // updated. The subquery is scalar, so SystemId must identify at most one site.
            string query = @"
		        UPDATE dbo.SiteSubscriberTracking
                SET SubscriptionActiveFromUtc = @TimeNow
                WHERE SubscriberId = @SubscriberId
                AND SiteId = (SELECT ID FROM dbo.Site WHERE SystemId = @PublicSiteId)
                AND SubscriptionActiveFromUtc IS NOT NULL
                AND SubscriptionActiveFromUtc < @TimeNow;";

            // As in the serial-keyed reset, one IClock reading supplies both the value and the
            // bound.
            await dataHelper.ExecuteAsync(query, new { PublicSiteId = publicSiteId, SubscriberId = subscriberId, TimeNow = clock.GetCurrentInstant().ToDateTimeUtc() }).ConfigureAwait(false);
        }
        /// <summary>
        /// Does nothing unless logDiagnostics was turned on in the constructor.
        /// </summary>
        public async Task MarkSubscriptionTelemetryProcessedAsync(Guid siteId, int subscriberId, string lastMessageId, DateTime lastSubscriptionSentUtc, string lastSubscriptionErrorMessage = null)
        {
            // The check runs before the query text is built, so a disabled repository makes no
            // database round trip at all.
            if (!logDiagnostics)
            {
                return;
            }

            // Updates the pair's tracking row, or inserts one holding only these columns when none
            // exists.
            string query =
                @"
                IF EXISTS (	SELECT 1 FROM SiteSubscriberTracking WHERE SiteId = @SiteId AND SubscriberId = @SubscriberId )
	                BEGIN
		                UPDATE [dbo].[SiteSubscriberTracking] SET 
	                        LastProcessedMessageId = @LastProcessedMessageId,
                            LastSubscriptionSentUtc = @LastSubscriptionSentUtc,
                            LastSubscriptionErrorMessage = @LastSubscriptionErrorMessage   
                        WHERE   SubscriberId = @SubscriberId
	                    AND     SiteId = @SiteId 
        	        END
                ELSE
	                BEGIN
		                INSERT INTO dbo.SiteSubscriberTracking (SiteId, SubscriberId, CreatedOnUtc, LastProcessedMessageId, LastSubscriptionSentUtc, LastSubscriptionErrorMessage)
		                VALUES ( @SiteId, @SubscriberId, GETUTCDATE(), @LastProcessedMessageId, @LastSubscriptionSentUtc, @LastSubscriptionErrorMessage )
	                END";

            // The update path writes all three columns, so passing a null error message clears any
            // stored one. On the insert path, CreatedOnUtc comes from the server clock, while
            // LastSubscriptionSentUtc comes from the caller.
            await dataHelper.ExecuteAsync(query, new 
            { 
                SiteId = siteId, 
                SubscriberId = subscriberId, 
                LastProcessedMessageId = lastMessageId, 
                LastSubscriptionSentUtc = lastSubscriptionSentUtc,
                LastSubscriptionErrorMessage = lastSubscriptionErrorMessage 
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Sites of one subscriber whose registration succeeded and whose active-from time has
        /// passed. The connection point identifier is NULL when the installation has none.
        /// </summary>
        public async Task<List<SiteForEnvelopes>> GetSitesSubscribedForOperatingEnvelopesAsync(int page, int pageSize, int subscriberId)
        {
            if (page >= 1000) throw new Exception("'pageSize' must be <= 1000");
            // One row per active installation of each qualifying site, so a site with two active
            // installations appears twice. Nmi comes from the installation's detail row and is
            // NULL without one. The ORDER BY uses the SiteId alias, which is the internal site id,
            // not the public SystemId.
            var queryResult = await dataHelper.QueryAsync<SiteForEnvelopes>(
				@"                    
				SELECT 
					S.Id AS SiteId,
					S.SystemId,
					pn.[Value] As Nmi
				FROM [dbo].[Subscriber] sub
                INNER JOIN dbo.SiteSubscriber ss ON ss.SubscriberId = sub.Id
				INNER JOIN dbo.[Site] S ON S.Id = ss.SiteId
                INNER JOIN dbo.SiteSubscriberTracking t 
					ON t.SiteId = S.Id 
					AND t.SubscriberId = sub.Id
                INNER JOIN [dbo].[QuanotiaProductInstallations] I 
                    ON I.SiteId = S.Id
                    AND I.InstallationEndDate IS NULL
				LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] pn
					ON pn.QuanotiaProductInstallationId = I.Id
					AND pn.[Name] = 'ConnectionPointIdentifier' 
                WHERE 1 = 1
					AND sub.Id = @SubscriberId
					AND t.SubscriptionActiveFromUtc IS NOT NULL 
	                AND t.SubscriptionActiveFromUtc <= GETUTCDATE()
	                AND t.RegistrationSuccessfulUtc IS NOT NULL
                ORDER BY SiteId",
                new 
                { 
                    OffsetCount = page * pageSize, 
                    PageSize = pageSize,
					SubscriberId = subscriberId
                }).ConfigureAwait(false);

            // An empty list means the subscriber has no site that is both registered and active.
            return queryResult.ToList();
        }

        /// <summary>
        /// Does nothing unless logDiagnostics is on. The retrieved time is the client clock, not
        /// the injected IClock.
        /// </summary>
        public async Task MarkSubscriptionEnvelopesProcessedAsync(Guid siteId, int subscriberId, string lastRetrievedErrorMessage = null)
        {
            if (!logDiagnostics)
            {
                return;
            }
            // The using declaration disposes this connection when the method returns, after the
            // upsert has finished.
            using var conn = dataHelper.GetConnection();

            // This upsert follows the same pattern as the telemetry one, touching only the
            // envelope columns.
            string query =
                @"
                IF EXISTS (	SELECT 1 FROM SiteSubscriberTracking WHERE SiteId = @SiteId AND SubscriberId = @SubscriberId )
	                BEGIN
		                UPDATE [dbo].[SiteSubscriberTracking] SET 
                            LastEnvelopesRetrievedUtc = @LastRetrievedUtc,
                            LastEnvelopesRetrievedErrorMessage = @LastRetrievedErrorMessage   
                        WHERE   SubscriberId = @SubscriberId
	                    AND     SiteId = @SiteId 
        	        END
                ELSE
	                BEGIN
		                INSERT INTO dbo.SiteSubscriberTracking (SiteId, SubscriberId, CreatedOnUtc, LastEnvelopesRetrievedUtc, LastEnvelopesRetrievedErrorMessage)
		                VALUES ( @SiteId, @SubscriberId, GETUTCDATE(), @LastRetrievedUtc, @LastRetrievedErrorMessage )
	                END";

            // This runs Dapper's ExecuteAsync on the raw connection rather than
            // dataHelper.ExecuteAsync. LastRetrievedUtc is the host's DateTime.UtcNow, while
            // CreatedOnUtc on the insert path is the server's time, so a new row can carry times
            // from two clocks.
            await conn.Connection.ExecuteAsync(query, new
            {
                SiteId = siteId,
                SubscriberId = subscriberId,
                LastRetrievedUtc = DateTime.UtcNow,
                LastRetrievedErrorMessage = lastRetrievedErrorMessage 
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// All four bounds are exclusive. An address whose coordinate text does not cast to a
        /// decimal fails every comparison and is left out.
        /// </summary>
        public async Task<List<SiteAndSerialNumberWithExportLimit>> GetInvertersInArea( int subscriberId, decimal minLongitude, decimal maxLongitude, decimal minLatitude, decimal maxLatitude)
        {
            // Worked bounds example: with longitudes 150 to 152 and latitudes -34 to -33, an
            // address at 151.2, -33.8 is returned. One at exactly 152, or with coordinate text
            // that TRY_CAST cannot read, is not. Rows come ordered by public site id, one per
            // active installation of a linked site.
            using (var conn = dataHelper.GetConnection())
            {
                // The settings subquery reads each device's reported inverter object, keeps three
                // keys and pivots them into one row per serial. MAX picks the greatest text when
                // more than one device row has the same serial. Worked example: an inverter object
                // with DoesSiteRequireExportLimit true and SiteExportLimitW 5000 gives
                // HasSiteLimit 1 and SiteExportLimitW 5000.000. A missing or non-numeric limit
                // gives NULL through TRY_CAST. The address comes from the installation's
                // AddressId, not from the site.
                var data = await dataHelper.QueryAsync<SiteAndSerialNumberWithExportLimit>(
                    @"
               SELECT 
                        installation.QuanotiaProductSn AS SerialNumber,
                        site.SystemId as SiteId,
                        CASE WHEN settings.DoesSiteRequireExportLimit='true' THEN 1 ELSE 0 END AS HasSiteLimit,
                        TRY_CAST( settings.SiteExportLimitW AS DECIMAL(12,3)) AS SiteExportLimitW,
						settings.SiteExportLimitType
                        from SiteSubscriber sitesub
                        INNER JOIN Subscriber sub on sub.Id = sitesub.SubscriberId
                        INNER JOIN Site site on site.Id = sitesub.SiteId
                        INNER JOIN QuanotiaProductInstallations installation on site.Id = installation.SiteId AND installation.InstallationEndDate IS NULL
                        INNER JOIN Addresses address on address.Id = installation.AddressId
                        
                        LEFT JOIN
                        (
	                        SELECT * FROM
	                        (
		                        SELECT d.SerialNumber,x.[Key], x.Value
		                        FROM Device d
		                        INNER JOIN DeviceSettings ds ON d.Id = ds.DeviceId
		                        CROSS APPLY OPENJSON( JSON_QUERY(ds.ReportedDeviceSettings,'$.inverter')) as x
		                        WHERE x.[key] IN ('DoesSiteRequireExportLimit','SiteExportLimitW','SiteExportLimitType' )	
                                AND ISJSON( ds.ReportedDeviceSettings ) = 1
	                        ) d
	                        PIVOT ( MAX( [VALUE] ) FOR [key] in (DoesSiteRequireExportLimit,SiteExportLimitW, SiteExportLimitType) ) AS pt
                        ) settings ON settings.SerialNumber = installation.QuanotiaProductsn

                        WHERE 
                        sub.Id = @SubscriberId
                        and try_cast( address.Longitude as DECIMAL(12,6)) < @MaxLongitude
                        and try_cast( address.Longitude as DECIMAL(12,6)) > @MinLongitude
                        and try_cast( address.Latitude as DECIMAL(12,6)) > @MinLatitude
                        and try_cast( address.Latitude as DECIMAL(12,6)) < @MaxLatitude
                        order by site.SystemId",
                    new
                    {
                        OffsetCount = 0,
                        PageSize = 5000,
                        SubscriberId = subscriberId,
                        MinLongitude = minLongitude,
                        MaxLongitude = maxLongitude,
                        MinLatitude = minLatitude,
                        MaxLatitude = maxLatitude

                    }).ConfigureAwait(false);

                // A null from the helper becomes an empty list instead of an exception, so callers
                // always get a list back.
                if (data != null)
                {
                    return data.ToList();
                }
                return new List<SiteAndSerialNumberWithExportLimit>();

            }
        }

        /// <summary>
        /// Active installations whose serial the user is allowed to see. SiteId is NULL for an
        /// installation without a site.
        /// </summary>
        public async Task<List<SiteAndSerialNumberModel>> GetActiveSerialNumbersOfUserAsync(string userId)
        {
            using (var conn = dataHelper.GetConnection())
            {
                // Rows are limited to serials that dbo.AllowedSerialNumbers returns for userId.
                // The inner join to QuanotiaProducts drops installations whose serial has no
                // product row. There is one row per allowed active installation, sorted by serial,
                // and SiteId holds the public site id.
                var data = await dataHelper.QueryAsync<SiteAndSerialNumberModel>(
                    @"
                SELECT installation.QuanotiaProductSn as SerialNumber,s.SystemId AS SiteId
                FROM  QuanotiaProductInstallations installation
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
                INNER JOIN QuanotiaProducts p ON p.QuanotiaProductSn = installation.QuanotiaProductSn
                LEFT JOIN Site s ON s.Id = installation.SiteId
                WHERE installation.InstallationEndDate is null        			
                ORDER BY installation.QuanotiaProductSn",
                    new { OffsetCount = 0, PageSize = 5000,ExecutingUserId=userId }).ConfigureAwait(false);
           
                return data.ToList();                
            }           
        }

        /// <summary>
        /// If the serial appears on more than one active installation, the row with the greatest
        /// public site id is returned. With no match the result is null.
        /// </summary>
        public async Task<SiteAndSerialNumberModel> GetPublicSiteIdFromSerialNumberAsync(string serialNumber)
        {
            using (var conn = dataHelper.GetConnection())
            {
                // Fetches every active installation of the serial, each with its site's public id,
                // or NULL when the installation has no site.
                var data = await dataHelper.QueryAsync<SiteAndSerialNumberModel>(
                    @"
                SELECT installation.QuanotiaProductSn as SerialNumber,s.SystemId AS SiteId
                FROM  QuanotiaProductInstallations installation                
                INNER JOIN QuanotiaProducts p ON p.QuanotiaProductSn = installation.QuanotiaProductSn
                LEFT JOIN Site s ON s.Id = installation.SiteId
                WHERE installation.InstallationEndDate is null        			
                AND  installation.QuanotiaProductSn=@SerialNumber
                ORDER BY installation.QuanotiaProductSn",
                    new { OffsetCount = 0, PageSize = 5000, SerialNumber = serialNumber }).ConfigureAwait(false);
                // The sort happens in memory after the query: rows are ordered by SiteId
                // descending and the first is kept. A null SiteId sorts last, so a siteless row is
                // chosen only when no active installation of the serial has a site. The
                // null-conditional operators return null if the helper gives null.
                return data?.ToList()?.OrderByDescending(x=>x.SiteId)?.FirstOrDefault();
            }
        }

        /// <summary>
        /// DialogMessage is the subscribe text when the serial is not subscribed. Otherwise support
        /// users get the unsubscribe text and everyone else gets the request text. Non-support
        /// users only see subscribers the serial already has.
        /// </summary>
        public async Task<List<SubscriberDTO>> GetSubscriptionsDetailsAsync(bool isSupportUser, string quanotiaProdusctSn)
        {
            // InstallationProperty yields one row per active installation of the serial, holding
            // its NMI, installer proponent id and installer display name. CROSS APPLY pairs every
            // subscriber with those rows, so a serial with no active installation returns an empty
            // list. The installer match uses the stored detail value as the LIKE pattern, so it
            // matches exactly unless that value contains % or _. DISTINCT folds only rows that are
            // identical in every column.
            var queryResult = await dataHelper.QueryAsync<SubscriberDTO>(
                @"

                WITH InstallationProperty AS (
                       SELECT 
                              i.Id, 
                              dn.Value AS ConnectionPointIdentifier,
                              di.Value AS ActProponentId,
                              asi.DisplayName AS ActInstallerName
                       FROM [dbo].[QuanotiaProductInstallations] i
                       LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] dn
                              ON dn.QuanotiaProductInstallationId = i.Id
                              AND dn.Name = 'ConnectionPointIdentifier'
                       LEFT OUTER JOIN [dbo].[QuanotiaProductInstallationDetails] di
                              ON di.QuanotiaProductInstallationId = i.Id
                              AND di.Name = 'InstallerProponentId'
                       LEFT OUTER JOIN [dbo].[SubscriberInstaller] asi
                              ON asi.[ProponentId] LIKE di.Value
                              AND asi.SubscriberId = 4
                       WHERE i.InstallationEndDate IS NULL
                              AND i.QuanotiaProductSn = @TargetSN
                )
                SELECT DISTINCT
                       s.Id,
                       s.Name,
                       s.Description,
                       s.DisplayMode, 
                       CASE 
                              WHEN i.SubscriberId IS NULL THEN  s.SubscribeDialogMessage
                              WHEN @IsSupportUser = 1 THEN s.UnsubscribeDialogMessage
                              ELSE s.RequestUnsubscribeDialogMessage
                       END AS DialogMessage,
                       s.RequiresNmi,
                       s.RequiresInstallerId,
                       CASE WHEN i.Id IS NOT NULL THEN 1 ELSE 0 END As Subscribed,
                       ip.ConnectionPointIdentifier AS CurrentNmi,
                       CASE 
                              WHEN s.Id = 4 THEN ip.ActProponentId 
                              ELSE NULL 
                       END AS CurrentInstallerId,
                       CASE
                              WHEN s.Id = 4 THEN ip.ActInstallerName
                              ELSE NULL
                       END AS CurrentInstallerDisplayName
                FROM [dbo].[Subscriber] s
                CROSS APPLY InstallationProperty ip
                LEFT OUTER JOIN (
                       SELECT i.Id, ss.SiteId, ss.SubscriberId
                       FROM [dbo].[QuanotiaProductInstallations] i
                       INNER JOIN [dbo].[SiteSubscriber] ss
                              ON i.SiteId = ss.SiteId
                       WHERE i.InstallationEndDate IS NULL
                              AND i.QuanotiaProductSn = @TargetSN
                ) i
                       ON i.SubscriberId = s.Id
                WHERE (
                    @IsSupportUser = 1
                    -- Or is already subscribed --
                    OR i.Id IS NOT NULL
                    -- Or subscription is part of one click vpp offerings --
                    -- OR ({feature enabled} AND s.IsVpp = 1) -- TODO: Update to show in portal once feature toggle is in. --
                )
            ",
        new 
        { 
            TargetSN = quanotiaProdusctSn,
            IsSupportUser = isSupportUser 
        }).ConfigureAwait(false);

        // Subscribed is 1 when the serial's site is linked to that subscriber and 0 otherwise.
        // CurrentNmi comes from the installation and is filled for every listed subscriber, linked
        // or not.
        return queryResult.ToList();
        }

        /// <summary>
        /// Each placeholder in the partner URL is replaced with an HTML-encoded value. REPLACE
        /// returns NULL when any argument is NULL, so one missing value such as no phone claim
        /// makes the whole URL NULL.
        /// </summary>
        private const string SiteSubscriptionTrustedQuery = @"
            SELECT DISTINCT
              Coalesce(sub.DisplayName, sub.Name) AS Name
            , sub.[Description]
            , CASE 
                    WHEN sub.Subscribed != 1 THEN sub.SubscribeDialogMessage
                    --WHEN @IsSupportUser = 1 THEN sub.UnsubscribeDialogMessage
                    --ELSE sub.RequestUnsubscribeDialogMessage
                    ELSE sub.UnsubscribeDialogMessage
                END AS DialogMessage
            , sub.RequiresNmi
            , sub.RequiresInstallerId
            , sub.Subscribed AS Subscribed
            , Coalesce(sit.nmi, iNmi.[Value]) AS CurrentNmi
            , iPro.[Value] AS CurrentInstallerId
            , sbi.DisplayName AS CurrentInstallerDisplayName
            , sub.Id
            , CASE
                WHEN @IsSupportUser = 1 THEN sub.DisplayMode
                WHEN sub.IsVpp = 1 THEN sub.DisplayMode
                ELSE 'ReadOnly'
                END AS DisplayMode
            , sub.IsVpp
            , sta.[State]
            , sta.StatusText
            , sta.MoreInfoText
            , sub.Logo
            , sub.BackgroundImg
            , sub.BackgroundImgLarge
            , sub.ButtonBackgroundColor
            , sub.ButtonFontColor
            , sub.ColorScheme
            , sub.UserAgreementBackgroundColor
            , sub.UserAgreementFontColor
            , sec.DisplayOrder AS SectionOrder
            , sec.DisplayName AS SectionName
            , sub.Id AS SubscriptionOrder
            , Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(
                --'http://url.com?nmi={NMI}&sn={SERIAL-NUMBER}&name={CUSTOMER-FIRSTNAME}%20{CUSTOMER-SURNAME}&email={CUSTOMER-EMAIL}&phone={CUSTOMER-PHONE}&addressone={ADDRESS-LINEONE}&suburb={ADDRESS-SUBURB}&state={ADDRESS-STATE}&postcode={ADDRESS-POSTCODE}',
                sub.PartnerCompleteOnboardingUrl,
                '{NMI}', dbo.HtmlEncode(Coalesce(sit.nmi, iNmi.[Value]))),
                '{SERIAL-NUMBER}', dbo.HtmlEncode(Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn))),
                '{CUSTOMER-FIRSTNAME}', dbo.HtmlEncode(ucf.ClaimValue)),
                '{CUSTOMER-SURNAME}', dbo.HtmlEncode(ucl.ClaimValue)),
                '{CUSTOMER-EMAIL}', dbo.HtmlEncode(usr.Email)),
                '{CUSTOMER-PHONE}', dbo.HtmlEncode(ucm.ClaimValue)),
                '{ADDRESS-LINEONE}', dbo.HtmlEncode(adr.AddressLineOne)),
                '{ADDRESS-SUBURB}', dbo.HtmlEncode(adr.Suburb)),
                '{ADDRESS-STATE}', dbo.HtmlEncode(adr.[State])),
                '{ADDRESS-POSTCODE}', dbo.HtmlEncode(adr.PostCode))
                AS PartnerCompleteOnboardingUrl
            , sub.SloganImg
            FROM dbo.Site sit
            JOIN dbo.QuanotiaProductInstallations ins ON sit.Id = ins.SiteId AND ins.InstallationEndDate IS NULL
            LEFT JOIN dbo.QuanotiaProductInstallationDetails iNmi
                ON iNmi.QuanotiaProductInstallationId = ins.Id AND iNmi.Name = 'ConnectionPointIdentifier'
            LEFT JOIN dbo.QuanotiaProductInstallationDetails iPro
                ON iPro.QuanotiaProductInstallationId = ins.Id AND iPro.Name = 'InstallerProponentId'
            LEFT JOIN dbo.SubscriberInstaller sbi ON sbi.SubscriberId = 4 AND sbi.ProponentId = iPro.[Value]
            JOIN (
                SELECT
                  sit2.Id AS SiteId
                , sub2.*
                , prm2.Allow
                , prm2.SubscriptionSectionCode
                , CASE WHEN ssb2.SubscriberId IS NOT NULL THEN 1 ELSE 0 END AS Subscribed
                FROM dbo.Site sit2
                CROSS JOIN dbo.Subscriber sub2
                LEFT JOIN dbo.SubscriberPermit prm2 ON prm2.SubscriberId = sub2.Id AND prm2.SiteId = sit2.id
                LEFT JOIN dbo.SiteSubscriber ssb2 ON ssb2.SiteId = sit2.id AND ssb2.SubscriberId = sub2.Id
            ) sub
                ON sub.SiteId = ins.SiteId
                -- Restricted types is off, or is of extended type (currently only VPP) --
                AND (@OnlyRestrictedTypes = 0 OR sub.IsVpp = 1)
                -- Check which VPPs/subscriptions this site should be able to see --
                AND
                (
                    -- Site is already subscribed --
                    sub.Subscribed = 1
                    -- Or user is support user --
                    OR @IsSupportUser = 1
                    -- Or for home owners check is VPP and access allowed --
                    OR (
                        sub.IsVpp = 1
                        AND
                        (
                            -- Or available by default and not denied (Allow of 0 == Deny) --
                            (sub.IsPermittedByDefault = 1 AND (sub.Allow IS NULL OR sub.Allow = 1))
                            -- Or not available by default, but allowed --
                            OR (sub.IsPermittedByDefault = 0 AND sub.Allow IS NOT NULL AND sub.Allow = 1)
                        )
                    )
                )
            LEFT JOIN dbo.SiteSubscriberTracking sst ON sst.SiteId = sub.SiteId AND sst.SubscriberId = sub.Id
            LEFT JOIN dbo.SiteSubscriberState sbs ON sbs.Id = sst.SiteSubscriberStateId
            LEFT JOIN dbo.SubscriptionState sta ON sta.[State] = Coalesce(sbs.[State], 'Inactive')
            LEFT JOIN dbo.SubscriptionSection sec
                -- If subscribed to this subscription, get the active section --
                ON (sub.Subscribed = 1 AND sec.IsActive = 1)
                -- Or if not subscribed, match on SubscriberPermit section or fall back to default Other section --
                OR (sub.Subscribed = 0 AND sec.Code = Coalesce(sub.SubscriptionSectionCode, 'Other'))
            -- Get user details based on the owner of the OriginalPrimarySN / single inverter --
            LEFT JOIN dbo.QuanotiaProducts pro ON pro.QuanotiaProductSn = Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn) AND pro.QuanotiaProductSn = ins.QuanotiaProductSn
            LEFT JOIN dbo.AspNetUsers_External usr ON usr.Id = pro.ProductOwnerId
            LEFT JOIN dbo.AspNetUserClaims_External ucf ON ucf.userId = pro.ProductOwnerId AND ucf.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name'
            LEFT JOIN dbo.AspNetUserClaims_External ucl ON ucl.userId = pro.ProductOwnerId AND ucl.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname'
		    LEFT JOIN dbo.AspNetUserClaims_External ucm ON ucm.userId = pro.ProductOwnerId AND ucm.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone'
            LEFT JOIN dbo.Addresses adr ON adr.id = ins.AddressId
            WHERE sit.SystemId = @PublicSiteId
            ";

        /// <summary>
        /// Lists the subscriber cards for one public site. onlyRestrictedTypes limits the list to
        /// VPP subscribers.
        /// </summary>
        public async Task<List<SubscriberExtendedDto>> GetSiteSubscriptionsExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId)
        {
            // The inner subquery pairs every site with every subscriber, flags Subscribed from
            // SiteSubscriber and brings in any SubscriberPermit row. The join keeps a subscriber
            // when it is linked, the caller is support, or it is VPP and permitted. Worked permit
            // cases for a home owner and an unlinked VPP subscriber: default 1 with Allow NULL or
            // 1 is shown; default 1 with Allow 0 is hidden; default 0 is shown only with Allow 1.
            // onlyRestrictedTypes drops every non-VPP subscriber, linked or not.
            var queryResult = await dataHelper.QueryAsync<SubscriberExtendedDto>(
                SiteSubscriptionTrustedQuery,
                new 
                { 
                    OnlyRestrictedTypes = onlyRestrictedTypes, 
                    IsSupportUser = isSupportUser, 
                    PublicSiteId = publicSiteId 
                }).ConfigureAwait(false);

            // DisplayMode is the subscriber's own mode for support users and VPP subscribers, and
            // 'ReadOnly' otherwise. State falls back to 'Inactive' when the pair has no tracking
            // or state row. A linked subscriber joins every section with IsActive = 1, and an
            // unlinked one takes its permit's section code or 'Other'.
            return queryResult.ToList();
        }

        /// <summary>
        /// A second copy of the site card query whose subscriber list comes from Subscriber_2. A
        /// change to the shared joins, visibility rules or URL building has to be made in both
        /// texts for the two methods to return the same shape.
        /// </summary>
        private const string SiteSubscriptionTrustedQuery2 = @"SELECT DISTINCT Coalesce(sub.DisplayName, sub.Name) AS Name
              , sub.[Description]
              , CASE
                    WHEN sub.Subscribed != 1 THEN sub.SubscribeDialogMessage
    --WHEN @IsSupportUser = 1 THEN sub.UnsubscribeDialogMessage
    --ELSE sub.RequestUnsubscribeDialogMessage
                    ELSE sub.UnsubscribeDialogMessage
    END                                             AS DialogMessage
              , sub.RequiresNmi
              , sub.RequiresInstallerId
              , sub.Subscribed                      AS Subscribed
              , Coalesce(sit.nmi, iNmi.[Value])     AS CurrentNmi
              , iPro.[Value]                        AS CurrentInstallerId
              , sbi.DisplayName                     AS CurrentInstallerDisplayName
              , sub.Id
              , CASE
                    WHEN @IsSupportUser = 1 THEN sub.DisplayMode
                    WHEN sub.IsVpp = 1 THEN sub.DisplayMode
                    ELSE 'ReadOnly'
    END                                             AS DisplayMode
              , sub.IsVpp
              , sta.[State]
              , sta.StatusText
              , sta.MoreInfoText
              , sub.Logo
              , sub.BackgroundImg
              , sub.BackgroundImgLarge
              , sub.ButtonBackgroundColor
              , sub.ButtonFontColor
              , sub.ColorScheme
              , sub.UserAgreementBackgroundColor
              , sub.UserAgreementFontColor
              , sec.DisplayOrder                    AS SectionOrder
              , sec.DisplayName                     AS SectionName
              , sub.Id                              AS SubscriptionOrder
              , Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(
                                                                                            --'http://url.com?nmi={NMI}&sn={SERIAL-NUMBER}&name={CUSTOMER-FIRSTNAME}%20{CUSTOMER-SURNAME}&email={CUSTOMER-EMAIL}&phone={CUSTOMER-PHONE}&addressone={ADDRESS-LINEONE}&suburb={ADDRESS-SUBURB}&state={ADDRESS-STATE}&postcode={ADDRESS-POSTCODE}',
                                                                                                sub.PartnerCompleteOnboardingUrl,
                                                                                                '{NMI}',
                                                                                                dbo.HtmlEncode(Coalesce(sit.nmi, iNmi.[Value]))),
                                                                                        '{SERIAL-NUMBER}',
                                                                                        dbo.HtmlEncode(Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn))),
                                                                                '{CUSTOMER-FIRSTNAME}',
                                                                                dbo.HtmlEncode(ucf.ClaimValue)),
                                                                        '{CUSTOMER-SURNAME}',
                                                                        dbo.HtmlEncode(ucl.ClaimValue)),
                                                                '{CUSTOMER-EMAIL}', dbo.HtmlEncode(usr.Email)),
                                                        '{CUSTOMER-PHONE}', dbo.HtmlEncode(ucm.ClaimValue)),
                                                '{ADDRESS-LINEONE}', dbo.HtmlEncode(adr.AddressLineOne)),
                                        '{ADDRESS-SUBURB}', dbo.HtmlEncode(adr.Suburb)),
                                '{ADDRESS-STATE}', dbo.HtmlEncode(adr.[State])),
                        '{ADDRESS-POSTCODE}', dbo.HtmlEncode(adr.PostCode))
                                                    AS PartnerCompleteOnboardingUrl
              , sub.SloganImg
FROM dbo.Site sit
         JOIN dbo.QuanotiaProductInstallations ins ON sit.Id = ins.SiteId AND ins.InstallationEndDate IS NULL
         LEFT JOIN dbo.QuanotiaProductInstallationDetails iNmi
                   ON iNmi.QuanotiaProductInstallationId = ins.Id AND iNmi.Name = 'ConnectionPointIdentifier'
         LEFT JOIN dbo.QuanotiaProductInstallationDetails iPro
                   ON iPro.QuanotiaProductInstallationId = ins.Id AND iPro.Name = 'InstallerProponentId'
         LEFT JOIN dbo.SubscriberInstaller sbi ON sbi.SubscriberId = 4 AND sbi.ProponentId = iPro.[Value]
         JOIN (SELECT sit2.Id                                                   AS SiteId
                    , sub2.*
                    , prm2.Allow
                    , prm2.SubscriptionSectionCode
                    , CASE WHEN ssb2.SubscriberId IS NOT NULL THEN 1 ELSE 0 END AS Subscribed
               FROM dbo.Site sit2
                        CROSS JOIN dbo.Subscriber_2 sub2
                        LEFT JOIN dbo.SubscriberPermit prm2 ON prm2.SubscriberId = sub2.Id AND prm2.SiteId = sit2.id
                        LEFT JOIN dbo.SiteSubscriber ssb2 ON ssb2.SiteId = sit2.id AND ssb2.SubscriberId = sub2.Id) sub
              ON sub.SiteId = ins.SiteId
                  -- Restricted types is off, or is of extended type (currently only VPP) --
                  AND (@OnlyRestrictedTypes = 0 OR sub.IsVpp = 1)
                  -- Check which VPPs/subscriptions this site should be able to see --
                  AND
                 (
                     -- Site is already subscribed --
                     sub.Subscribed = 1
                         -- Or user is support user --
                         OR @IsSupportUser = 1
                         -- Or for home owners check is VPP and access allowed --
                         OR (
                         sub.IsVpp = 1
                             AND
                         (
                             -- Or available by default and not denied (Allow of 0 == Deny) --
                             (sub.IsPermittedByDefault = 1 AND (sub.Allow IS NULL OR sub.Allow = 1))
                                 -- Or not available by default, but allowed --
                                 OR (sub.IsPermittedByDefault = 0 AND sub.Allow IS NOT NULL AND sub.Allow = 1)
                             )
                         )
                     )
         LEFT JOIN dbo.SiteSubscriberTracking sst ON sst.SiteId = sub.SiteId AND sst.SubscriberId = sub.Id
         LEFT JOIN dbo.SiteSubscriberState sbs ON sbs.Id = sst.SiteSubscriberStateId
         LEFT JOIN dbo.SubscriptionState sta ON sta.[State] = Coalesce(sbs.[State], 'Inactive')
         LEFT JOIN dbo.SubscriptionSection sec
    -- If subscribed to this subscription, get the active section --
                   ON (sub.Subscribed = 1 AND sec.IsActive = 1)
                       -- Or if not subscribed, match on SubscriberPermit section or fall back to default Other section --
                       OR (sub.Subscribed = 0 AND sec.Code = Coalesce(sub.SubscriptionSectionCode, 'Other'))
    -- Get user details based on the owner of the OriginalPrimarySN / single inverter --
         LEFT JOIN dbo.QuanotiaProducts pro
                   ON pro.QuanotiaProductSn = Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn) AND
                      pro.QuanotiaProductSn = ins.QuanotiaProductSn
         LEFT JOIN dbo.AspNetUsers_External usr ON usr.Id = pro.ProductOwnerId
         LEFT JOIN dbo.AspNetUserClaims_External ucf ON ucf.userId = pro.ProductOwnerId AND ucf.ClaimType =
                                                                                            'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name'
         LEFT JOIN dbo.AspNetUserClaims_External ucl ON ucl.userId = pro.ProductOwnerId AND ucl.ClaimType =
                                                                                            'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname'
         LEFT JOIN dbo.AspNetUserClaims_External ucm ON ucm.userId = pro.ProductOwnerId AND ucm.ClaimType =
                                                                                            'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone'
         LEFT JOIN dbo.Addresses adr ON adr.id = ins.AddressId
WHERE sit.SystemId = @PublicSiteId";



        /// <summary>
        /// Same result shape as the method above, but it reads the subscriber list from
        /// Subscriber_2.
        /// </summary>
        public async Task<List<SubscriberExtendedDto>> GetSiteSubscriptionsExtendedDetailsTrustedAsync2(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId)
        {
            // Owner details fill the URL only for the installation whose serial equals
            // Coalesce(OriginalPrimarySN, installation serial). On a site with OriginalPrimarySN A
            // and installations A and B, the row for B gets no owner, so its name, email and phone
            // placeholders have no values.
            var queryResult = await dataHelper.QueryAsync<SubscriberExtendedDto>(
                SiteSubscriptionTrustedQuery2,
                new 
                { 
                    OnlyRestrictedTypes = onlyRestrictedTypes, 
                    IsSupportUser = isSupportUser, 
                    PublicSiteId = publicSiteId 
                }).ConfigureAwait(false);

            // The query has no ORDER BY, so rows arrive in the server's order. SectionOrder and
            // SubscriptionOrder are the columns available for sorting cards.
            return queryResult.ToList();
        }
        /// <summary>
        /// One card for a single subscriber on the site. The result is null when that subscriber is
        /// hidden by the visibility rules.
        /// </summary>
        public async Task<SubscriberExtendedDto> GetSubscriptionExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId, int subscriptionId)
        {
            // The query text matches the list query plus a filter on subscriber id.
            // QuerySingleOrDefaultAsync throws when more than one row survives DISTINCT, for
            // example when the site has two active installations whose serial, NMI or owner
            // columns differ.
            var queryResult = await dataHelper.QuerySingleOrDefaultAsync<SubscriberExtendedDto>(
                @"
            SELECT DISTINCT
              Coalesce(sub.DisplayName, sub.Name) AS Name
            , sub.[Description]
            , CASE 
                    WHEN sub.Subscribed != 1 THEN sub.SubscribeDialogMessage
                    --WHEN @IsSupportUser = 1 THEN sub.UnsubscribeDialogMessage
                    --ELSE sub.RequestUnsubscribeDialogMessage
                    ELSE sub.UnsubscribeDialogMessage
                END AS DialogMessage
            , sub.RequiresNmi
            , sub.RequiresInstallerId
            , sub.Subscribed AS Subscribed
            , Coalesce(sit.nmi, iNmi.[Value]) AS CurrentNmi
            , iPro.[Value] AS CurrentInstallerId
            , sbi.DisplayName AS CurrentInstallerDisplayName
            , sub.Id
            , CASE
                WHEN @IsSupportUser = 1 THEN sub.DisplayMode
                WHEN sub.IsVpp = 1 THEN sub.DisplayMode
                ELSE 'ReadOnly'
                END AS DisplayMode
            , sub.IsVpp
            , sta.[State]
            , sta.StatusText
            , sta.MoreInfoText
            , sub.Logo
            , sub.BackgroundImg
            , sub.BackgroundImgLarge
            , sub.ButtonBackgroundColor
            , sub.ButtonFontColor
            , sub.ColorScheme
            , sub.UserAgreementBackgroundColor
            , sub.UserAgreementFontColor
            , sec.DisplayOrder AS SectionOrder
            , sec.DisplayName AS SectionName
            , sub.Id AS SubscriptionOrder
            , Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(Replace(
                --'http://url.com?nmi={NMI}&sn={SERIAL-NUMBER}&name={CUSTOMER-FIRSTNAME}%20{CUSTOMER-SURNAME}&email={CUSTOMER-EMAIL}&phone={CUSTOMER-PHONE}&addressone={ADDRESS-LINEONE}&suburb={ADDRESS-SUBURB}&state={ADDRESS-STATE}&postcode={ADDRESS-POSTCODE}',
                sub.PartnerCompleteOnboardingUrl,
                '{NMI}', dbo.HtmlEncode(Coalesce(sit.nmi, iNmi.[Value]))),
                '{SERIAL-NUMBER}', dbo.HtmlEncode(Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn))),
                '{CUSTOMER-FIRSTNAME}', dbo.HtmlEncode(ucf.ClaimValue)),
                '{CUSTOMER-SURNAME}', dbo.HtmlEncode(ucl.ClaimValue)),
                '{CUSTOMER-EMAIL}', dbo.HtmlEncode(usr.Email)),
                '{CUSTOMER-PHONE}', dbo.HtmlEncode(ucm.ClaimValue)),
                '{ADDRESS-LINEONE}', dbo.HtmlEncode(adr.AddressLineOne)),
                '{ADDRESS-SUBURB}', dbo.HtmlEncode(adr.Suburb)),
                '{ADDRESS-STATE}', dbo.HtmlEncode(adr.[State])),
                '{ADDRESS-POSTCODE}', dbo.HtmlEncode(adr.PostCode))
                AS PartnerCompleteOnboardingUrl
            , sub.SloganImg
            FROM dbo.Site sit
            JOIN dbo.QuanotiaProductInstallations ins ON sit.Id = ins.SiteId AND ins.InstallationEndDate IS NULL
            LEFT JOIN dbo.QuanotiaProductInstallationDetails iNmi
                ON iNmi.QuanotiaProductInstallationId = ins.Id AND iNmi.Name = 'ConnectionPointIdentifier'
            LEFT JOIN dbo.QuanotiaProductInstallationDetails iPro
                ON iPro.QuanotiaProductInstallationId = ins.Id AND iPro.Name = 'InstallerProponentId'
            LEFT JOIN dbo.SubscriberInstaller sbi ON sbi.SubscriberId = 4 AND sbi.ProponentId = iPro.[Value]
            JOIN (
                SELECT
                  sit2.Id AS SiteId
                , sub2.*
                , prm2.Allow
                , prm2.SubscriptionSectionCode
                , CASE WHEN ssb2.SubscriberId IS NOT NULL THEN 1 ELSE 0 END AS Subscribed
                FROM dbo.Site sit2
                CROSS JOIN dbo.Subscriber sub2
                LEFT JOIN dbo.SubscriberPermit prm2 ON prm2.SubscriberId = sub2.Id AND prm2.SiteId = sit2.id
                LEFT JOIN dbo.SiteSubscriber ssb2 ON ssb2.SiteId = sit2.id AND ssb2.SubscriberId = sub2.Id
            ) sub
                ON sub.SiteId = ins.SiteId
                -- Restricted types is off, or is of extended type (currently only VPP) --
                AND (@OnlyRestrictedTypes = 0 OR sub.IsVpp = 1)
                -- Check which VPPs/subscriptions this site should be able to see --
                AND
                (
                    -- Site is already subscribed --
                    sub.Subscribed = 1
                    -- Or user is support user --
                    OR @IsSupportUser = 1
                    -- Or for home owners check is VPP and access allowed --
                    OR (
                        sub.IsVpp = 1
                        AND
                        (
                            -- Or available by default and not denied (Allow of 0 == Deny) --
                            (sub.IsPermittedByDefault = 1 AND (sub.Allow IS NULL OR sub.Allow = 1))
                            -- Or not available by default, but allowed --
                            OR (sub.IsPermittedByDefault = 0 AND sub.Allow IS NOT NULL AND sub.Allow = 1)
                        )
                    )
                )
            LEFT JOIN dbo.SiteSubscriberTracking sst ON sst.SiteId = sub.SiteId AND sst.SubscriberId = sub.Id
            LEFT JOIN dbo.SiteSubscriberState sbs ON sbs.Id = sst.SiteSubscriberStateId
            LEFT JOIN dbo.SubscriptionState sta ON sta.[State] = Coalesce(sbs.[State], 'Inactive')
            LEFT JOIN dbo.SubscriptionSection sec
                -- If subscribed to this subscription, get the active section --
                ON (sub.Subscribed = 1 AND sec.IsActive = 1)
                -- Or if not subscribed, match on SubscriberPermit section or fall back to default Other section --
                OR (sub.Subscribed = 0 AND sec.Code = Coalesce(sub.SubscriptionSectionCode, 'Other'))
            -- Get user details based on the owner of the OriginalPrimarySN / single inverter --
            LEFT JOIN dbo.QuanotiaProducts pro ON pro.QuanotiaProductSn = Coalesce(sit.OriginalPrimarySN, ins.QuanotiaProductSn) AND pro.QuanotiaProductSn = ins.QuanotiaProductSn
            LEFT JOIN dbo.AspNetUsers_External usr ON usr.Id = pro.ProductOwnerId
            LEFT JOIN dbo.AspNetUserClaims_External ucf ON ucf.userId = pro.ProductOwnerId AND ucf.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name'
            LEFT JOIN dbo.AspNetUserClaims_External ucl ON ucl.userId = pro.ProductOwnerId AND ucl.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname'
		    LEFT JOIN dbo.AspNetUserClaims_External ucm ON ucm.userId = pro.ProductOwnerId AND ucm.ClaimType = 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone'
            LEFT JOIN dbo.Addresses adr ON adr.id = ins.AddressId
            WHERE sit.SystemId = @PublicSiteId
             AND sub.Id = @SubscriptionId ",
        new 
        { 
            OnlyRestrictedTypes = onlyRestrictedTypes, 
            IsSupportUser = isSupportUser, 
            PublicSiteId = publicSiteId,
            SubscriptionId = subscriptionId 
        }).ConfigureAwait(false);

            // Worked placeholder example: a URL of x?sn={SERIAL-NUMBER} on a site with no
            // OriginalPrimarySN and installation serial A1 becomes x?sn= followed by
            // dbo.HtmlEncode of A1. This holds only if every other replacement value is present,
            // because REPLACE returns NULL for a NULL replacement even when that placeholder does
            // not occur in the URL.
            return queryResult;
        }

        /// <summary>
        /// The parameter is matched against SubscriberId.
        /// </summary>
        public async Task<List<SubscriptionInstaller>> GetSubscriptionInstallersAsync(int subscriberType)
        {
            // The argument goes straight in as SubscriberId, so the list holds the installers
            // recorded for that one subscriber, with no ordering.
            var queryResult = await dataHelper.QueryAsync<SubscriptionInstaller>(
                @"
                SELECT 
	                ProponentId,
	                DisplayName
                FROM [dbo].[SubscriberInstaller]
                WHERE SubscriberId = @SubscriberId",
        new { SubscriberId = subscriberType }).ConfigureAwait(false);

            return queryResult.ToList();
        }

        /// <summary>
        /// Only serials the user both may see and owns, restricted to rows whose IsInWarranty is
        /// not 1.
        /// </summary>
        public async Task<IReadOnlyList<string>> GetOwnedProductSerialNumbersAsync(string userId)
        {
            using var conn = dataHelper.GetConnection();
            // The comparison p.IsInWarranty <> 1 is not true for NULL, so a product with no
            // warranty value is excluded along with those in warranty. Only values other than 1
            // and not NULL pass. The owner test also requires the user to be the product's
            // ProductOwnerId.
            var query =
                @"
                    SELECT installation.QuanotiaProductSn
                    FROM  QuanotiaProductInstallations installation
                    INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn on installation.QuanotiaProductSn = asn.SerialNumber
                    INNER JOIN QuanotiaProducts p ON p.QuanotiaProductSn = installation.QuanotiaProductSn
                    LEFT JOIN Site s ON s.Id = installation.SiteId
                    WHERE installation.InstallationEndDate is null and p.ProductOwnerId = @ExecutingUserId and p.IsInWarranty <> 1
                    ORDER BY installation.QuanotiaProductSn";

            var data = await dataHelper.QueryAsync<string>(query, new { OffsetCount = 0, PageSize = 5000, ExecutingUserId = userId }).ConfigureAwait(false);

            return data.ToList();
        }

        /// <summary>
        /// Each value is saved on its own: the existing detail row is updated, or a row is inserted
        /// when the update hits nothing. An empty or null value leaves its stored detail unchanged.
        /// </summary>
        public async Task SaveSubscriptionInstallationRequirements(
            string serialNumber,
            string? premiseId = null,
            string? installerId = null)
        {
            // Nothing to write when neither value is given, so no SQL runs.
            if (string.IsNullOrEmpty(premiseId) && string.IsNullOrEmpty(installerId))
            {
                return;
            }

            if (!string.IsNullOrEmpty(premiseId))
            {
                // The variable takes the Id of the serial's active installation. If several rows
                // match, the assignment keeps the last one read; if none match, it stays NULL. The
                // update runs first, and the insert runs only when @@ROWCOUNT shows no row
                // changed. The INSERT names no columns, so it depends on the detail table's column
                // order.
                await dataHelper.ExecuteAsync(@"
                    DECLARE @QuanotiaProductInstallionId int
                    SELECT @QuanotiaProductInstallionId = [Id]
                    FROM [dbo].[QuanotiaProductInstallations]
                    WHERE QuanotiaProductSn = @SerialNumber
	                    AND InstallationEndDate IS NULL

                    UPDATE [dbo].[QuanotiaProductInstallationDetails] SET 
	                    [Value] = @NMI
                    WHERE [Name] = 'ConnectionPointIdentifier'
	                    AND QuanotiaProductInstallationId = @QuanotiaProductInstallionId
                    IF @@ROWCOUNT = 0
                    BEGIN
	                    INSERT INTO [dbo].[QuanotiaProductInstallationDetails] 
	                    VALUES (
		                    @QuanotiaProductInstallionId,
		                    'ConnectionPointIdentifier',
		                    @NMI
	                    )
                    END",
                    new { NMI = premiseId, SerialNumber = serialNumber }).ConfigureAwait(false);
            }
            // The installer id goes in a separate statement, so if it fails, a premise id saved
            // just above stays saved.
            if (!string.IsNullOrEmpty(installerId))
            {
                // Same update-then-insert pattern as the premise id, keyed by the detail name
                // InstallerProponentId.
                await dataHelper.ExecuteAsync(@"
                    DECLARE @QuanotiaProductInstallionId int
                    SELECT @QuanotiaProductInstallionId = [Id]
                    FROM [dbo].[QuanotiaProductInstallations]
                    WHERE QuanotiaProductSn = @SerialNumber
	                    AND InstallationEndDate IS NULL

                    UPDATE [dbo].[QuanotiaProductInstallationDetails] SET 
	                    [Value] = @InstallerId
                    WHERE [Name] = 'InstallerProponentId'
	                    AND QuanotiaProductInstallationId = @QuanotiaProductInstallionId
                    IF @@ROWCOUNT = 0
                    BEGIN
	                    INSERT INTO [dbo].[QuanotiaProductInstallationDetails] 
	                    VALUES (
		                    @QuanotiaProductInstallionId,
		                    'InstallerProponentId',
		                    @InstallerId
	                    )
                    END",
                    new { SerialNumber = serialNumber, InstallerId = installerId }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A link is inserted only when the user is allowed the serial and the subscriber exists.
        /// An existing link makes this do nothing, so repeat calls are harmless.
        /// </summary>
        public async Task SaveSubscriptionForProductAsync(string serialNumber, int subscriptionId, string userId)
        {
            var wheres = new
            {
                SerialNumber = serialNumber,
                SubscriptionId = subscriptionId,
                UserId = userId,
            };

            // The join to dbo.Subscriber makes an unknown subscription id insert nothing, and the
            // join to dbo.AllowedSerialNumbers does the same for a serial the user may not see.
            // Neither case raises an error, so the caller cannot tell a skipped insert from a new
            // link.
            await dataHelper.ExecuteAsync(@"
                INSERT INTO dbo.SiteSubscriber
                (SiteId, SubscriberId)
                SELECT ins.SiteId, sub.Id
                  FROM dbo.QuanotiaProductInstallations ins
                  JOIN dbo.AllowedSerialNumbers(@UserId) asn
                    ON ins.QuanotiaProductSn = asn.SerialNumber
                  JOIN dbo.Subscriber sub
                    ON sub.Id = @SubscriptionId
                 WHERE ins.QuanotiaProductSn = @SerialNumber
                   AND ins.InstallationEndDate IS NULL
                   AND NOT EXISTS (
                       SELECT 1
                         FROM dbo.SiteSubscriber ssb
                        WHERE ssb.SubscriberId = sub.Id
                          AND ssb.SiteId = ins.SiteId
                     )
            ",
            wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Links a site, found by public id, to a subscriber when the user may see at least one of
        /// its active serials. No tracking row is made here; EnsureTracking on the next pending
        /// batch, or ProgressStateTrusted, creates it.
        /// </summary>
        public async Task SubscribeSiteAsync(string loggedInUserId, string publicSiteId, int subscriberId)
        {
            var wheres = new
            {
                UserId = loggedInUserId,
                PublicSiteId = publicSiteId,
                SubscriberId = subscriberId
            };

            // DISTINCT is needed because a site can have several active installations the user may
            // see; without it the same link would be inserted more than once.
            await dataHelper.ExecuteAsync(@"
                INSERT INTO dbo.SiteSubscriber
                (SiteId, SubscriberId)
                SELECT DISTINCT ins.SiteId, sub.Id
                  FROM dbo.Site sit
                  JOIN dbo.QuanotiaProductInstallations ins
                    ON ins.SiteId = sit.Id
                  JOIN dbo.AllowedSerialNumbers(@UserId) asn
                    ON ins.QuanotiaProductSn = asn.SerialNumber
                  JOIN dbo.Subscriber sub
                    ON sub.Id = @SubscriberId
                 WHERE sit.SystemId = @PublicSiteId
                   AND ins.InstallationEndDate IS NULL
                   AND NOT EXISTS (
                       SELECT 1
                         FROM dbo.SiteSubscriber ssb
                        WHERE ssb.SubscriberId = sub.Id
                          AND ssb.SiteId = ins.SiteId
                     )
            ",
            wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the pair's current state through the tracking row's SiteSubscriberStateId pointer,
        /// not by taking the newest history row by time. QuerySingleOrDefaultAsync throws if the
        /// site and subscriber match more than one tracking row.
        /// </summary>
        public async Task<SubscriptionState> GetCurrentStateTrusted(int subscriberId, string publicSiteId)
        {
            var wheres = new
            {
                SubscriberId = subscriberId,
                PublicSiteId = publicSiteId,
            };

            // A missing site or missing tracking row returns no row at all, and the caller maps
            // that to Inactive.
            var stateString = await dataHelper.QuerySingleOrDefaultAsync<string>(@"
                DECLARE @SiteId VARCHAR(128) = (SELECT Id FROM dbo.Site WHERE SystemId = @PublicSiteId);

                SELECT sbs.[State]
                FROM dbo.site sit
                JOIN dbo.SiteSubscriberTracking sst
                ON sst.SiteId = sit.id
                JOIN dbo.SiteSubscriberState sbs
                ON sbs.Id = sst.SiteSubscriberStateId
                WHERE sit.SystemId = @PublicSiteId
                AND sst.SubscriberId = @SubscriberId;",
            wheres).ConfigureAwait(false);

            // A state string that no longer parses to the enum is also treated as Inactive, not as
            // an error.
            if (stateString == null) return SubscriptionState.Inactive;
            else
            {
                // Enum.TryParse here is case-sensitive and also accepts numeric text, so a stored
                // value of 2 parses to the enum value 2 even if no member has it.
                if (Enum.TryParse<SubscriptionState>(stateString, out var state))
                {
                    return state;
                }
            }

            return SubscriptionState.Inactive;
        }

        /// <summary>
        /// Moves a pair from oldState to newState and keeps the history: the old row stays and is
        /// stamped, and the new row becomes current. Worked example: if the pair is really in a
        /// state other than oldState, the first UPDATE matches nothing. The new state is still
        /// inserted and linked, so the previous current row stays unactioned.
        /// </summary>
        public async Task ProgressStateTrusted(int subscriberId, string publicSiteId, SubscriptionState oldState, string stateData, SubscriptionState newState)
        {
            // States are stored by their enum name, so renaming an enum member breaks matching
            // with rows already stored.
            var wheres = new
            {
                SubscriberId = subscriberId,
                PublicSiteId = publicSiteId,
                OldState = oldState.ToString(),
                StateData = stateData,
                NewState = newState.ToString()
            };

            // The order of these steps matters. The current state is stamped as actioned only if
            // it is still OldState. A new state row is then inserted, and the tracking row is
            // pointed at it. If the pair has no tracking row yet, one is created with the
            // registration start set to now.
            await dataHelper.ExecuteAsync(@"
                DECLARE @SiteId VARCHAR(128) = (SELECT Id FROM dbo.Site WHERE SystemId = @PublicSiteId);
                DECLARE @generated_keys table([Id] BIGINT);
                DECLARE @GeneratedKey BIGINT;

                -- Update current state --
                UPDATE sbs
                SET sbs.StateData = @StateData
                , sbs.ActionedAtUtc = Coalesce(sbs.ActionedAtUtc, GetUtcDate())
                FROM dbo.SiteSubscriberTracking sst
                JOIN dbo.SiteSubscriberState sbs
                ON sbs.Id = sst.SiteSubscriberStateId AND sbs.[State] = @OldState
                WHERE sst.SiteId = @SiteId
                AND sst.SubscriberId = @SubscriberId

                -- Add new subscription state --
                INSERT INTO dbo.SiteSubscriberState
                ( SiteId, SubscriberId, [State], CreatedAtUtc )
                OUTPUT inserted.[Id] INTO @generated_keys
                VALUES
                ( @SiteId, @SubscriberId, @NewState, GetUtcDate() );
                SET @GeneratedKey = (SELECT TOP 1 [Id] FROM @generated_keys);
                
                -- Link subscriber tracking to the latest state --
                UPDATE dbo.SiteSubscriberTracking
	            SET SiteSubscriberStateId = @GeneratedKey
                WHERE SiteId = @SiteId AND SubscriberId = @SubscriberId;
                IF @@ROWCOUNT = 0
                BEGIN
	                INSERT INTO dbo.SiteSubscriberTracking
                    ( SiteId, SubscriberId, SiteSubscriberStateId, RegistrationStartDateUtc, CreatedOnUtc )
	                VALUES
                    (  @SiteId, @SubscriberId, @GeneratedKey, GetUtcDate() , GetUtcDate() );
                END;",
                wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Up to pageSize states that have not been actioned, for any state in a pair's history,
        /// not only the current one.
        /// </summary>
        public async Task<List<SubscriberStateProgressionDto>> GetUnactionedStatesTrusted(int subscriberId, int pageSize = 100)
        {
            // pageSize is capped at 1000 because it feeds TOP directly.
            if (pageSize > 1000) throw new Exception("'pageSize' must be <= 1000");

            var wheres = new
            {
                SubscriberId = subscriberId,
                TopX = pageSize
            };

            // States join the tracking row by site and subscriber, so a state whose pair has no
            // tracking row is not listed. With no ORDER BY, which unactioned states fill a page of
            // TopX is not fixed.
            var unactioned = await dataHelper.QueryAsync<SubscriberStateProgressionDto>(@"
                SELECT TOP (@TopX)
                  sbs.SubscriberId
                , sit.SystemId AS PublicSiteId
                , sit.Id AS InternalSiteId
                , sst.RegistrationStartDateUtc
                , sst.RegistrationSuccessfulUtc
                , sbs.Id AS SiteSubscriberStateId
                , sbs.[State]
                , sbs.StateData
                , sbs.CreatedAtUtc AS StateCreatedAtUtc
                , sbs.ActionedAtUtc AS StateActionedAtUtc
                FROM dbo.SiteSubscriberState sbs
                JOIN dbo.SiteSubscriberTracking sst ON sbs.SiteId = sst.SiteId AND sbs.SubscriberId = sst.SubscriberId
                JOIN dbo.Site sit ON sit.Id = sst.SiteId
                WHERE sbs.SubscriberId = @SubscriberId
                AND sbs.ActionedAtUtc IS NULL;",
            wheres).ConfigureAwait(false);

            return unactioned.ToList();
        }

        /// <summary>
        /// The join is on the tracking row's current state id, so only sites whose latest state
        /// equals the requested state are returned.
        /// </summary>
        public async Task<List<SubscriberStateProgressionDto>> GetSitesInStateTrusted(int subscriberId, SubscriptionState state, int pageSize = 100)
        {
            // Same cap as the unactioned query, because pageSize also feeds TOP here.
            if (pageSize > 1000) throw new Exception("'pageSize' must be <= 1000");

            // The state is compared by its enum name, the same text ProgressStateTrusted and
            // AddNewStatesTrusted store.
            var wheres = new
            {
                SubscriberId = subscriberId,
                State = state.ToString(),
                TopX = pageSize,
            };

            var inState = await dataHelper.QueryAsync<SubscriberStateProgressionDto>(@"
                SELECT TOP (@TopX)
                  sbs.SubscriberId
                , sit.SystemId AS PublicSiteId
                , sit.Id AS InternalSiteId
                , sst.RegistrationStartDateUtc
                , sst.RegistrationSuccessfulUtc
                , sbs.Id AS SiteSubscriberStateId
                , sbs.[State]
                , sbs.StateData
                , sbs.CreatedAtUtc AS StateCreatedAtUtc
                , sbs.ActionedAtUtc AS StateActionedAtUtc
                FROM dbo.SiteSubscriberState sbs
                JOIN dbo.SiteSubscriberTracking sst ON sbs.Id = sst.SiteSubscriberStateId
                JOIN dbo.Site sit ON sit.Id = sst.SiteId
                WHERE sbs.SubscriberId = @SubscriberId
                AND sbs.[State] = @State;",
            wheres).ConfigureAwait(false);

            return inState.ToList();
        }

        /// <summary>
        /// Builds a column that accepts DBNull, for optional table-valued parameter fields.
        /// </summary>
        private static DataColumn NullableDataColumn(string name, Type type)
        {
            var column = new DataColumn(name, type);
            column.AllowDBNull = true;
            return column;
        }

        /// <summary>
        /// Builds the empty table passed as dbo.SubscriptionStateAggregate in AddNewStatesTrusted.
        /// Its columns are site, subscriber, state id, state name, state data and the created and
        /// actioned times.
        /// </summary>
        private static DataTable GetSubscriptionStateAggregateTable()
        {
            DataTable dataTable = new DataTable();
            try
            {
                // Guid and int match the UNIQUEIDENTIFIER and INT columns that AddNewStatesTrusted
                // declares in its generated-keys table.
                dataTable.Columns.Add("SiteId", typeof(Guid));
                dataTable.Columns.Add("SubscriberId", typeof(int));
                // Int64 matches the BIGINT ids that SiteSubscriberState generates.
                dataTable.Columns.Add(NullableDataColumn("SiteSubscriberStateId", typeof(Int64)));
                dataTable.Columns.Add("State", typeof(string));
                dataTable.Columns.Add(NullableDataColumn("StateData", typeof(string)));
                dataTable.Columns.Add(NullableDataColumn("CreatedAtUtc", typeof(DateTime)));
                dataTable.Columns.Add(NullableDataColumn("ActionedAtUtc", typeof(DateTime)));

                return dataTable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return dataTable;
            }
        }
        /// <summary>
        /// Builds the three-column table passed as dbo.SubscriptionActionAggregate: the state id to
        /// update, its actioned time and optional new state data.
        /// </summary>
        private static DataTable GetSubscriptionActionAggregateTable()
        {
            DataTable dataTable = new DataTable();
            try
            {
                dataTable.Columns.Add("SiteSubscriberStateId", typeof(int));
                dataTable.Columns.Add("ActionedAtUtc", typeof(DateTime));
                dataTable.Columns.Add(NullableDataColumn("StateData", typeof(string)));

                return dataTable;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return dataTable;
            }
        }
        /// <summary>
        /// Appends a batch of states in one SQL call. Each inserted row gets a generated id, and
        /// each pair's tracking row is then pointed at the id generated for it. If the batch holds
        /// two states for one pair, the tracking row joins two generated keys, and the UPDATE takes
        /// one of them in no defined order.
        /// </summary>
        public async Task AddNewStatesTrusted(List<SubscriberStateProgressionDto> newSubscriberStates, bool priorStateActioned = false)
        {
            // The DataTable column order and types must match the table type named in the query,
            // because the table-valued parameter is bound by position.
            var table = GetSubscriptionStateAggregateTable();

            // A row that cannot be built is logged and skipped, and the rest of the batch is still
            // written.
            foreach (var state in newSubscriberStates)
            {
                try
                {
                    // NewRow only creates a row with this table's schema. The row joins the table
                    // at Rows.Add, so a row that throws before then is simply dropped.
                    var dr = table.NewRow();
                    // InternalSiteId must convert to the Guid column type; a value that cannot
                    // throws here and lands in the catch.
                    dr["SiteId"] = state.InternalSiteId;
                    dr["SubscriberId"] = state.SubscriberId;
                    // The id is always sent empty because the database assigns it on insert, so
                    // any id in the DTO is ignored.
                    dr["SiteSubscriberStateId"] = DBNull.Value;
                    // The enum name is stored, the same text GetCurrentStateTrusted parses back.
                    dr["State"] = state.State.ToString();
                    // A null StateData is sent as DBNull, so the table-valued parameter carries
                    // SQL NULL.
                    dr["StateData"] = (object?)state.StateData ?? DBNull.Value;
                    // A missing creation time is filled with the client's UTC now. The SQL
                    // Coalesce is only a second fallback.
                    dr["CreatedAtUtc"] = (object?)state.StateCreatedAtUtc ?? DateTime.UtcNow;
                    // A null actioned time stays NULL, so the new state shows in
                    // GetUnactionedStatesTrusted until it is marked.
                    dr["ActionedAtUtc"] = (object?)state.StateActionedAtUtc ?? DBNull.Value;
                    table.Rows.Add(dr);
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, without the site or subscriber, and
                    // the loop goes on to the next state.
                    logger.TrackTrace($"Failed to add Subscription State Aggregate record. {ex.Message}.", LogSeverityLevel.Error);
                }
            }

            // When PriorStateActioned is set, every earlier state of each site and subscriber pair
            // in the batch is stamped, not only the current one. Coalesce keeps any time already
            // recorded. The generated keys then relink the tracking rows. A pair with no tracking
            // row gets its state row but no link.
            await dataHelper.ExecuteAsync(@"
                DECLARE @generated_keys table
                (
                  [Id] BIGINT,
                  SiteId UNIQUEIDENTIFIER,
                  SubscriberId INT
                );

                IF @PriorStateActioned = 1
                BEGIN
                    -- Update current state --
                    UPDATE sbs
                    SET sbs.ActionedAtUtc = Coalesce(sbs.ActionedAtUtc, GetUtcDate())
                    FROM @SubscriptionStates sin
                    JOIN dbo.SiteSubscriberState sbs
                    ON sbs.SiteId = sin.SiteId
                    AND sbs.SubscriberId = sin.SubscriberId;
                END;

                -- Add new subscription state --
                INSERT INTO dbo.SiteSubscriberState
                ( SiteId, SubscriberId, [State], StateData, CreatedAtUtc, ActionedAtUtc )
                OUTPUT inserted.[Id], inserted.SiteId, inserted.SubscriberId INTO @generated_keys
                SELECT SiteId, SubscriberId, [State], StateData, Coalesce(CreatedAtUtc, GetUtcDate()), ActionedAtUtc
                FROM @SubscriptionStates;
                
                UPDATE sst
                SET SiteSubscriberStateId = keys.Id
                FROM @generated_keys keys
                JOIN dbo.SiteSubscriberTracking sst
                ON sst.SiteId = keys.SiteId
                AND sst.SubscriberId = keys.SubscriberId;",
            new { SubscriptionStates = table.AsTableValuedParameter("dbo.SubscriptionStateAggregate"), PriorStateActioned = priorStateActioned }).ConfigureAwait(false);
        }

        /// <summary>
        /// ActionedAtUtc is always overwritten with the supplied value. StateData is replaced only
        /// when a new value is given, otherwise the stored value is kept.
        /// </summary>
        public async Task MarkStatesAsActionedTrusted(List<SubscriberStateActionedDto> actionedStates)
        {
            // Columns must match the table type in order and type. Both the state id and the
            // actioned time are required.
            var table = GetSubscriptionActionAggregateTable();

            // One row is built per DTO. A value the column cannot hold, such as a state id above
            // 2,147,483,647 for this Int32 column, throws; the exception is logged below and that
            // row is skipped.
            foreach (var state in actionedStates)
            {
                try
                {
                    var dr = table.NewRow();
                    dr["SiteSubscriberStateId"] = state.SiteSubscriberStateId;
                    // The time is copied as given, and the update then writes it over whatever the
                    // state row held.
                    dr["ActionedAtUtc"] = state.StateActionedAtUtc;
                    // A null here reaches SQL as NULL, and the Coalesce in the update reads that
                    // as keep the stored data.
                    dr["StateData"] = (object?)state.StateData ?? DBNull.Value;
                    table.Rows.Add(dr);
                }
                catch (Exception ex)
                {
                    logger.TrackTrace($"Failed to add Subscription State Aggregate record. {ex.Message}.", LogSeverityLevel.Error);
                }
            }


            // Ids with no matching state row are ignored by the join, and an empty table updates
            // nothing.
            await dataHelper.ExecuteAsync(@"
                UPDATE sbs
                SET ActionedAtUtc = new.ActionedAtUtc
                , StateData = Coalesce(new.StateData, sbs.StateData)
                FROM @SubscriptionActions new
                JOIN dbo.SiteSubscriberState sbs
                ON new.SiteSubscriberStateId = sbs.Id;",
            new { SubscriptionActions = table.AsTableValuedParameter("dbo.SubscriptionActionAggregate") }).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlinks a subscriber from the site of a serial's active installation. Only the
        /// SiteSubscriber link is deleted. The tracking row and state history remain, but the
        /// queries that inner-join SiteSubscriber stop returning the pair.
        /// </summary>
        public async Task RemoveSubscriptionForProductAsync(string serialNumber, int subscriptionId, string userId)
        {
            var wheres = new
            {
                SerialNumber = serialNumber,
                SubscriptionId = subscriptionId,
                UserId = userId,
            };

            // Only links on sites whose active serial the user is allowed are deleted. Other
            // users' sites are untouched.
            await dataHelper.ExecuteAsync(@"
                DELETE ssb                
                  FROM dbo.QuanotiaProductInstallations ins
                  JOIN dbo.AllowedSerialNumbers(@UserId) asn
                    ON ins.QuanotiaProductSn = asn.SerialNumber
                  JOIN dbo.Subscriber sub
                    ON sub.Id = @SubscriptionId
                  JOIN dbo.SiteSubscriber ssb
                    ON ssb.SubscriberId = sub.Id 
                   AND ssb.SiteId = ins.SiteId
                 WHERE ins.QuanotiaProductSn = @SerialNumber
                   AND ins.InstallationEndDate IS NULL
            ",
            wheres).ConfigureAwait(false);
        }

        public async Task RemoveSubscriptionForSiteAsync(string publicSiteId, int subscriberId, string loggedInUserId)
        {
            var wheres = new
            {
                PublicSiteId = publicSiteId,
                SubscriptionId = subscriberId,
                UserId = loggedInUserId,
            };

            // Same ownership rule as above, applied by public site id.
            await dataHelper.ExecuteAsync(@"
                DELETE ssb                
                  FROM dbo.Site sit
                  JOIN dbo.QuanotiaProductInstallations ins
                    ON ins.SiteId = sit.Id
                  JOIN dbo.AllowedSerialNumbers(@UserId) asn
                    ON ins.QuanotiaProductSn = asn.SerialNumber
                  JOIN dbo.Subscriber sub
                    ON sub.Id = @SubscriptionId
                  JOIN dbo.SiteSubscriber ssb
                    ON ssb.SubscriberId = sub.Id 
                   AND ssb.SiteId = ins.SiteId
                 WHERE sit.SystemId = @PublicSiteId
                   AND ins.InstallationEndDate IS NULL
            ",
            wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns null when no subscriber has this name.
        /// </summary>
        public async Task<int?> GetSubscriberIdFromName(string subscriberName)
        {
            var query =
                @"
                SELECT Id
                FROM dbo.Subscriber
                WHERE [Name] = @subscriberName;";

            // The anonymous property name subscriberName becomes the @subscriberName parameter.
            var wheres = new
            {
                subscriberName
            };

            // Returns null when no row matches, and QuerySingleOrDefaultAsync throws if two
            // subscribers share the name.
            var queryResult = await dataHelper.QuerySingleOrDefaultAsync<int?>(query, wheres).ConfigureAwait(false);

            return queryResult;
        }

        /// <summary>
        /// Finds the subscriber whose UserId equals the given partner user id. Returns null when
        /// none matches and throws when more than one row matches.
        /// </summary>
        public async Task<int?> GetSubscriberIdFromPartnerUserId(string userId)
        {
            var query =
                @"
                SELECT Id
                FROM dbo.Subscriber
                WHERE [UserId] = @UserId;";

            var wheres = new
            {
                UserId = userId
            };

            var queryResult = await dataHelper.QuerySingleOrDefaultAsync<int?>(query, wheres).ConfigureAwait(false);

            return queryResult;
        }

        /// <summary>
        /// Adds each actively installed serial of the site to the subscriber's group. The MERGE
        /// inserts only the missing pairs, so calling it again adds nothing.
        /// </summary>
        public async Task AddSiteToVPPAsync(string siteId, int subscriberId)
        {
         // GroupCTE reads the subscriber's GroupId once, and SourceCTE pairs it with every active
         // serial on the site. Worked example: with serials A and B on the site and A already in
         // the group, the MERGE inserts only B.
         string sql = @"
                WITH GroupCTE AS (
                    SELECT GroupId
                    FROM Subscriber
                    WHERE Id = @SubscriberId
                ),
                SourceCTE AS (
                    SELECT 
                        (SELECT GroupId FROM GroupCTE) AS Group_Id, 
                        rpi.QuanotiaProductsn AS SerialNumber
                    FROM QuanotiaProductInstallations rpi
                    WHERE rpi.InstallationEndDate IS NULL
                    AND rpi.SiteId = @SiteId
                )
                MERGE INTO GroupQuanotiaProducts AS target
                USING SourceCTE AS source
                ON target.Group_Id = source.Group_Id 
                AND target.QuanotiaProduct_QuanotiaProductSn = source.SerialNumber
                WHEN NOT MATCHED BY TARGET THEN
                    INSERT (Group_Id, QuanotiaProduct_QuanotiaProductSn)
                    VALUES (source.Group_Id, source.SerialNumber);";

            await dataHelper.ExecuteAsync(sql, new { SiteId = siteId, SubscriberId = subscriberId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Removes only the serials installed on the site now. Group entries for serials that have
        /// since been uninstalled stay.
        /// </summary>
        public async Task RemoveSiteToVPPAsync(string siteId, int subscriberId)
        {
            // The inner query pairs the subscriber's GroupId with each active serial on the site.
            // If the subscriber has no group, that id is NULL, which never equals Group_Id, so
            // nothing is deleted.
            string sql = @"
                DELETE grp
                FROM GroupQuanotiaProducts grp
                JOIN (
                    SELECT 
                        (SELECT GroupId FROM Subscriber WHERE Id = @SubscriberId) AS Group_Id, 
                        rpi.QuanotiaProductsn AS SerialNumber
                    FROM QuanotiaProductInstallations rpi
                    WHERE rpi.InstallationEndDate IS NULL
                    AND rpi.SiteId = @SiteId
                ) AS source
                ON grp.Group_Id = source.Group_Id 
                AND grp.QuanotiaProduct_QuanotiaProductSn = source.SerialNumber;
";
            await dataHelper.ExecuteAsync(sql, new { SiteId = siteId, SubscriberId = subscriberId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Exceptions from the stored procedure are rethrown unchanged.
        /// </summary>
        public async Task ManageAmberUsersAsync(string subscriberName)
        {
            // The procedure is called by this name with a single parameter, SubscriberName.
            var procedureName = "AmberManageUsers";
            try
            {
                // DbType.String sends the name as a variable-length Unicode string parameter.
                var parameters = new DynamicParameters();
                parameters.Add("SubscriberName", subscriberName, DbType.String);
                await dataHelper.ExcecuteStoredProcedureAsync(procedureName, parameters).ConfigureAwait(false);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region --[ Private Methods ]--

        /// <summary>
        /// Creates a tracking row for each SiteSubscriber pair that has none. It sets the
        /// registration start to now, so the pair qualifies for the next pending-registration batch
        /// straight away. Pairs that already have a row are left untouched, so running this again
        /// adds nothing.
        /// </summary>
        private async Task EnsureTracking()
        {
            // Passing null as the parameter object runs the statement with no parameters. Worked
            // example: with links (S1,P1) and (S1,P2) and a tracking row only for (S1,P1), one row
            // is inserted, for (S1,P2).
            await dataHelper.ExecuteAsync(@"
                INSERT INTO SiteSubscriberTracking (
                    SiteId, 
                    SubscriberId, 
                    RegistrationStartDateUtc, 
                    CreatedOnUtc
                )
	            SELECT 
		            ss.SiteId, 
		            ss.SubscriberId, 
		            GETUTCDATE() AS RegistrationStartDateUtc, 
		            GETUTCDATE() AS CreatedOnUtc
	            FROM SiteSubscriber ss 
	            LEFT JOIN SiteSubscriberTracking t 
		            ON ss.SiteId = t.SiteId AND ss.SubscriberId = t.SubscriberId
	            WHERE t.SiteId IS NULL", null).ConfigureAwait(false);
        }

        #endregion
    }
}
