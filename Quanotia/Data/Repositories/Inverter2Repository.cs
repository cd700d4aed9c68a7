/*
 * Registers a new product serial number for an owner, together with its configuration rows.
 * CreateProductTrustedAsync first queries for the serial and refuses duplicates. It then inserts
 * one product row and five configuration rows inside a single TransactionScope. The scope is
 * completed only when both inserts report the expected row counts. The public constructor builds a
 * DataHelper from the injected connection string, while the second constructor accepts a ready
 * DataHelper.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.Logging;
using Quanotia.Exceptions;
using Quanotia.Extensions.Logging;
using Quanotia.Data.Exceptions;
using System.Transactions;


namespace Quanotia.Data.Repositories
{
  public class Inverter2Repository : IInverter2Repository
  {
    private readonly ILogger<Inverter2Repository> logger;
    private readonly DataHelper dataHelper;

    public Inverter2Repository(
      ILogger<Inverter2Repository> logger,
      IRbLogger rbLogger,
      ProductDbConnectionStringProvider connectionStringProvider)
      : this(
        logger,
        new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
    {
    }

    public Inverter2Repository(
      ILogger<Inverter2Repository> logger,
      DataHelper dataHelper)
    {
      // Both dependencies are required, so a null argument fails here at construction rather than
      // later at the first query.
      this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
      this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
    }

    // ReSharper disable once CyclomaticComplexity

    public async Task CreateProductTrustedAsync(
      string ownerId,
      string serialNumber)
    {
      // An empty serial number is rejected with ArgumentNullException as well. ownerId is not
      // checked and is passed on as given.
      if (String.IsNullOrEmpty(serialNumber)) { throw new ArgumentNullException(nameof(serialNumber)); }

      // The existence check runs before the TransactionScope is opened, so it is not part of the
      // insert transaction.
      var row = await dataHelper.QueryAsync<string>(@"
                    SELECT QuanotiaProductSN
                    FROM QuanotiaProducts
                    WHERE QuanotiaProductSN = @SerialNumber
                    ORDER BY QuanotiaProductSN
                    ",
        new { SerialNumber = serialNumber })
        .ConfigureAwait(false);

      // Any returned row means the serial number is already registered, so nothing is inserted.
      if (row.Any())
      {
        throw new Quanotia.Exceptions.RbInvalidOperationException($"'{serialNumber}' already exists");
      }

      // TransactionScopeAsyncFlowOption.Enabled lets the ambient transaction follow the awaits
      // below. Without it, the scope would not flow across the await continuations.
      using (var ts = new TransactionScope(TransactionScopeAsyncFlowOption.Enabled))
      using (var connection = dataHelper.GetConnection())
      {
        string query;

        #region Insert QuanotiaProduct

        {
          // The product starts active (IsActive 1) with QuanotiaProductType 0.
          query = @"
                    INSERT INTO [dbo].[QuanotiaProducts] 
                        ([QuanotiaProductSN],[IsActive],[ProductOwnerId], [QuanotiaProductType])
                    VALUES 
                        (@SerialNumber, 1, @ProductOwnerId, 0);
                    ";
          var numberOfUpdatedRows = await connection.Connection.ExecuteAsync(
              query,
              new { SerialNumber = serialNumber, ProductOwnerId = ownerId })
            .ConfigureAwait(false);

          if (numberOfUpdatedRows != 1)
          {
            this.logger.LogError(
              "{method}: unexpected number of rows from insert: {numberOfUpdatedRows}.",
              nameof(CreateProductTrustedAsync),
              numberOfUpdatedRows);

            throw new RbDbException($"{nameof(CreateProductTrustedAsync)}: unexpected number of rows from insert: {numberOfUpdatedRows}.");
          }

        }

        #endregion

        #region Insert 5 rows for Configurations

        {
          query = @"
                    INSERT INTO [dbo].[Configurations] 
                        ([QuanotiaProductSn],[ConfigurationType],[Configurations],[ModifiedDateTime],[ConfigurationsOnDevice],[LastModifiedById])
                    VALUES
                        (@SerialNumber,@ConfigurationType,'{}', GETDATE(),'{}', @LastModifiedById)
                    ";
          // Dapper runs the command once for each element and sums the affected rows. Here that
          // gives ConfigurationType 0, 1, 2, 3 and 4, each with empty JSON '{}' for both
          // configuration columns.
          var insertData = Enumerable.Range(0, 5).Select(c => new {
            SerialNumber = serialNumber,
            ConfigurationType = c,
            LastModifiedById = ownerId
          });
          var numberOfUpdatedRows = await connection.Connection.ExecuteAsync(
              query, insertData)
            .ConfigureAwait(false);

          // Five single-row inserts should affect exactly 5 rows, and any other total is treated
          // as a database error.
          if (numberOfUpdatedRows != 5)
          {
            this.logger.LogError(
              "{method}: unexpected number of rows from insert: {numberOfUpdatedRows}.",
              nameof(CreateProductTrustedAsync),
              numberOfUpdatedRows);

            throw new RbDbException($"{nameof(CreateProductTrustedAsync)}: unexpected number of rows from insert: {numberOfUpdatedRows}.");
          }

        }
        #endregion

        // Reached only when both inserts succeed. If an exception is thrown before this line,
        // disposing the scope rolls back the enlisted work.
        ts.Complete();
      }
    }



  }
}
