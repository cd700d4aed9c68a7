/*
 * Stores and reads per-device telemetry state in a SQL Server database through Dapper, for a batch
 * processing pipeline. Writes come in two styles: single-row upserts that run inline IF EXISTS /
 * UPDATE / INSERT SQL, and bulk writes that fill DataTables and pass them as table-valued
 * parameters to stored procedures. Reads return devices for an edge, the latest stored telemetry
 * and status JSON, the time zone of the active installation, daily caches and daily aggregates.
 * Batch reference data goes through an optional distributed cache: GetBatchReferenceDataAsync
 * fills it and CreateOrUpdateDeviceAsync clears it for the changed device. Every database call
 * goes through the one DataHelper built from the configured connection string.
 */
namespace Quanotia.Data.Repositories
{
    using Dapper;
    using Microsoft.Extensions.Caching.Distributed;
    using Microsoft.Extensions.Logging;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using NodaTime;
    using Quanotia.Contracts.Metrics;
    using Quanotia.Contracts.Telemetry;
    using Quanotia.Contracts.Telemetry.SystemStatus;
    using Quanotia.Data.Models;
    using Quanotia.Data.Models.Telemetry;
    using Quanotia.Extensions.Logging;
    using Quanotia.Utils;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements both repository interfaces with one class. The only fields are the injected
    /// services. Each method builds its own parameters, DataTables and connections, so calls do not
    /// share data through the instance.
    /// </summary>
    public class BatchTelemetryProcessorRepository : IBatchTelemetryProcessorRepository, IBatchTelemetryRepository
    {
        /// <summary>
        /// Built once in the constructor from configuration.ConnectionString and used by every
        /// method. Some methods use its query helpers and others take a raw connection from
        /// GetConnection.
        /// </summary>
        private readonly DataHelper dataHelper;
        /// <summary>
        /// Optional. When it is null, GetBatchReferenceDataAsync skips both cache reads and cache
        /// writes and sends every device it can to the database. The same value, possibly null, is
        /// also passed to RepositoryCacheUtil when a device changes.
        /// </summary>
        private readonly IDistributedCache cache;
        /// <summary>
        /// Supplies the connection string at construction and CacheExpiryTime, in minutes, each
        /// time a reference data result is written to the cache.
        /// </summary>
        private readonly BatchTelemetryProcessRepositoryConfiguration configuration;
        private readonly IRbLogger logger;

        /// <summary>
        /// The cache parameter defaults to null, which turns caching off. The configuration must
        /// not be null because its ConnectionString is read as soon as the helper is built.
        /// </summary>
        public BatchTelemetryProcessorRepository(
            IRbLogger logger,
            BatchTelemetryProcessRepositoryConfiguration configuration,
            IDistributedCache cache = null)
        {
            this.dataHelper = new DataHelper(logger, configuration.ConnectionString);
            this.cache = cache;
            this.configuration = configuration;
            this.logger = logger;
        }

        /// <summary>
        /// Creates or updates the device and clears its cached reference data.
        /// </summary>
        /// <param name="device"></param>
        public async Task CreateOrUpdateDeviceAsync(DeviceModel device)
        {
            // Every parameter is given an explicit DbType. The names must match the parameters of
            // the CreateOrUpdateDevice stored procedure, because Dapper binds them by name.
            var dp = new DynamicParameters();

            dp.Add("Id", device.Id, DbType.Guid);
            dp.Add("EdgeId", device.EdgeId, DbType.String);
            dp.Add("DeviceId", device.DeviceId, DbType.String);
            dp.Add("SerialNumber", device.SerialNumber, DbType.String);
            dp.Add("ModifiedDateUtc", device.ModifiedDateUtc, DbType.DateTime);
            dp.Add("DeviceTwinId", device.DeviceTwinId, DbType.String);
            // ApplicationName is sent as the text that its ToString() returns. The procedure
            // therefore receives a string, whatever type the model uses for this property.
            dp.Add("ApplicationName", device.ApplicationName.ToString(), DbType.String);
            dp.Add("ReferenceTableProcessedTimestampUtc", device.ReferenceTableProcessedTimestampUtc, DbType.DateTime);
            dp.Add("PendingDeviceEvents", device.PendingDeviceEvents, DbType.Boolean);
            dp.Add("CloudPlatformName", device.CloudPlatformName, DbType.String);

            // The database write comes before the cache wipe. If the wipe ran first, a
            // GetBatchReferenceDataAsync call made between the two steps could reload the old row
            // into the cache and keep serving it until the entry expires. If the procedure throws,
            // the cache is left as it was.
            await this.dataHelper.ExcecuteStoredProcedureAsync("CreateOrUpdateDevice", dp).ConfigureAwait(false);

            // Wipe out reference data cache
            await RepositoryCacheUtil.OnBatchReferenceDataChanged(this.cache, device.DeviceId).ConfigureAwait(false);
        }

