/*
 * Reads and writes alert data in SQL through a shared DataHelper, with Dapper mapping rows onto
 * model classes. The two action queries build their SQL at run time: a time filter is appended
 * only when SinceUtc is set, then an ORDER BY, and Offset and PageSize go along as parameters.
 * Methods that change data each open their own connection from DataHelper and dispose it when
 * done.
 */
using NodaTime;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;

namespace Quanotia.Data
{
    public class AlertsRepository : IAlertsRepository
    {
        private readonly IRbLogger logger;
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Builds a DataHelper from the connection string and the same logger, then lets the other
        /// constructor check both.
        /// </summary>
        public AlertsRepository(IRbLogger logger, string productDbConnectionString) :
            this(logger, new DataHelper(logger, productDbConnectionString))
        { }

        /// <summary>
        /// Throws ArgumentNullException when either argument is null; taking a ready DataHelper
        /// lets callers share one.
        /// </summary>
        public AlertsRepository(IRbLogger logger, DataHelper dataHelper)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        /// <summary>
        /// Returns one page of open alerts, State New or Acknowledged with MonitorCondition Fired,
        /// each with its latest action if any, its Watchdog or unnamed-application device and its
        /// last telemetry time. Serial numbers on the ignore list are dropped, for their listed
        /// condition type or for every type when the list entry's type is null.
        /// </summary>
        public async Task<List<AlertActionModel>> GetAlertsYearningForActionAsync(AlertActionQueryOptions options)
        {
            // LatestActions keeps, per alert, the action whose CreatedOnUtc equals that alert's
            // maximum, so two actions with the same latest time both match. The LEFT OUTER JOIN
            // keeps alerts with no action, their action columns null, while the INNER JOIN drops
            // alerts lacking a MetricsTelemetry row; WHERE 1=1 lets ANDs be appended.
            var query = @"
                ; WITH LatestActions AS (
                    SELECT aa1.Id As ActionId
                    FROM [Alert] alert 
                    INNER JOIN [AlertAction] aa1  WITH(NOLOCK) ON aa1.AlertId = alert.Id
                    WHERE alert.State in ('New','Acknowledged') 
                        AND alert.MonitorCondition = 'Fired'
                        AND aa1.CreatedOnUtc = (
                            SELECT MAX(aa2.CreatedOnUtc) FROM [AlertAction] aa2  WITH(NOLOCK) WHERE aa2.AlertId = alert.Id
                        )
                )
                SELECT 
                    alert.Id as AlertId, 
                    alert.SerialNumber, 
                    device.DeviceId as WatchdogDeviceId,
                    alert.MonitorConditionType,
                    latestAction.Action, 
                    latestAction.Result AS ActionResult, 
                    latestAction.Details AS ActionDetails, 
                    latestAction.CreatedOnUtc AS ActionCreatedOnUtc,
                    metrics.LastTelemetryUtc as LastSystemStatusReceived
                FROM [Alert] alert
                LEFT OUTER JOIN [AlertAction] latestAction  WITH(NOLOCK) 
                    ON alert.Id = latestAction.AlertId
                    AND latestAction.Id IN (
                        SELECT ActionId FROM LatestActions  WITH(NOLOCK) WHERE latestAction.Id = ActionId
                    )
                LEFT JOIN Device device WITH(NOLOCK)
                    ON device.SerialNumber = alert.SerialNumber
                    AND (device.ApplicationName = 'Watchdog' OR device.ApplicationName IS NULL)
                INNER JOIN MetricsTelemetry metrics WITH(NOLOCK)  
                    ON metrics.SerialNumber = alert.SerialNumber
                WHERE 1=1
                    AND alert.State in ('New','Acknowledged') 
                    AND alert.MonitorCondition = 'Fired'
                    AND NOT EXISTS (
                        SELECT 1 
                        from AlertActionIgnorelist blacklist WITH(NOLOCK)  
                        where alert.SerialNumber = blacklist.SerialNumber 
                            and (
                                alert.MonitorConditionType = blacklist.MonitorConditionType 
                                or blacklist.MonitorConditionType is null
                            )
                    )
                ";
            // Appended after the NOT EXISTS so it joins the WHERE clause, and before the ORDER BY
            // below, which must stay last.
            if (options.SinceUtc != null)
            {
                query += " AND alert.LastModifiedOnUtc > @SinceUtc";
            }
            // Newest change first, so page 0 holds the most recently modified alerts.
            query += " ORDER BY alert.LastModifiedOnUtc DESC";

            // Offset and PageSize are bound, so DataHelper appends the OFFSET/FETCH clause and only
            // that page of the result set is returned.
            var data = await dataHelper.QueryAsync<AlertActionModel>(
                query,
                new { Offset = options.Offset, PageSize = options.PageSize, SinceUtc = options.SinceUtc }
                ).ConfigureAwait(false);
            return data.ToList();
        }

        /// <summary>
        /// Lists alerts of every state with no filter or joins; pageI is zero-based, so pageI 3
        /// with pageSize 20 gives Offset 60.
        /// </summary>
        public async Task<List<AlertModel>> GetAlertsAsync(int pageI, int pageSize)
        {
            // DataHelper appends the paging clause: Offset skips pageI whole pages, newest first.
            var data = await dataHelper.QueryAsync<AlertModel>(@"
                SELECT Id, SerialNumber, State, MonitorCondition, MonitorConditionType FROM Alert
                ORDER BY LastModifiedOnUtc DESC",
                new { Offset = pageI * pageSize, PageSize = pageSize }
                ).ConfigureAwait(false);
            return data.ToList();
        }

