/*
 * Reads and upserts per-device processing settings in the QuanotiaProductProcessingConfiguration
 * table using Dapper SQL. Reads go through DataHelper.QueryAsync, either for one serial number or
 * for device twin ids that are mapped to serial numbers through the Device table. Writes take a
 * connection from DataHelper and run a single batch that updates the row if it exists and inserts
 * it otherwise. The methods share no state beyond the DataHelper and the optional cache given at
 * construction, so they can be called in any order.
 */
using Dapper;
using Microsoft.Extensions.Caching.Distributed;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Reads and upserts rows of QuanotiaProductProcessingConfiguration, which is keyed by device
    /// serial number.
    /// </summary>
    public class ProductProcessingRepository : IProductProcessingRepository
    {
        private readonly IRbLogger logger;
        private readonly DataHelper dataHelper;
        private readonly IDistributedCache cache;

        /// <summary>
        /// Both convenience constructors build a DataHelper from a connection string and pass it to
        /// the main constructor, which does the null checks.
        /// </summary>
        public ProductProcessingRepository(IRbLogger logger, ProductDbConnectionStringProvider provider, IDistributedCache cache = null) :
            this(logger, new DataHelper(logger, provider.ConnectionString), cache)
        {
        }

        public ProductProcessingRepository(IRbLogger logger, string productDbConnectionString, IDistributedCache cache = null) :
            this(logger, new DataHelper(logger, productDbConnectionString), cache)
        {
        }

        public ProductProcessingRepository(IRbLogger logger, DataHelper dataHelper, IDistributedCache cache = null)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
            // The cache is optional; a null value is accepted and stored as is.
            this.cache = cache;
        }

        public async Task<ProductProcessingConfiguration> GetProductProcessingConfigurationAsync(string serialNumber)
        {
            var data = await dataHelper.QueryAsync<ProductProcessingConfiguration>(@"
                SELECT 
                    pc.SerialNumber, 
                    pc.FlipBuySellValues,
                    pc.HasHighPrecisionMeter,
                    pc.SaveDeviceTelemetry
                FROM dbo.QuanotiaProductProcessingConfiguration pc
                WHERE pc.SerialNumber = @SerialNumber
                ORDER BY pc.SerialNumber",
                new { SerialNumber = serialNumber, Offset = 0, PageSize = 100000 })
                .ConfigureAwait(false);

            // Returns null when the query yields no rows or a null sequence; if several rows
            // match, the first one is taken.
            return data?.FirstOrDefault();
        }

        /// <summary>
        /// The keys of the result are serial numbers, not the device ids passed in, so callers must
        /// map device ids to serials through their own data.
        /// </summary>
        public async Task<Dictionary<string, ProductProcessingConfiguration>> GetProductProcessingConfigurationAsync(List<string> deviceIds)
        {
            // Dapper expands the list bound to @Deviceids into one parameter per element for the
            // IN clause.
            var data = await dataHelper.QueryAsync<ProductProcessingConfiguration>(@"
                SELECT 
                    pc.SerialNumber, 
                    pc.FlipBuySellValues,
                    pc.HasHighPrecisionMeter,
                    pc.SaveDeviceTelemetry
                FROM [dbo].[Device] d
                INNER JOIN [dbo].[QuanotiaProductProcessingConfiguration] pc
	                ON pc.SerialNumber = d.SerialNumber 
                WHERE d.DeviceTwinId IN @Deviceids
                ORDER BY pc.SerialNumber",
                new { Deviceids = deviceIds, Offset = 0, PageSize = 100000 })
                .ConfigureAwait(false);

            // Grouping keeps the first row per serial number, so ToDictionary cannot hit duplicate
            // keys when the join returns the same configuration for several devices; null serials
            // cannot occur because the join on equality drops them.
            return data?.GroupBy(c => c.SerialNumber)?.ToDictionary(x => x.Key, x => x.First());
        }

        /// <summary>
        /// A null meterState writes NULL to HasHighPrecisionMeter; a new row gets only the serial
        /// number and this column, and the other columns take their table defaults.
        /// </summary>
        public async Task SetHasPrecisionMeter(string serialNumber, bool? meterState)
        {
            using (var connection = dataHelper.GetConnection())
            {
                var rowsAffected = await connection.Connection.ExecuteAsync(@"
                    IF EXISTS( SELECT 1 FROM [QuanotiaProductProcessingConfiguration] WHERE SerialNumber = @SerialNumber )
	                BEGIN		
		                UPDATE [dbo].[QuanotiaProductProcessingConfiguration]
		                SET		HasHighPrecisionMeter = @MeterState
                        WHERE	SerialNumber = @SerialNumber         
	                END
                ELSE
	                BEGIN		
		                INSERT INTO [dbo].[QuanotiaProductProcessingConfiguration] (SerialNumber, HasHighPrecisionMeter)
		                VALUES (@SerialNumber, @MeterState)
	                END",
                    new { MeterState = meterState, SerialNumber = serialNumber }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Add new product processing configuration
        /// </summary>
        public async Task AddNewProductConfiguration(ProductProcessingConfiguration config)
        {
            using (var connection = dataHelper.GetConnection())
            {
                // The anonymous member config.SerialNumber keeps the name SerialNumber, which is
                // what binds it to @SerialNumber.
                var rowsAffected = await connection.Connection.ExecuteAsync(@"
                    IF EXISTS( SELECT 1 FROM [QuanotiaProductProcessingConfiguration] WHERE SerialNumber = @SerialNumber )
	                BEGIN		
		                UPDATE [dbo].[QuanotiaProductProcessingConfiguration]
		                SET		FlipBuySellValues = @FlipBuySell, 
				                HasHighPrecisionMeter = @MeterState
                        WHERE	SerialNumber = @SerialNumber         
	                END
                ELSE
	                BEGIN		
		                INSERT INTO [dbo].[QuanotiaProductProcessingConfiguration] (SerialNumber, FlipBuySellValues, HasHighPrecisionMeter)
		                VALUES (@SerialNumber, @FlipBuySell, @MeterState)
	                END",
                    new { config.SerialNumber, FlipBuySell = config.FlipBuySellValues, MeterState = config.HasHighPrecisionMeter }).ConfigureAwait(false);
            }
        }
    }
}