        /// <summary>
        /// Upserts one daily product aggregate row, keyed by Id, in a single synchronous command
        /// and returns the same instance unchanged. To add a column, keep in step the UPDATE SET
        /// list, the INSERT column list, the VALUES list, the anonymous parameter object, the
        /// SELECT in GetProductAggregate and GetProductAggregateParameterTable.
        /// </summary>
        public ProductAggregateModel CreateOrUpdateProductAggregate(ProductAggregateModel productAggregate)
        {
            // Disposing the wrapper at the end of the using block closes the connection. Dapper's
            // extension methods run on the raw connection taken from its Connection property.
            using (var connection = this.dataHelper.GetConnection())
            {
                var conn = connection.Connection;

                // The existence check and the UPDATE or INSERT run as one batch in one command.
                // When the Id exists, the UPDATE also sets Id to the value it already has. Each @
                // name equals its column name, so the parameter object below follows the same
                // names.
                string insertSql = @"
                    IF EXISTS ( SELECT Id FROM ProductAggregate WHERE Id = @Id )
	                    BEGIN	                    
                            UPDATE [dbo].[ProductAggregate]
                               SET [Id] = @Id,
                                  [DateLocal] = @DateLocal, 
                                  [SerialNumber] = @SerialNumber, 
                                  [LastModifiedDateUtc] = @LastModifiedDateUtc, 
                                  [ACLoadDayMaxP] = @ACLoadDayMaxP, 
                                  [ACLoadDayMaxPTimestampLocal] = @ACLoadDayMaxPTimestampLocal, 
                                  [ACLoadDayMaxPTimestampUtc] = @ACLoadDayMaxPTimestampUtc, 
                                  [BackupLoadDayMaxP] = @BackupLoadDayMaxP, 
                                  [BackupLoadDayMaxPTimestampLocal] = @BackupLoadDayMaxPTimestampLocal, 
                                  [BackupLoadDayMaxPTimestampUtc] = @BackupLoadDayMaxPTimestampUtc, 
                                  [GridDayMaxInputP] = @GridDayMaxInputP, 
                                  [GridDayMaxInputPTimestampUtc] = @GridDayMaxInputPTimestampUtc, 
                                  [GridDayMaxInputPTimestampLocal] = @GridDayMaxInputPTimestampLocal, 
                                  [GridDayMaxOuputP] = @GridDayMaxOuputP, 
                                  [GridDayMaxOuputPTimestampUtc] = @GridDayMaxOuputPTimestampUtc, 
                                  [GridDayMaxOuputPTimestampLocal] = @GridDayMaxOuputPTimestampLocal, 
                                  [ETotalSell] = @ETotalSell, 
                                  [BandESellTimestampLocal] = @BandESellTimestampLocal, 
                                  [BandETimestampUtc] = @BandETimestampUtc, 
                                  [ETotalSellCalculated] = @ETotalSellCalculated, 
                                  [ETotalBuy] = @ETotalBuy, 
                                  [ETotalBuyCalculated] = @ETotalBuyCalculated, 
                                  [ETotalLoad] = @ETotalLoad, 
                                  [BandBTimestampUtc] = @BandBTimestampUtc, 
                                  [BandBTimestampLocal] = @BandBTimestampLocal, 
                                  [ETotalLoadCalculated] = @ETotalLoadCalculated, 
                                  [EPvTotal] = @EPvTotal, 
                                  [EPvTotalCalculated] = @EPvTotalCalculated, 
                                  [BatteryMeasurementsDayMaxInputP] = @BatteryMeasurementsDayMaxInputP, 
                                  [BatteryMeasurementsDayMaxInputPTimestampUtc] = @BatteryMeasurementsDayMaxInputPTimestampUtc, 
                                  [BatteryMeasurementsDayMaxInputPTimestampLocal] = @BatteryMeasurementsDayMaxInputPTimestampLocal, 
                                  [BatteryMeasurementsDayMaxOutputP] = @BatteryMeasurementsDayMaxOutputP, 
                                  [BatteryMeasurementsDayMaxOutputPTimestampUtc] = @BatteryMeasurementsDayMaxOutputPTimestampUtc, 
                                  [BatteryMeasurementsDayMaxOutputPTimestampLocal] = @BatteryMeasurementsDayMaxOutputPTimestampLocal, 
                                  [EGridTotal] = @EGridTotal, 
                                  [EGridTotalCalculated] = @EGridTotalCalculated, 
                                  [ETotalSellForToday] = @ETotalSellForToday, 
                                  [ETotalBuyForToday] = @ETotalBuyForToday, 
                                  [BandBForTodayTimestampUtc] = @BandBForTodayTimestampUtc, 
                                  [BandBForTodayTimestampLocal] = @BandBForTodayTimestampLocal, 
                                  [ETotalLoadForToday] = @ETotalLoadForToday,
                                  [EPvTotalForToday] = @EPvTotalForToday,
                                  [EGridTotalForToday] = @EGridTotalForToday,
                                  [BandEForTodayTimestampUtc] = @BandEForTodayTimestampUtc,
                                  [BandEForTodayTimestampLocal] = @BandEForTodayTimestampLocal,
                                  [ETotalBatteryCharge] = @ETotalBatteryCharge,
                                  [ETotalBatteryChargeCalculated] = @ETotalBatteryChargeCalculated,
                                  [ETotalBatteryChargeForToday] = @ETotalBatteryChargeForToday,
                                  [ETotalBatteryDischarge] = @ETotalBatteryDischarge,
                                  [ETotalBatteryDischargeCalculated] = @ETotalBatteryDischargeCalculated,
                                  [ETotalBatteryDischargeForToday] = @ETotalBatteryDischargeForToday
		                    WHERE Id = @Id
	                    END
                    ELSE
	                    BEGIN		
		                    INSERT INTO [dbo].[ProductAggregate]
                               ([Id]
                               ,[DateLocal]
                               ,[SerialNumber]
                               ,[LastModifiedDateUtc]
                               ,[ACLoadDayMaxP]
                               ,[ACLoadDayMaxPTimestampLocal]
                               ,[ACLoadDayMaxPTimestampUtc]
                               ,[BackupLoadDayMaxP]
                               ,[BackupLoadDayMaxPTimestampLocal]
                               ,[BackupLoadDayMaxPTimestampUtc]
                               ,[GridDayMaxInputP]
                               ,[GridDayMaxInputPTimestampUtc]
                               ,[GridDayMaxInputPTimestampLocal]
                               ,[GridDayMaxOuputP]
                               ,[GridDayMaxOuputPTimestampUtc]
                               ,[GridDayMaxOuputPTimestampLocal]
                               ,[ETotalSell]
                               ,[BandESellTimestampLocal]
                               ,[BandETimestampUtc]
                               ,[ETotalSellCalculated]
                               ,[ETotalBuy]
                               ,[ETotalBuyCalculated]
                               ,[ETotalLoad]
                               ,[BandBTimestampUtc]
                               ,[BandBTimestampLocal]
                               ,[ETotalLoadCalculated]
                               ,[EPvTotal]
                               ,[EPvTotalCalculated]
                               ,[BatteryMeasurementsDayMaxInputP]
                               ,[BatteryMeasurementsDayMaxInputPTimestampUtc]
                               ,[BatteryMeasurementsDayMaxInputPTimestampLocal]
                               ,[BatteryMeasurementsDayMaxOutputP]
                               ,[BatteryMeasurementsDayMaxOutputPTimestampUtc]
                               ,[BatteryMeasurementsDayMaxOutputPTimestampLocal]
                               ,[EGridTotal]
                               ,[EGridTotalCalculated]
                               ,[ETotalSellForToday]
                               ,[ETotalBuyForToday]
                               ,[BandBForTodayTimestampUtc]
                               ,[BandBForTodayTimestampLocal]
                               ,[ETotalLoadForToday]
                               ,[EPvTotalForToday]
                               ,[EGridTotalForToday]
                               ,[BandEForTodayTimestampUtc]
                               ,[BandEForTodayTimestampLocal]
                               ,[ETotalBatteryCharge]
                               ,[ETotalBatteryChargeCalculated]
                               ,[ETotalBatteryChargeForToday]
                               ,[ETotalBatteryDischarge]
                               ,[ETotalBatteryDischargeCalculated]
                               ,[ETotalBatteryDischargeForToday])
		                     VALUES
			                   (@Id
                               ,@DateLocal
                               ,@SerialNumber
                               ,@LastModifiedDateUtc
                               ,@ACLoadDayMaxP
                               ,@ACLoadDayMaxPTimestampLocal
                               ,@ACLoadDayMaxPTimestampUtc
                               ,@BackupLoadDayMaxP
                               ,@BackupLoadDayMaxPTimestampLocal
                               ,@BackupLoadDayMaxPTimestampUtc
                               ,@GridDayMaxInputP
                               ,@GridDayMaxInputPTimestampUtc
                               ,@GridDayMaxInputPTimestampLocal
                               ,@GridDayMaxOuputP
                               ,@GridDayMaxOuputPTimestampUtc
                               ,@GridDayMaxOuputPTimestampLocal
                               ,@ETotalSell
                               ,@BandESellTimestampLocal
                               ,@BandETimestampUtc
                               ,@ETotalSellCalculated
                               ,@ETotalBuy
                               ,@ETotalBuyCalculated
                               ,@ETotalLoad
                               ,@BandBTimestampUtc
                               ,@BandBTimestampLocal
                               ,@ETotalLoadCalculated
                               ,@EPvTotal
                               ,@EPvTotalCalculated
                               ,@BatteryMeasurementsDayMaxInputP
                               ,@BatteryMeasurementsDayMaxInputPTimestampUtc
                               ,@BatteryMeasurementsDayMaxInputPTimestampLocal
                               ,@BatteryMeasurementsDayMaxOutputP
                               ,@BatteryMeasurementsDayMaxOutputPTimestampUtc
                               ,@BatteryMeasurementsDayMaxOutputPTimestampLocal
                               ,@EGridTotal
                               ,@EGridTotalCalculated
                               ,@ETotalSellForToday
                               ,@ETotalBuyForToday
                               ,@BandBForTodayTimestampUtc
                               ,@BandBForTodayTimestampLocal
                               ,@ETotalLoadForToday
                               ,@EPvTotalForToday
                               ,@EGridTotalForToday
                               ,@BandEForTodayTimestampUtc
                               ,@BandEForTodayTimestampLocal
                               ,@ETotalBatteryCharge
                               ,@ETotalBatteryChargeCalculated
                               ,@ETotalBatteryChargeForToday
                               ,@ETotalBatteryDischarge
                               ,@ETotalBatteryDischargeCalculated
                               ,@ETotalBatteryDischargeForToday)
	                    END";
                // Dapper binds each property of the anonymous object to the @ parameter with the
                // same name. A null nullable property is sent as SQL NULL. The two nulls are the
                // transaction and the command timeout, and CommandType.Text marks the batch as
                // inline SQL rather than a procedure name.
                conn.Execute(
                    insertSql,
                    new
                    {
                        Id = productAggregate.Id,
                        DateLocal = productAggregate.DateLocal,
                        SerialNumber = productAggregate.SerialNumber,
                        LastModifiedDateUtc = productAggregate.LastModifiedDateUtc,
                        ACLoadDayMaxP = productAggregate.ACLoadDayMaxP,
                        ACLoadDayMaxPTimestampLocal = productAggregate.ACLoadDayMaxPTimestampLocal,
                        ACLoadDayMaxPTimestampUtc = productAggregate.ACLoadDayMaxPTimestampUtc, 
                        BackupLoadDayMaxP = productAggregate.BackupLoadDayMaxP, 
                        BackupLoadDayMaxPTimestampLocal = productAggregate.BackupLoadDayMaxPTimestampLocal, 
                        BackupLoadDayMaxPTimestampUtc = productAggregate.BackupLoadDayMaxPTimestampUtc, 
                        GridDayMaxInputP = productAggregate.GridDayMaxInputP, 
                        GridDayMaxInputPTimestampUtc = productAggregate.GridDayMaxInputPTimestampUtc, 
                        GridDayMaxInputPTimestampLocal = productAggregate.GridDayMaxInputPTimestampLocal, 
                        GridDayMaxOuputP = productAggregate.GridDayMaxOuputP, 
                        GridDayMaxOuputPTimestampUtc = productAggregate.GridDayMaxOuputPTimestampUtc, 
                        GridDayMaxOuputPTimestampLocal = productAggregate.GridDayMaxOuputPTimestampLocal, 
                        ETotalSell = productAggregate.ETotalSell, 
                        BandESellTimestampLocal = productAggregate.BandESellTimestampLocal, 
                        BandETimestampUtc = productAggregate.BandETimestampUtc, 
                        ETotalSellCalculated = productAggregate.ETotalSellCalculated, 
                        ETotalBuy = productAggregate.ETotalBuy, 
                        ETotalBuyCalculated = productAggregate.ETotalBuyCalculated, 
                        ETotalLoad = productAggregate.ETotalLoad, 
                        BandBTimestampUtc = productAggregate.BandBTimestampUtc, 
                        BandBTimestampLocal = productAggregate.BandBTimestampLocal, 
                        ETotalLoadCalculated = productAggregate.ETotalLoadCalculated, 
                        EPvTotal = productAggregate.EPvTotal, 
                        EPvTotalCalculated = productAggregate.EPvTotalCalculated, 
                        BatteryMeasurementsDayMaxInputP = productAggregate.BatteryMeasurementsDayMaxInputP, 
                        BatteryMeasurementsDayMaxInputPTimestampUtc = productAggregate.BatteryMeasurementsDayMaxInputPTimestampUtc, 
                        BatteryMeasurementsDayMaxInputPTimestampLocal = productAggregate.BatteryMeasurementsDayMaxInputPTimestampLocal, 
                        BatteryMeasurementsDayMaxOutputP = productAggregate.BatteryMeasurementsDayMaxOutputP, 
                        BatteryMeasurementsDayMaxOutputPTimestampUtc = productAggregate.BatteryMeasurementsDayMaxOutputPTimestampUtc, 
                        BatteryMeasurementsDayMaxOutputPTimestampLocal = productAggregate.BatteryMeasurementsDayMaxOutputPTimestampLocal, 
                        EGridTotal = productAggregate.EGridTotal, 
                        EGridTotalCalculated = productAggregate.EGridTotalCalculated, 
                        ETotalSellForToday = productAggregate.ETotalSellForToday, 
                        ETotalBuyForToday = productAggregate.ETotalBuyForToday, 
                        BandBForTodayTimestampUtc = productAggregate.BandBForTodayTimestampUtc, 
                        BandBForTodayTimestampLocal = productAggregate.BandBForTodayTimestampLocal,
                        ETotalLoadForToday = productAggregate.ETotalLoadForToday,
                        EPvTotalForToday = productAggregate.EPvTotalForToday,
                        EGridTotalForToday = productAggregate.EGridTotalForToday,
                        BandEForTodayTimestampUtc = productAggregate.BandEForTodayTimestampUtc,
                        BandEForTodayTimestampLocal = productAggregate.BandEForTodayTimestampLocal,
                        ETotalBatteryCharge = productAggregate.ETotalBatteryCharge,
                        ETotalBatteryChargeCalculated = productAggregate.ETotalBatteryChargeCalculated,
                        ETotalBatteryChargeForToday = productAggregate.ETotalBatteryChargeForToday,
                        ETotalBatteryDischarge = productAggregate.ETotalBatteryDischarge,
                        ETotalBatteryDischargeCalculated = productAggregate.ETotalBatteryDischargeCalculated,
                        ETotalBatteryDischargeForToday = productAggregate.ETotalBatteryDischargeForToday
                    },
                    null,
                    null,
                    CommandType.Text);
            }           
            
            // The input is returned without changes. Nothing is read back from the database, so
            // any values set by database defaults or triggers are not seen here.
            return productAggregate;
        }