        /// <summary>
        /// Returns every action of every alert, not only the latest, whatever the alert state and
        /// with no ignore-list check. Inner joins drop alerts without actions or without a
        /// QuanotiaProducts row, which here supplies LastSystemStatusReceived.
        /// </summary>
        public async Task<List<AlertActionModel>> GetAlertsActionsAsync(AlertActionQueryOptions options)
        {
            // The Watchdog-or-null test sits in WHERE, not in the device join: alerts with no
            // device still pass since ApplicationName is then null, but an alert whose only
            // devices have another application is dropped.
            var query = @"
                 SELECT
                    alert.Id as AlertId, 
                    alert.SerialNumber, 
                    device.DeviceId as WatchdogDeviceId,
                    alert.MonitorConditionType,
                    action.Action,
                    action.Result as ActionResult,
                    action.Details as ActionDetails,
                    action.CreatedOnUtc as ActionCreatedOnUtc,
                    product.LastSystemStatusReceived 
                FROM Alert alert
                INNER JOIN AlertAction action ON action.AlertId = alert.Id
                LEFT JOIN Device device ON device.SerialNumber = alert.SerialNumber
                INNER JOIN QuanotiaProducts product ON product.QuanotiaProductSn = alert.SerialNumber
                WHERE (device.ApplicationName = 'Watchdog' OR device.ApplicationName IS NULL)";
            // Compares the action's LastModifiedOnUtc, not the alert's; the WHERE already exists,
            // so AND follows directly.
            if (options.SinceUtc != null)
            {
                query += " AND action.LastModifiedOnUtc > @SinceUtc";
            }
            query += " ORDER BY action.LastModifiedOnUtc DESC";


            var data = await dataHelper.QueryAsync<AlertActionModel>(
                query,
                new { Offset = options.Offset, PageSize = options.PageSize, SinceUtc = options.SinceUtc }
                ).ConfigureAwait(false);
            return data.ToList();
        }

        /// <summary>
        /// Converts each model's NodaTime Instant to a UTC DateTime for the ActionTaken entity and
        /// inserts all of them with one Dapper.Contrib call; the deferred Select runs only when
        /// InsertAsync enumerates it, inside the using block.
        /// </summary>
        public async Task SaveActionsTakenAsync(IEnumerable<ActionTakenModel> actionsTaken)
        {
            using (var conn = dataHelper.GetConnection())
            {
                var toInsert = actionsTaken.Select(a => new ActionTaken(
                    a.AlertId,
                    a.Action,
                    a.Result,
                    a.Details,
                    a.CreatedOnUtc.ToDateTimeUtc()
                ));

                var rows = await conn.Connection.InsertAsync(toInsert).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs the ProcessAlerts stored procedure with no parameters; the alert updates happen in
        /// the database.
        /// </summary>
        public async Task UpdateAlertsAsync()
        {
            using (var conn = dataHelper.GetConnection())
            {
                var rows = await conn.Connection.ExecuteAsync(
                    "ProcessAlerts",
                    commandType: System.Data.CommandType.StoredProcedure
                ).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inserts the row GetAlertsYearningForActionAsync checks: a null monitorConditionType
        /// silences every condition type for the serial number, a non-null one only that type.
        /// </summary>
        public async Task AddToIgnorelistAsync(string serialNumber, string monitorConditionType, string comment)
        {
            using (var conn = dataHelper.GetConnection())
            {
                var query = "INSERT INTO AlertActionIgnorelist (SerialNumber, MonitorConditionType, Comment) VALUES (@SerialNumber, @MonitorConditionType, @Comment)";
                var rows = await conn.Connection.ExecuteAsync(query, new { SerialNumber = serialNumber, MonitorConditionType = monitorConditionType, Comment = comment }).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Selects mappings with RebootAction or EmailAction equal to 1, aliasing Name to
        /// MonitorConditionType and the flag columns to Reboot and Email for mapping onto
        /// AlertDefinitionModel.
        /// </summary>
        public async Task<List<AlertDefinitionModel>> GetAlertDefinitions()
        {
            var query = @"
               SELECT 
               Name AS MonitorConditionType,
               RebootAction AS Reboot, 
               EmailAction AS Email
               FROM ErrorMapping
               WHERE RebootAction = 1 OR EmailAction = 1";
            var data = await dataHelper.QueryAllAsync<AlertDefinitionModel>(query).ConfigureAwait(false);
            return data.ToList();
        }

        /// <summary>
        /// Returns the first description for the name, or null when no row matches or the result
        /// itself is null.
        /// </summary>
        public async Task<ErrorDescription> GetErrorDescripton(string errorCondition)
        {
            var query = @"
               SELECT
               Description FROM ErrorMapping
               WHERE Name = @Name";
            var data = await dataHelper.QueryAsync<ErrorDescription>(query, new { Name = errorCondition }).ConfigureAwait(false);
            return data?.FirstOrDefault();
        }
    }
}
