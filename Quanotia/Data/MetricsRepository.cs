/*
 * Refreshes and reads device telemetry health metrics in the product database through a shared
 * DataHelper. Two methods run stored procedures on a connection they open and dispose themselves,
 * and the remaining reads go through DataHelper query helpers and are copied into lists.
 * QueryMetricsAsync runs FillMetric before reading the Metric table, so the read comes after that
 * procedure has run. All three constructors end in the one that takes a DataHelper, which rejects
 * null arguments.
 */
using Dapper;
using Quanotia.Contracts.Product;
using System;
using System.Linq;
using System.Threading.Tasks;
using Quanotia.Contracts.Metrics;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using System.Collections.Generic;

namespace Quanotia.Data
{
    public class MetricsRepository : IMetricsRepository
    {
        private readonly IRbLogger logger;

        private readonly DataHelper dataHelper;

        /// <summary>
        /// Builds a DataHelper from the provider's connection string and hands it on to the
        /// constructor that checks for nulls.
        /// </summary>
        public MetricsRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider) : this(rbLogger, new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        public MetricsRepository(IRbLogger logger, string productDbConnectionString) : this(logger, new DataHelper(logger, productDbConnectionString))
        {
        }

        public MetricsRepository(IRbLogger logger, DataHelper dataHelper)
        {
            // Both dependencies are required, and a null one throws ArgumentNullException at
            // construction rather than failing later on first use.
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        /// <summary>
        /// Runs the FillMetricsTelemetryEnhanced stored procedure and returns nothing to the
        /// caller.
        /// </summary>
        public async Task ExecuteHealthMetricsAsync()
        {
            // The using block disposes the wrapper when the call finishes, including when the
            // procedure throws.
            using (var connection = dataHelper.GetConnection())
            {
                // Dapper turns each property name into a stored procedure parameter of the same
                // name, and all three batch sizes are fixed at 4.
                object parameters = new
                {
                    SerialNumbersBatchSize = 4,
                    DataMedianBatchSize = 4,
                    MetricRollupBatchSize = 4
                };

                // ExecuteAsync returns an affected-row count, which is discarded.
                var _ = await connection.Connection.ExecuteAsync("FillMetricsTelemetryEnhanced",
                        parameters,
                        commandType: System.Data.CommandType.StoredProcedure)
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// pageIndex and pageSize are passed to the DataHelper paging overload, and rows are
        /// ordered newest telemetry first.
        /// </summary>
        public async Task<List<MetricsTelemetryModel>> QueryHealthMetricsAsync(int pageIndex, int pageSize)
        {
            var data = await dataHelper.QueryAsync<MetricsTelemetryModel>(@"
                SELECT 
                    SerialNumber, 
                    LastTelemetryUtc, 
                    MinutesSinceLastTelemetry, 
                    IncidentsForRb, 
                    IncidentsForInstaller, 
                    IncidentsForHomeUser, 
                    UnhealthyAtUtcRb, 
                    UnhealthyAtUtcInstaller, 
                    UnhealthyAtUtcHomeUser
                FROM MetricsTelemetry
                ORDER BY LastTelemetryUtc DESC", pageIndex, pageSize).ConfigureAwait(false);

            return data.ToList();
        }

        public async Task<List<LastOnlineModel>> QueryMetricsOnlineAsync(string userId)
        {
            var data = await dataHelper.QueryAsync<LastOnlineModel>(@"
                SELECT 
                    mt.SerialNumber, mt.LastTelemetryUtc, mt.MinutesSinceLastTelemetry,
	                CASE WHEN mt.MinutesSinceLastTelemetry <= 10
		                THEN 1
		                ELSE 0
	                END AS Online
                FROM dbo.MetricsTelemetry mt
	                INNER JOIN dbo.AllowedSerialNumbers(@UserId) asn ON asn.SerialNumber = mt.SerialNumber
                ORDER BY mt.SerialNumber
                OFFSET @Offset ROWS FETCH NEXT @PageSize ROWS ONLY", new { UserId = userId, Offset = 0, PageSize = 100_000 })
                .ConfigureAwait(false);

            return data.ToList();
        }

        /// <summary>
        /// Uses the same Online rule as QueryMetricsOnlineAsync but filters by one serial number
        /// with no per-user join. The list is empty when no row matches.
        /// </summary>
        public async Task<List<LastOnlineModel>> QueryMetricsOnlineForSerialNumberAsync(string serialNumber)
        {
            var data = await dataHelper.QueryAsync<LastOnlineModel>(@"
                SELECT 
                    mt.SerialNumber, 
                    mt.LastTelemetryUtc, 
                    mt.MinutesSinceLastTelemetry,
	                CASE WHEN mt.MinutesSinceLastTelemetry <= 10
		                THEN 1
		                ELSE 0
	                END AS Online
                FROM dbo.MetricsTelemetry mt
                WHERE mt.SerialNumber=@SerialNumber
                ORDER BY mt.SerialNumber
                OFFSET @Offset ROWS FETCH NEXT @PageSize ROWS ONLY", new { SerialNumber = serialNumber, Offset = 0, PageSize = 100_000 })
                .ConfigureAwait(false);

            return data.ToList();
        }

        /// <summary>
        /// QueryAllAsync reads the whole ErrorMapping table without paging.
        /// </summary>
        public async Task<List<ErrorMappingModel>> GetAllErrorMappingsAsync()
        {
            var data = await dataHelper.QueryAllAsync<ErrorMappingModel>(@"SELECT Id, LevelRb, LevelInstaller, LevelHomeUser
                                 FROM ErrorMapping").ConfigureAwait(false);

            return data.ToList();
        }

        public async Task<List<MetricTelemetry>> QueryMetricsAsync()
        {
            using (var connection = dataHelper.GetConnection())
            {
                // Runs FillMetric on this connection before the read below.
                var _ = await connection.Connection.ExecuteAsync("FillMetric",
                                commandType: System.Data.CommandType.StoredProcedure)
                    .ConfigureAwait(false);

                // The read goes through dataHelper rather than through the connection opened
                // above.
                var data = await dataHelper.QueryAllAsync<MetricTelemetry>(@"SELECT Name,Count,Sum,Min,Max,StandardDeviation
                                 FROM Metric").ConfigureAwait(false);

                return data.ToList();
            }
        }
    }
}