        /// <summary>
        /// Upserts each battery aggregate, keyed by Id, with one command per item run in order on a
        /// single shared connection. An empty list sends nothing. There is no transaction, so if
        /// one item throws, the loop stops and the batteries before it stay written.
        /// </summary>
        public void CreateOrUpdateProductBatteryAggregate(List<ProductBatteryAggregateModel> batteryList)
        {
            using (var connection = this.dataHelper.GetConnection())
            {
                foreach (var battery in batteryList)
                {
                    var conn = connection.Connection;
                    // Index is bracketed because INDEX is a reserved word in T-SQL. The UPDATE
                    // branch leaves Id alone and rewrites every other column from the item,
                    // including setting nullable values to NULL when the model has none.
                    string insertSql = @"
                    IF EXISTS ( SELECT Id FROM ProductBatteryAggregate WHERE Id = @Id )
	                    BEGIN
		                    UPDATE ProductBatteryAggregate
			                    SET DateLocal = @DateLocal
			                    ,SerialNumber = @SerialNumber
			                    ,[Index] = @Index
			                    ,DayMaxInputP = @DayMaxInputP
			                    ,DayMaxInputPTimestampUtc = @DayMaxInputPTimestampUtc
			                    ,DayMaxInputPTimestampLocal = @DayMaxInputPTimestampLocal
			                    ,DayMaxOutputP = @DayMaxOutputP
			                    ,DayMaxOutputPTimestampUtc = @DayMaxOutputPTimestampUtc
			                    ,DayMaxOutputPTimestampLocal = @DayMaxOutputPTimestampLocal
                                ,HighestMinCellVoltageWhileIdle = @HighestMinCellVoltageWhileIdle
		                    WHERE Id = @Id
	                    END
                    ELSE
	                    BEGIN		
		                    INSERT INTO [dbo].[ProductBatteryAggregate]
                               ([Id]
                               ,[DateLocal]
                               ,[SerialNumber]
                               ,[Index]
                               ,[DayMaxInputP]
                               ,[DayMaxInputPTimestampUtc]
                               ,[DayMaxInputPTimestampLocal]
                               ,[DayMaxOutputP]
                               ,[DayMaxOutputPTimestampUtc]
                               ,[DayMaxOutputPTimestampLocal]
                               ,[HighestMinCellVoltageWhileIdle])
		                     VALUES
			                       (@Id
			                       ,@DateLocal
			                       ,@SerialNumber
			                       ,@Index
			                       ,@DayMaxInputP
			                       ,@DayMaxInputPTimestampUtc
			                       ,@DayMaxInputPTimestampLocal
			                       ,@DayMaxOutputP
			                       ,@DayMaxOutputPTimestampUtc
			                       ,@DayMaxOutputPTimestampLocal
                                   ,@HighestMinCellVoltageWhileIdle)
	                    END";
                    // The properties are listed in a different order from the SQL. This works
                    // because Dapper matches them by name, not by position.
                    conn.Execute(
                        insertSql,
                        new
                        {
                            Id = battery.Id,
                            DateLocal = battery.DateLocal,
                            DayMaxInputP = battery.DayMaxInputP,
                            DayMaxInputPTimestampLocal = battery.DayMaxInputPTimestampLocal,
                            DayMaxInputPTimestampUtc = battery.DayMaxInputPTimestampUtc,
                            DayMaxOutputP = battery.DayMaxOutputP,
                            DayMaxOutputPTimestampLocal = battery.DayMaxOutputPTimestampLocal,
                            DayMaxOutputPTimestampUtc = battery.DayMaxOutputPTimestampUtc,
                            Index = battery.Index,
                            SerialNumber = battery.SerialNumber,
                            HighestMinCellVoltageWhileIdle = battery.HighestMinCellVoltageWhileIdle
                        },
                        null,
                        null,
                        CommandType.Text);
                }
            }
        }

        /// <summary>
        /// Creates or updates the product daily cache.
        /// </summary>
        /// <param name="currentDailyValue">The current daily value.</param>
        public async Task CreateOrUpdateProductDailyCacheAsync(ProductDailyCacheModel currentDailyValue)
        {
            // One connection serves the single upsert and is closed when the using block ends,
            // after the awaited command has finished.
            using (var connection = this.dataHelper.GetConnection())
            {
                var conn = connection.Connection;

                // The SQL matches QuanotiaProductSn against @SerialNumber. The parameter name
                // differs from the column name, so the anonymous object below must keep
                // SerialNumber.
                string insertSql = @"IF EXISTS ( SELECT QuanotiaProductSn FROM [ProductDailyCaches] WHERE QuanotiaProductSn = @SerialNumber AND [Date]=@Date )
                                    BEGIN
                                        UPDATE[dbo].[ProductDailyCaches]
                                            SET[Time] = @Time
			                                ,[TotalConsumption] = @TotalConsumption
			                                ,[TotalExport] = @TotalExport
			                                ,[TotalImport] = @TotalImport
			                                ,[TotalGeneration] = @TotalGeneration
                                            ,[BatteryChargedkWh] = @BatteryChargedkWh
                                            ,[BatteryDischargedkWh] = @BatteryDischargedkWh
                                        WHERE QuanotiaProductSn = @SerialNumber AND[Date] = @Date
                                    END
                                ELSE
                                    BEGIN
                                        INSERT INTO[dbo].[ProductDailyCaches]
                                               ([QuanotiaProductSn]
			                                   ,[Date]
			                                   ,[Time]
			                                   ,[TotalConsumption]
			                                   ,[TotalExport]
			                                   ,[TotalImport]
			                                   ,[TotalGeneration]
                                               ,[BatteryChargedkWh]
                                               ,[BatteryDischargedkWh])
		                                 VALUES
                                               (@SerialNumber,
                                               @Date,
                                               @Time,
                                               @TotalConsumption,
                                               @TotalExport,
                                               @TotalImport,
                                               @TotalGeneration,
                                               @BatteryChargedkWh,
                                               @BatteryDischargedkWh)
                                    END";

                // The upsert is keyed on the serial number and Date pair, not on an Id. Take a
                // second call for the same serial number and date: it finds the row and overwrites
                // Time and all six totals. A call for a new date inserts a new row.
                int response = await conn.ExecuteAsync(
                    insertSql,
                    new
                    {
                        SerialNumber = currentDailyValue.SerialNumber,
                        Date = currentDailyValue.Date,
                        Time = currentDailyValue.Time,
                        TotalConsumption = currentDailyValue.TotalConsumption,
                        TotalExport = currentDailyValue.TotalExport,
                        TotalGeneration = currentDailyValue.TotalGeneration,
                        TotalImport = currentDailyValue.TotalImport,
                        BatteryChargedkWh = currentDailyValue.BatteryChargedkWh,
                        BatteryDischargedkWh = currentDailyValue.BatteryDischargedkWh
                    },
                    null,
                    null,
                    CommandType.Text).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns every Device row whose EdgeId equals the argument, or an empty list when none
        /// match. The caller gets a list built by ToList, so it holds no open reader.
        /// </summary>
        public async Task<List<DeviceModel>> GetDevicesForEdgeIdAsync(string edgeId)
        {
            var data = await this.dataHelper.QueryAsync<DeviceModel>(@"
               SELECT [Id]
                      ,[EdgeId]
                      ,[DeviceId]
                      ,[SerialNumber]
                      ,[ModifiedDateUtc]
                      ,[DeviceTwinId]
                      ,[StartTime]
                      ,[EndTime]
                      ,[ApplicationName]
                      ,[ReferenceTableProcessedTimestampUtc]
                      ,[PendingDeviceEvents]
                      ,[CloudPlatformName]
                  FROM [dbo].[Device]
                  WHERE EdgeId = @EdgeId
                  ORDER BY EdgeId DESC", new
            {
                EdgeId = edgeId,
                Offset = 0,
                PageSize = 4
            }).ConfigureAwait(false);

            return data.ToList();
        }

        /// <summary>
        /// Synchronous wrapper. It blocks the calling thread on the async lookup through .Result,
        /// so a failure arrives wrapped in an AggregateException. Only serialNumber takes part in
        /// the lookup.
        /// </summary>
        public RossDeviceTelemetry GetLatestRossDeviceTelemetryFromDb(string consumerId, string serialNumber)
        {
            return this.GetLatestRossDeviceTelemetryAsync(serialNumber).Result;
        }

        public async Task<RossDeviceTelemetry> GetLatestRossDeviceTelemetryAsync(string serialNumber)
        {
            // Reads the stored LatestRossTelemetry JSON from the QuanotiaProducts row for this
            // serial number. FirstOrDefault takes the first row returned, or null when there is
            // none.
            var latestTelemetryJsons = await dataHelper.QueryAsync<string>(@"SELECT LatestRossTelemetry FROM QuanotiaProducts WHERE QuanotiaProductsn=@SerialNumber ORDER BY QuanotiaProductsn",
                new
                {
                    SerialNumber = serialNumber,
                    Offset = 0,
                    PageSize = 2
                })
                .ConfigureAwait(false);

            string latestTelemetryJson = latestTelemetryJsons.FirstOrDefault();

            // Null here covers two cases: no product row exists, or the row's LatestRossTelemetry
            // column is NULL. Callers cannot tell these apart.
            if (latestTelemetryJson == null)
            {
                return null;
            }

            // The stored JSON can have one of two shapes. The first attempt parses it as the outer
            // RossTelemetry and returns its RossDeviceTelemetry part. If building that throws, the
            // JSON is parsed as a bare RossDeviceTelemetry instead. If that parse also throws, the
            // exception reaches the caller.
            try
            {
                RossTelemetry t = new RossTelemetryBuilder(latestTelemetryJson).Data;
                return t.RossDeviceTelemetry;
            }
            catch (Exception e)
            {

                return new RossDeviceTelemetryBuilder(latestTelemetryJson).Data;
            }
        }

        /// <summary>
        /// Synchronous wrapper that blocks on GetLatestSystemStatusAsync through .Result. The
        /// result and the null cases are the same as in the async method.
        /// </summary>
        public SystemStatus GetLatestSystemStatusFastTrusted(string serialNumber)
        {
            return this.GetLatestSystemStatusAsync(serialNumber).Result;
        }


        /// <summary>
        /// Get the latest available SystemStatus for a device
        /// </summary>
        /// <param name="serialNumber">Quanotia Product serial number</param>
        public async Task<SystemStatus> GetLatestSystemStatusAsync(string serialNumber)
        {
            // QuerySingleOrDefault returns null when no row matches and throws when more than one
            // row has this serial number. The query therefore relies on QuanotiaProductsn being
            // unique in practice.
            string latestSystemStatusJson = await dataHelper.QuerySingleOrDefaultAsync<string>(@"SELECT LatestSystemStatus FROM QuanotiaProducts WHERE QuanotiaProductsn=@SerialNumber",
                new
                {
                    SerialNumber = serialNumber
                })
                .ConfigureAwait(false);

            // Null when the product row is missing or its LatestSystemStatus column is NULL. In
            // either case ConvertStatus is never called.
            if (latestSystemStatusJson == null)
            {
                return null;
            }

            // Turns the stored JSON text into a SystemStatus through the Conversion utility.
            return Conversion.ConvertStatus(latestSystemStatusJson);
        }

        /// <summary>
        /// Synchronous lookup that waits on the async query through .Result. It filters on an exact
        /// match of SerialNumber and DateLocal, so at most one aggregate per product and day is
        /// expected. It returns that row, or null.
        /// </summary>
        public ProductAggregateModel GetProductAggregate(DateTime localDate, string serialNumber)
        {
            var data = this.dataHelper.QueryAsync<ProductAggregateModel>(@"SELECT Id
              ,DateLocal
              ,SerialNumber
              ,LastModifiedDateUtc
              ,ACLoadDayMaxP
              ,ACLoadDayMaxPTimestampLocal
              ,ACLoadDayMaxPTimestampUtc
              ,BackupLoadDayMaxP
              ,BackupLoadDayMaxPTimestampLocal
              ,BackupLoadDayMaxPTimestampUtc
              ,GridDayMaxInputP
              ,GridDayMaxInputPTimestampUtc
              ,GridDayMaxInputPTimestampLocal
              ,GridDayMaxOuputP
              ,GridDayMaxOuputPTimestampUtc
              ,GridDayMaxOuputPTimestampLocal
              ,ETotalSell
              ,BandESellTimestampLocal
              ,BandETimestampUtc
              ,ETotalSellCalculated
              ,ETotalBuy
              ,ETotalBuyCalculated
              ,ETotalLoad
              ,BandBTimestampUtc
              ,BandBTimestampLocal
              ,ETotalLoadCalculated
              ,EPvTotal
              ,EPvTotalCalculated
              ,BatteryMeasurementsDayMaxInputP
              ,BatteryMeasurementsDayMaxInputPTimestampUtc
              ,BatteryMeasurementsDayMaxInputPTimestampLocal
              ,BatteryMeasurementsDayMaxOutputP
              ,BatteryMeasurementsDayMaxOutputPTimestampUtc
              ,BatteryMeasurementsDayMaxOutputPTimestampLocal
              ,EGridTotal
              ,EGridTotalCalculated
              ,ETotalSellForToday
              ,ETotalBuyForToday
              ,BandBForTodayTimestampUtc
              ,BandBForTodayTimestampLocal
              ,ETotalLoadForToday
              ,EPvTotalForToday
              ,EGridTotalForToday
              ,BandEForTodayTimestampUtc
              ,BandEForTodayTimestampLocal
              ,ETotalBatteryCharge
              ,ETotalBatteryChargeCalculated
              ,ETotalBatteryChargeForToday
              ,ETotalBatteryDischarge
              ,ETotalBatteryDischargeCalculated
              ,ETotalBatteryDischargeForToday
              FROM dbo.ProductAggregate
                WHERE SerialNumber = @SerialNumber 
                AND DateLocal = @LocalDate
                ORDER BY DateLocal DESC",
                new { SerialNumber = serialNumber, LocalDate = localDate, Offset = 0, PageSize = 100 });

            // ToList materialises the rows and FirstOrDefault picks the first. When no row matches
            // the date, the result is null rather than an exception.
            return data.Result.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Synchronous. Returns every battery aggregate stored for the serial number on the given
        /// local date, for example one row per battery Index. The list is empty when none exist.
        /// </summary>
        public List<ProductBatteryAggregateModel> GetProductBatteryAggregate(DateTime localTime, string serialNumber)
        {
            var data = this.dataHelper.QueryAsync<ProductBatteryAggregateModel>(@"SELECT [Id]
                                  ,[DateLocal]
                                  ,[SerialNumber]
                                  ,[Index]
                                  ,[DayMaxInputP]
                                  ,[DayMaxInputPTimestampUtc]
                                  ,[DayMaxInputPTimestampLocal]
                                  ,[DayMaxOutputP]
                                  ,[DayMaxOutputPTimestampUtc]
                                  ,[DayMaxOutputPTimestampLocal]
                                  ,HighestMinCellVoltageWhileIdle
                                FROM [dbo].[ProductBatteryAggregate]
                                    WHERE SerialNumber = @SerialNumber
                                    AND DateLocal = @LocalTime
                                    ORDER BY DateLocal DESC",
                new { SerialNumber = serialNumber, LocalTime = localTime, Offset = 0, PageSize = 100 });

            // Waits on the query through .Result and copies the rows into a new list that the
            // caller owns.
            return data.Result.ToList();
        }

        /// <summary>
        /// Gets the product daily cache.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="localDate">The local date.</param>
        /// <returns>The product daily cache.</returns>
        public async Task<ProductDailyCacheModel> GetProductDailyCacheAsync(string serialNumber, string localDate)
        {
            // The alias maps QuanotiaProductSn onto the model's SerialNumber property, because
            // Dapper matches columns to properties by name. localDate is passed as a string and
            // compared directly with the Date column, so it must use the same text format as the
            // stored dates.
            var data = await this.dataHelper.QueryAsync<ProductDailyCacheModel>(@"SELECT [QuanotiaProductSn] as SerialNumber
                                          ,[Date]
                                          ,[Time]
                                          ,[TotalConsumption]
                                          ,[TotalExport]
                                          ,[TotalImport]
                                          ,[TotalGeneration]
                                          ,[BatteryChargedkWh]
                                          ,[BatteryDischargedkWh]
                                      FROM [dbo].[ProductDailyCaches]
                                    WHERE QuanotiaProductSn = @SerialNumber
                                    AND Date = @LocalDate
                                    ORDER BY QuanotiaProductSn DESC", new
            {
                SerialNumber = serialNumber, LocalDate = localDate, Offset = 0, PageSize = 2
            }).ConfigureAwait(false);

            // Null when no row exists for that serial number and date. When rows exist, the first
            // one returned is used.
            return data?.FirstOrDefault();
        }

        public async Task<string> GetTimeZoneAsync(string serialNumber)
        {
            // Joins addresses to installations and keeps only installations with no end date, so
            // the result comes from the current installation of the product. The time zone id is
            // returned as stored, without being checked.
            var timeZoneIds = await dataHelper.QueryAsync<string>(@"SELECT TimeZoneId
                            FROM Addresses a
                            INNER JOIN QuanotiaProductInstallations i ON i.AddressId = A.Id
                            WHERE i.InstallationEndDate IS NULL
                            AND i.QuanotiaProductSn = @SerialNumber
                            ORDER BY i.InstallationEndDate DESC",
                 new
                 {
                     SerialNumber = serialNumber,
                     Offset = 0,
                     PageSize = 10000
                 }
               ).ConfigureAwait(false);

            // Null when the product has no open installation. If several open installations match,
            // the first row returned wins.
            return timeZoneIds.FirstOrDefault();
        }

        /// <summary>
        /// Returns one reference data item per device when one can be found. Each device is looked
        /// up in the cache first, and the devices missing from the cache are fetched in one stored
        /// procedure call. Those results are written back to the cache. The returned list puts the
        /// database results first and the cached ones after them.
        /// </summary>
        public async Task<List<BatchReferenceData>> GetBatchReferenceDataAsync(List<DeviceAndEdgeIds> deviceAndEdgeIds)
        {
            List<BatchReferenceData> batchReferenceDataResults = new List<BatchReferenceData>();

            // A null or empty input returns an empty list at once, with no cache reads, database
            // call or logging.
            if (deviceAndEdgeIds == null || deviceAndEdgeIds.Count == 0)
            {
                return batchReferenceDataResults;
            }

            // get candidate devices
            var candidateDevices = deviceAndEdgeIds.Select(x => x.DeviceId).Distinct().ToList();

            // get items from cache
            if (this.cache != null)
            {
                // candidateDevices is already distinct, so each device costs exactly one cache
                // read, done in sequence. The cache key comes from the same RepositoryCacheUtil
                // function that is used when results are stored below.
                foreach (var candidateDevice in candidateDevices.Distinct())
                {
                    var cachedResult = await this.cache.TryGetFromCacheAsync<BatchReferenceData>(RepositoryCacheUtil.GetBatchReferenceDataCacheKey(candidateDevice)).ConfigureAwait(false);
                    // A null result counts as a cache miss. The device then stays in the set of
                    // devices to fetch from the database.
                    if (cachedResult != null)
                    {
                        batchReferenceDataResults.Add(cachedResult);
                    }
                }
            }

            // Deferred LINQ: Except is evaluated again on each Count() and each enumeration.
            // batchReferenceDataResults does not change after this point, so every evaluation
            // gives the same set. Example: candidates A, B and C with only B cached give the
            // missed set A and C.
            var missedCachedDevices = candidateDevices.Except(batchReferenceDataResults.Select(x => x.DeviceId));

            // log batchreferencedata fetched from cache
            this.logger.TrackTrace($"{batchReferenceDataResults.Count} devices taken from cache from {candidateDevices.Count} candidates.  {string.Join(",",batchReferenceDataResults.Select(x => x.DeviceId))}");
            // The metric passes the same count as the value and as every aggregate field, so each
            // call records a single sample.
            this.logger.TrackMetric(new MetricTelemetry("Reference Data : Cached Items", batchReferenceDataResults.Count, batchReferenceDataResults.Count, batchReferenceDataResults.Count, batchReferenceDataResults.Count, batchReferenceDataResults.Count, new Dictionary<string, string>()));
            this.logger.TrackMetric(new MetricTelemetry("Reference Data : Missed Cached Items", missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), new Dictionary<string, string>()));

            var dbResults = new List<BatchReferenceData>();

            // The database step runs only when at least one device missed the cache. If every
            // device was cached, the method returns the cached items alone.
            if (missedCachedDevices.Count() > 0)
            {
                // The column order, DeviceId then EdgeId, must match the dbo.Devices table type.
                // Table-valued parameter columns are bound by position, not by name.
                DataTable devicesDataTable = new DataTable();
                devicesDataTable.Columns.Add("DeviceId", typeof(string));
                devicesDataTable.Columns.Add("EdgeId", typeof(string));

                foreach (var deviceId in missedCachedDevices.Distinct())
                {
                    // The EdgeId comes from the first input pair with this DeviceId. Example: the
                    // pairs (D1, E1) and (D1, E2) send D1 with E1 only.
                    var edgeId = deviceAndEdgeIds.FirstOrDefault(x => x.DeviceId == deviceId)?.EdgeId;

                    // A device with a null or empty EdgeId is left out of the table. It gets no
                    // database result, so it is missing from the returned list, yet it was still
                    // counted as a cache miss in the metrics above.
                    if (!string.IsNullOrEmpty(edgeId))
                    {
                        var newRow = devicesDataTable.NewRow();
                        newRow["DeviceId"] = deviceId;
                        newRow["EdgeId"] = edgeId;
                        devicesDataTable.Rows.Add(newRow);
                    }
                }

                var storedProcedure = "EXEC GetBatchProcessingData @Devices";

                // A single call sends every missed device as one table-valued parameter. Each
                // returned row is mapped onto BatchReferenceData by column name.
                IEnumerable<BatchReferenceData> data = await this.dataHelper.QueryAsync<BatchReferenceData>(storedProcedure, new
                {
                    Devices = devicesDataTable.AsTableValuedParameter("dbo.Devices")
                }).ConfigureAwait(false);

                dbResults = data.ToList();

                this.logger.TrackTrace($"{missedCachedDevices.Count()} devices queried from database  {string.Join(",", missedCachedDevices.ToArray())}");

                // Results are cached only when a cache was supplied. Devices the procedure did not
                // return are not cached, so the next call looks them up again.
                if (this.cache != null)
                {
                    // add to cache - expiry time configured
                    foreach (var dbResult in dbResults)
                    {
                        // Each result is stored under the key for its own DeviceId, with an
                        // absolute expiry measured from now. Example: a CacheExpiryTime of 15
                        // makes the entry expire 15 minutes after this write, however often it is
                        // read.
                        await this.cache.SetAsync(
                            RepositoryCacheUtil.GetBatchReferenceDataCacheKey(dbResult.DeviceId),
                            dbResult,
                            new DistributedCacheEntryOptions() { AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(this.configuration.CacheExpiryTime) }).ConfigureAwait(false);
                    }

                    // log batchreferencedata added to cache
                    this.logger.TrackTrace($"{dbResults.Count} devices added to cache for {this.configuration.CacheExpiryTime} minutes.  {string.Join(",",dbResults.Select(x=>x.DeviceId))}");
                    this.logger.TrackMetric(new MetricTelemetry("Reference Data : Added Cached Items", missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), missedCachedDevices.Count(), new Dictionary<string, string>()));
                }
            }

            // union db and cache sets
            dbResults.AddRange(batchReferenceDataResults);

            // return good results
            return dbResults;
        }

        /// <summary>
        /// Fetches product and battery aggregates for a batch of device and local date pairs in one
        /// stored procedure call. The procedure returns two result sets. The result pairs the
        /// battery list with the product list, in that order in the constructor.
        /// </summary>
        public async Task<AggregateModelDataResult> GetAggregateDataAsync(List<DeviceAndDateInfo> deviceAndDateInfo)
        {
            var productBatteryAggregates = new List<ProductBatteryAggregateModel>();
            var productAggregates = new List<ProductAggregateModel>();
            var results = new AggregateModelDataResult(productBatteryAggregates, productAggregates);

            // A null or empty input gives a result holding two empty lists, without touching the
            // database.
            if (deviceAndDateInfo == null || deviceAndDateInfo.Count == 0)
            {
                return new AggregateModelDataResult(productBatteryAggregates, productAggregates);
            }

            // The column order, DeviceId then DateLocal, must match the dbo.BatchAggregateInputV3
            // table type, because table-valued parameter columns are bound by position. Duplicate
            // pairs are passed through as they are.
            var input = new DataTable();
            input.Columns.Add("DeviceId", typeof(string));
            input.Columns.Add("DateLocal", typeof(DateTime));

            foreach (var row in deviceAndDateInfo)
            {
                var newRow = input.NewRow();
                newRow["DeviceId"] = row.DeviceId;
                newRow["DateLocal"] = row.DateLocal;
                input.Rows.Add(newRow);
            }

            string sql = "EXEC GetBatchAggregateDataV3 @BatchAggregateInput";

            // This using disposes the raw connection. The readers below must finish inside the
            // block, before the connection closes.
            using (var conn = this.dataHelper.GetConnection()
                                .Connection)
            {
                // The grid reader reads result sets strictly in order. The procedure must return
                // the battery aggregates first and the product aggregates second. Swapping them
                // would map the wrong columns onto each model.
                var multi = await conn.QueryMultipleAsync(sql, new
                {
                    BatchAggregateInput = input.AsTableValuedParameter("dbo.BatchAggregateInputV3")
                }).ConfigureAwait(false);

                // IsConsumed is true when no further result set remains. In that case the list
                // keeps its empty default instead of a read being attempted past the end.
                if (!multi.IsConsumed)
                {
                    // Passing true buffers the whole result set in memory before the next set is
                    // read. The next Read call needs the current set to be fully consumed first.
                    productBatteryAggregates = multi.Read<ProductBatteryAggregateModel>(true).ToList();
                }

                if (!multi.IsConsumed)
                {
                    productAggregates = multi.Read<ProductAggregateModel>(true).ToList();
                }
            }

            return new AggregateModelDataResult(productBatteryAggregates, productAggregates);
        }

        /// <summary>
        /// Builds the empty table for the dbo.ProductBatteryAggregateModelV3 table type. Its
        /// columns are bound by position, so this order must match the type, and it is the order
        /// UpdateAggregates writes the columns in.
        /// </summary>
        private static DataTable GetBatteryParameterTable()
        {
            var productBatteryAggregate = new System.Data.DataTable();

            productBatteryAggregate.Columns.Add(new System.Data.DataColumn("Id", typeof(System.Guid)));
            productBatteryAggregate.Columns.Add("DateLocal", typeof(System.DateTime));
            productBatteryAggregate.Columns.Add("SerialNumber", typeof(string));
            productBatteryAggregate.Columns.Add("Index", typeof(int));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxInputP", typeof(decimal)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxInputPTimestampUtc", typeof(System.DateTime)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxInputPTimestampLocal", typeof(System.DateTime)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxOutputP", typeof(decimal)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxOutputPTimestampUtc", typeof(System.DateTime)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("DayMaxOutputPTimestampLocal", typeof(System.DateTime)));
            productBatteryAggregate.Columns.Add(NullableDataColumn("HighestMinCellVoltageWhileIdle", typeof(decimal)));

            return productBatteryAggregate;
        }

        /// <summary>
        /// Creates a column that accepts DBNull.Value, which UpdateAggregates stores for each
        /// measurement the model has no value for.
        /// </summary>
        private static System.Data.DataColumn NullableDataColumn(string name, System.Type type)
        {
            var column = new System.Data.DataColumn(name, type) { AllowDBNull = true };
            return column;
        }

        /// <summary>
        /// Converts both aggregate lists into table-valued parameters and writes them in one call
        /// to UpdateAggregatesV3. A null list is treated as empty. The procedure is called even
        /// when both tables are empty.
        /// </summary>
        public async Task UpdateAggregates(List<ProductBatteryAggregateModel> batteryAggregates, List<ProductAggregateModel> productAggregates)
        {
            if (batteryAggregates == null)
            {
                batteryAggregates = new List<ProductBatteryAggregateModel>();
            }

            if (productAggregates == null)
            {
                productAggregates = new List<ProductAggregateModel>();
            }

            var productAggregateTable = GetProductAggregateParameterTable();
            var productBatteryAggregateTable = GetBatteryParameterTable();

            // Each battery row is built inside its own try block. A row that fails, for example
            // when a value does not fit its column type, is logged at Error level and left out of
            // the table. The other rows are still sent.
            foreach (var battery in batteryAggregates)
            {
                try
                {
                    var productRow = productBatteryAggregateTable.NewRow();

                    productRow["Id"] = battery.Id;
                    productRow["DateLocal"] = battery.DateLocal;
                    productRow["SerialNumber"] = battery.SerialNumber;
                    productRow["Index"] = battery.Index;
                    // The cast to object is needed because both branches of a conditional
                    // expression must share a type, and DBNull and decimal? have none. A missing
                    // value becomes DBNull.Value, so the column holds a database NULL.
                    productRow["DayMaxInputP"] = battery.DayMaxInputP.HasValue ? (object)battery.DayMaxInputP : DBNull.Value;
                    productRow["DayMaxInputPTimestampUtc"] = battery.DayMaxInputPTimestampUtc.HasValue ? (object)battery.DayMaxInputPTimestampUtc : DBNull.Value;
                    productRow["DayMaxInputPTimestampLocal"] = battery.DayMaxInputPTimestampLocal.HasValue ? (object)battery.DayMaxInputPTimestampLocal : DBNull.Value;
                    productRow["DayMaxOutputP"] = battery.DayMaxOutputP.HasValue ? (object)battery.DayMaxOutputP : DBNull.Value;
                    productRow["DayMaxOutputPTimestampUtc"] = battery.DayMaxOutputPTimestampUtc.HasValue ? (object)battery.DayMaxOutputPTimestampUtc : DBNull.Value;
                    productRow["DayMaxOutputPTimestampLocal"] = battery.DayMaxOutputPTimestampLocal.HasValue ? (object)battery.DayMaxOutputPTimestampLocal : DBNull.Value;
                    productRow["HighestMinCellVoltageWhileIdle"] = battery.HighestMinCellVoltageWhileIdle.HasValue ? (object)battery.HighestMinCellVoltageWhileIdle : DBNull.Value;

                    productBatteryAggregateTable.Rows.Add(productRow);
                }
                catch (Exception e)
                {
                    this.logger.TrackTrace("Failed to add battery Aggregate record. " + e.Message + ".", LogSeverityLevel.Error);
                }
            }

            // Product rows follow the same per-row rule as the batteries: a row that fails is
            // logged and skipped, and the rest still reach the procedure.
            foreach (var productAggregate in productAggregates)
            {
                try
                {
                    var productRow = productAggregateTable.NewRow();

                    // These four key columns are assigned directly. Every other column goes
                    // through UpdateNullable, which stores DBNull.Value when the model has no
                    // value.
                    productRow["Id"] = productAggregate.Id;
                    productRow["DateLocal"] = productAggregate.DateLocal;
                    productRow["SerialNumber"] = productAggregate.SerialNumber;
                    productRow["LastModifiedDateUtc"] = productAggregate.LastModifiedDateUtc;

                    // The compiler picks the UpdateNullable overload from the field's static type.
                    // Decimal fields use the decimal? overload, the *Calculated flags use the
                    // bool? overload and timestamps use the DateTime? overload.
                    UpdateNullable(productRow, "ACLoadDayMaxP", productAggregate.ACLoadDayMaxP);
                    UpdateNullable(productRow, "ACLoadDayMaxPTimestampLocal", productAggregate.ACLoadDayMaxPTimestampLocal);
                    UpdateNullable(productRow, "ACLoadDayMaxPTimestampUtc", productAggregate.ACLoadDayMaxPTimestampUtc);
                    UpdateNullable(productRow, "BackupLoadDayMaxP", productAggregate.BackupLoadDayMaxP);
                    UpdateNullable(productRow, "BackupLoadDayMaxPTimestampLocal", productAggregate.BackupLoadDayMaxPTimestampLocal);
                    UpdateNullable(productRow, "BackupLoadDayMaxPTimestampUtc", productAggregate.BackupLoadDayMaxPTimestampUtc);
                    UpdateNullable(productRow, "GridDayMaxInputP", productAggregate.GridDayMaxInputP);
                    UpdateNullable(productRow, "GridDayMaxInputPTimestampUtc", productAggregate.GridDayMaxInputPTimestampUtc);
                    UpdateNullable(productRow, "GridDayMaxInputPTimestampLocal", productAggregate.GridDayMaxInputPTimestampLocal);
                    UpdateNullable(productRow, "GridDayMaxOuputP", productAggregate.GridDayMaxOuputP);
                    UpdateNullable(productRow, "GridDayMaxOuputPTimestampUtc", productAggregate.GridDayMaxOuputPTimestampUtc);
                    UpdateNullable(productRow, "GridDayMaxOuputPTimestampLocal", productAggregate.GridDayMaxOuputPTimestampLocal);
                    UpdateNullable(productRow, "ETotalSell", productAggregate.ETotalSell);
                    UpdateNullable(productRow, "BandESellTimestampLocal", productAggregate.BandESellTimestampLocal);
                    UpdateNullable(productRow, "BandETimestampUtc", productAggregate.BandETimestampUtc);
                    UpdateNullable(productRow, "ETotalSellCalculated", productAggregate.ETotalSellCalculated);
                    UpdateNullable(productRow, "ETotalBuy", productAggregate.ETotalBuy);
                    UpdateNullable(productRow, "ETotalBuyCalculated", productAggregate.ETotalBuyCalculated);
                    UpdateNullable(productRow, "ETotalLoad", productAggregate.ETotalLoad);
                    UpdateNullable(productRow, "BandBTimestampUtc", productAggregate.BandBTimestampUtc);
                    UpdateNullable(productRow, "BandBTimestampLocal", productAggregate.BandBTimestampLocal);
                    UpdateNullable(productRow, "ETotalLoadCalculated", productAggregate.ETotalLoadCalculated);
                    UpdateNullable(productRow, "EPvTotal", productAggregate.EPvTotal);
                    UpdateNullable(productRow, "EPvTotalCalculated", productAggregate.EPvTotalCalculated);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxInputP", productAggregate.BatteryMeasurementsDayMaxInputP);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxInputPTimestampUtc", productAggregate.BatteryMeasurementsDayMaxInputPTimestampUtc);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxInputPTimestampLocal", productAggregate.BatteryMeasurementsDayMaxInputPTimestampLocal);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxOutputP", productAggregate.BatteryMeasurementsDayMaxOutputP);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxOutputPTimestampUtc", productAggregate.BatteryMeasurementsDayMaxOutputPTimestampUtc);
                    UpdateNullable(productRow, "BatteryMeasurementsDayMaxOutputPTimestampLocal", productAggregate.BatteryMeasurementsDayMaxOutputPTimestampLocal);
                    UpdateNullable(productRow, "EGridTotal", productAggregate.EGridTotal);
                    UpdateNullable(productRow, "EGridTotalCalculated", productAggregate.EGridTotalCalculated);
                    UpdateNullable(productRow, "ETotalSellForToday", productAggregate.ETotalSellForToday);
                    UpdateNullable(productRow, "ETotalBuyForToday", productAggregate.ETotalBuyForToday);
                    UpdateNullable(productRow, "BandBForTodayTimestampUtc", productAggregate.BandBForTodayTimestampUtc);
                    UpdateNullable(productRow, "BandBForTodayTimestampLocal", productAggregate.BandBForTodayTimestampLocal);
                    UpdateNullable(productRow, "ETotalLoadForToday", productAggregate.ETotalLoadForToday);
                    UpdateNullable(productRow, "EPvTotalForToday", productAggregate.EPvTotalForToday);
                    UpdateNullable(productRow, "EGridTotalForToday", productAggregate.EGridTotalForToday);
                    UpdateNullable(productRow, "BandEForTodayTimestampUtc", productAggregate.BandEForTodayTimestampUtc);
                    UpdateNullable(productRow, "BandEForTodayTimestampLocal", productAggregate.BandEForTodayTimestampLocal);
                    UpdateNullable(productRow, "ETotalBatteryCharge", productAggregate.ETotalBatteryCharge);
                    UpdateNullable(productRow, "ETotalBatteryChargeCalculated", productAggregate.ETotalBatteryChargeCalculated);
                    UpdateNullable(productRow, "ETotalBatteryChargeForToday", productAggregate.ETotalBatteryChargeForToday);
                    UpdateNullable(productRow, "ETotalBatteryDischarge", productAggregate.ETotalBatteryDischarge);
                    UpdateNullable(productRow, "ETotalBatteryDischargeCalculated", productAggregate.ETotalBatteryDischargeCalculated);
                    UpdateNullable(productRow, "ETotalBatteryDischargeForToday", productAggregate.ETotalBatteryDischargeForToday);

                    productAggregateTable.Rows.Add(productRow);
                }
                catch (Exception e)
                {
                    this.logger.TrackTrace("Failed to add product record. " + e.Message + ".", LogSeverityLevel.Error);
                }
            }

            var storedProcedure = "EXEC UpdateAggregatesV3 @ProductBatteryAggregateModel, @ProductAggregateModel";

            try
            {
                // Both tables go in one procedure call. The type names,
                // dbo.ProductBatteryAggregateModelV3 and dbo.ProductAggregateModel, must match the
                // table types the procedure declares for its two parameters.
                await this.dataHelper.ExecuteAsync(storedProcedure, new
                {
                    ProductBatteryAggregateModel = productBatteryAggregateTable.AsTableValuedParameter("dbo.ProductBatteryAggregateModelV3"),
                    ProductAggregateModel = productAggregateTable.AsTableValuedParameter("dbo.ProductAggregateModel")
                }).ConfigureAwait(false);
            }
            catch(Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the value when it is present and DBNull.Value when it is not. Example: an
        /// ETotalSell of 12.5 is stored as 12.5, and a null ETotalSell is stored as a database
        /// NULL.
        /// </summary>
        private static void UpdateNullable(DataRow dataRow, string columnName, decimal? fieldValue)
        {
            if (fieldValue != null)
            {
                dataRow[columnName] = fieldValue;
            }
            else
            {
                dataRow[columnName] = DBNull.Value;
            }
        }

        /// <summary>
        /// Same rule for the *Calculated flags. The column is typed bool, so a present flag is
        /// stored as true or false and a missing one as DBNull.Value.
        /// </summary>
        private static void UpdateNullable(DataRow dataRow, string columnName, bool? fieldValue)
        {
            if (fieldValue != null)
            {
                dataRow[columnName] = fieldValue;
            }
            else
            {
                dataRow[columnName] = DBNull.Value;
            }
        }

        /// <summary>
        /// Same rule for timestamps. A null DateTime? becomes DBNull.Value rather than
        /// DateTime.MinValue.
        /// </summary>
        private static void UpdateNullable(DataRow dataRow, string columnName, DateTime? fieldValue)
        {
            if (fieldValue != null)
            {
                dataRow[columnName] = fieldValue;
            }
            else
            {
                dataRow[columnName] = DBNull.Value;
            }
        }

        /// <summary>
        /// Builds the table for dbo.ProductAggregateModel. The column order and types must match
        /// that type. UpdateAggregates fills every column defined here.
        /// </summary>
        private static DataTable GetProductAggregateParameterTable()
        {
            var productAggregate = new DataTable();
            // If any Columns.Add throws, for example on a duplicate column name, the message is
            // written to the console and the table is returned with only the columns added before
            // the failure.
            try
            {
                // The first four columns are the row key and the modification time, which
                // UpdateAggregates sets on every row. The order that follows is the same as the
                // SQL column lists in CreateOrUpdateProductAggregate.
                productAggregate.Columns.Add("Id", typeof(Guid));
                productAggregate.Columns.Add("DateLocal", typeof(DateTime));
                productAggregate.Columns.Add("SerialNumber", typeof(string));
                productAggregate.Columns.Add("LastModifiedDateUtc", typeof(DateTime));

                productAggregate.Columns.Add(NullableDataColumn("ACLoadDayMaxP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ACLoadDayMaxPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("ACLoadDayMaxPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BackupLoadDayMaxP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BackupLoadDayMaxPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BackupLoadDayMaxPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxInputP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxInputPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxInputPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxOuputP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxOuputPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("GridDayMaxOuputPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalSell", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BandESellTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BandETimestampUtc", typeof(DateTime)));
                // The *Calculated columns are bool and sit right after the value they describe.
                // Because binding is by position, moving one of them would shift every later
                // column in the table type.
                productAggregate.Columns.Add(NullableDataColumn("ETotalSellCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBuy", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBuyCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalLoad", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BandBTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BandBTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalLoadCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("EPvTotal", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("EPvTotalCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxInputP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxInputPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxInputPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxOutputP", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxOutputPTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BatteryMeasurementsDayMaxOutputPTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("EGridTotal", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("EGridTotalCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalSellForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBuyForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BandBForTodayTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BandBForTodayTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalLoadForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("EPvTotalForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("EGridTotalForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("BandEForTodayTimestampUtc", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("BandEForTodayTimestampLocal", typeof(DateTime)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryCharge", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryChargeCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryChargeForToday", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryDischarge", typeof(decimal)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryDischargeCalculated", typeof(bool)));
                productAggregate.Columns.Add(NullableDataColumn("ETotalBatteryDischargeForToday", typeof(decimal)));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return productAggregate;
        }

        /// <summary>
        /// Sends the latest product status rows and the daily cache rows to UpdateSystemStatus as
        /// two table-valued parameters in a single call. Both lists are enumerated directly, so
        /// neither may be null. Empty lists are sent as empty tables.
        /// </summary>
        public async Task UpdateProduct(List<ProductModel> products, List<ProductDailyCacheModel> productDailyCaches)
        {
            var productTable = new System.Data.DataTable();

            // The columns are bound by position to the dbo.Products table type, so this order must
            // match that type.
            productTable.Columns.Add("SerialNumber", typeof(string));
            productTable.Columns.Add("LatestSystemStatus", typeof(string));
            productTable.Columns.Add("LastSystemStatusReceived", typeof(DateTime));
            productTable.Columns.Add("HubPartitionKey", typeof(string));
            productTable.Columns.Add("HubSequenceNumber", typeof(long));
            productTable.Columns.Add("HubEnqueuedTimeUtc", typeof(DateTime));


            foreach (var product in products)
            {
                var productRow = productTable.NewRow();

                productRow["SerialNumber"] = product.SerialNumber;
                productRow["LatestSystemStatus"] = product.LatestSystemStatus;
                productRow["LastSystemStatusReceived"] = product.LastSystemStatusReceived;

                // A new DataRow starts with DBNull.Value in every column. An optional hub field
                // that is skipped here is therefore sent as NULL. Example: a product without a
                // HubSequenceNumber reaches the procedure with that column NULL.
                if (product.HubPartitionKey != null)
                {
                    productRow["HubPartitionKey"] = product.HubPartitionKey;
                }

                if (product.HubSequenceNumber.HasValue)
                {
                    productRow["HubSequenceNumber"] = product.HubSequenceNumber;
                }

                if (product.HubEnqueuedTimeUtc.HasValue)
                {
                    productRow["HubEnqueuedTimeUtc"] = product.HubEnqueuedTimeUtc;
                }

                productTable.Rows.Add(productRow);
            }

            var dailyCacheTable = new System.Data.DataTable();

            // The columns are bound by position to the dbo.DailyCache table type. Date is a string
            // here, which matches the text comparison in GetProductDailyCacheAsync.
            dailyCacheTable.Columns.Add("SerialNumber", typeof(string));
            dailyCacheTable.Columns.Add("Date", typeof(string));
            dailyCacheTable.Columns.Add("Time", typeof(DateTime));
            dailyCacheTable.Columns.Add("TotalConsumption", typeof(double));
            dailyCacheTable.Columns.Add("TotalExport", typeof(double));
            dailyCacheTable.Columns.Add("TotalImport", typeof(double));
            dailyCacheTable.Columns.Add("TotalGeneration", typeof(double));
            dailyCacheTable.Columns.Add("BatteryChargedkWh", typeof(double));
            dailyCacheTable.Columns.Add("BatteryDischargedkWh", typeof(double));

            foreach (var dailyCache in productDailyCaches)
            {
                var cacheRow = dailyCacheTable.NewRow();

                cacheRow["SerialNumber"] = dailyCache.SerialNumber;
                cacheRow["Date"] = dailyCache.Date;
                cacheRow["Time"] = dailyCache.Time;
                // The four totals are copied directly into their double columns. Only the battery
                // energy values below are optional.
                cacheRow["TotalConsumption"] = dailyCache.TotalConsumption;
                cacheRow["TotalExport"] = dailyCache.TotalExport;
                cacheRow["TotalImport"] = dailyCache.TotalImport;
                cacheRow["TotalGeneration"] = dailyCache.TotalGeneration;

                // A battery charge or discharge value that is absent is left as the row's default
                // DBNull.Value, so the procedure receives NULL rather than zero.
                if (dailyCache.BatteryChargedkWh.HasValue)
                {
                    cacheRow["BatteryChargedkWh"] = dailyCache.BatteryChargedkWh;
                }

                if (dailyCache.BatteryDischargedkWh.HasValue)
                {
                    cacheRow["BatteryDischargedkWh"] = dailyCache.BatteryDischargedkWh;
                }

                dailyCacheTable.Rows.Add(cacheRow);
            }

            // The EXEC lists @Cache before @Product. The anonymous object below binds each
            // parameter by name, and each must be given the table type the procedure declares.
            string storedProcedure = "EXEC UpdateSystemStatus @Cache, @Product";

            await this.dataHelper.ExecuteAsync(storedProcedure, new
            {
                Cache = dailyCacheTable.AsTableValuedParameter("dbo.DailyCache"),
                Product = productTable.AsTableValuedParameter("dbo.Products")
            }).ConfigureAwait(false);
        }
    }
}
