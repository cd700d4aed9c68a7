/*
 * Reads app version, banner and product forecast report data from SQL Server tables, and updates
 * the feedback on a report, all through one DataHelper built from a connection string. Each method
 * packs its inputs into an anonymous object whose property names match the @-parameters in its
 * SQL. Single-row reads pick either the newest row, using TOP 1 with a descending time sort, or
 * the row with a matching key. The banner read returns raw JSON, which is deserialized with a
 * private converter for LocalDateTime. The feedback update builds its SET list from whichever
 * inputs are non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NodaTime;
using NodaTime.Text;

namespace Quanotia.Data.Repositories
{
  using Dapper;
  using Models;
  using Quanotia.Contracts.Api.AppDashboard;

  /// <summary>
  /// No state is held beyond the two injected dependencies, which are set once in the constructor
  /// and never reassigned.
  /// </summary>
  public class NewFmsDbRepository : INewFmsDbRepository
  {
    private readonly IRbLogger rbLogger;
    private readonly DataHelper dataHelper;

    /// <summary>
    /// Reads the provider's ConnectionString before chaining to the constructor below, so the
    /// provider itself must not be null; the chained constructor's checks cannot catch that case.
    /// </summary>
    public NewFmsDbRepository(
      IRbLogger rbLogger,
      NewFmsDbConnectionStringProvider connectionStringProvider)
      : this(rbLogger, new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
    { }

    /// <summary>
    /// Both arguments are required, and the null checks fail at construction rather than at the
    /// first query.
    /// </summary>
    public NewFmsDbRepository(
      IRbLogger rbLogger,
      DataHelper dataHelper)
    {
      this.rbLogger = rbLogger ?? throw new ArgumentNullException(nameof(rbLogger));
      this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
    }

    /// <summary>
    /// Returns null when no Effective row exists for the product and OS pair. Each column is
    /// aliased to its own name, so the result columns line up with the AppVersionManagerDto
    /// properties they fill.
    /// </summary>
    public Task<AppVersionManagerDto?> GetAppVersionAsync(string product, string osType, CancellationToken cancellationToken)
    {
      // Only rows marked "Effective" are considered; among them the most recently created wins.
      var parameters = new
      {
        Product = product,
        OsType = osType,
        VersionStatus = "Effective",
      };

      return this.dataHelper.QuerySingleOrDefaultAsync<AppVersionManagerDto>(@"
                                                 SELECT TOP 1
                                                     [Version] AS [Version],
                                                     [ReleaseNotes] AS [ReleaseNotes],
                                                     [DownloadUrl] AS [DownloadUrl],
                                                     [UpgradeMethod] AS [UpgradeMethod]
                                                 FROM
                                                     [dbo].[AppVersionManagement]
                                                 WHERE
                                                     [Product] = @Product
                                                     AND [OsType] = @OsType
                                                     AND [VersionStatus] = @VersionStatus
                                                 ORDER BY
                                                     [CreateTime] DESC
                                 ", parameters, cancellationToken);
    }

    public async Task<AppDashboardBannersDto?> GetBannersAsync(CancellationToken cancellationToken)
    {
      // Both filter values are fixed here, so callers cannot ask for a different banner type or
      // status.
      var parameters = new
      {
        Type = 1,
        Status = 1
      };

      // Takes the newest enabled row of type 1; the JSON in Content is deserialized below.
      var content = await this.dataHelper.QuerySingleOrDefaultAsync<string>(@"
                select top 1 [Content] as [Content]
                from [dbo].[CmsConfig]
                where [Type] = @Type
                and [Status] = @Status
                order by [CreatedAt] desc
            ", parameters, cancellationToken);

      // No matching row yields null rather than an empty banner set.
      if (content == null)
      {
        return null;
      }

      // Dates inside the banner JSON are plain "yyyy-MM-dd HH:mm:ss" strings with no offset, which
      // the default serializer cannot map to LocalDateTime.
      var settings = new JsonSerializerSettings
      {
        Converters = { new LocalDateTimeConverter() }
      };
      // A malformed LocalDateTime anywhere in the JSON throws JsonSerializationException, so one
      // bad date fails the whole call rather than skipping a banner. A stored JSON literal null
      // deserializes to null, just like a missing row.
      var banners = JsonConvert.DeserializeObject<AppDashboardBannersDto>(content, settings);
      return banners;
    }

    /// <summary>
    /// Reads and writes LocalDateTime as "yyyy-MM-dd HH:mm:ss" in invariant culture, for example
    /// "2024-03-05 14:30:00".
    /// </summary>
    private class LocalDateTimeConverter : JsonConverter<LocalDateTime>
    {
      /// <summary>
      /// NodaTime patterns are immutable, so a single static instance is shared by every read and
      /// write across all deserializations.
      /// </summary>
      private static readonly LocalDateTimePattern Pattern = LocalDateTimePattern.CreateWithInvariantCulture("yyyy-MM-dd HH:mm:ss");
      /// <summary>
      /// Pattern.Parse reports failure through result.Success instead of throwing, which lets both
      /// failure paths reach the same throw below. For example, a value that puts a 'T' between the
      /// date and the time fails to match and is rejected, even though it is a common ISO form.
      /// </summary>
      public override LocalDateTime ReadJson(JsonReader reader, Type objectType, LocalDateTime existingValue, bool hasExistingValue, JsonSerializer serializer)
      {
        if (reader.TokenType == JsonToken.String)
        {
          var result = Pattern.Parse(reader.Value.ToString());
          if (result.Success)
          {
            return result.Value;
          }
        }
        // Non-string tokens such as null or numbers, and strings that do not match the pattern,
        // all throw.
        throw new JsonSerializationException($"Invalid LocalDateTime format: {reader.Value}");
      }

      /// <summary>
      /// Writes the same fixed format that ReadJson accepts, so whole-second values read back
      /// unchanged; the pattern has no fractional-second part.
      /// </summary>
      public override void WriteJson(JsonWriter writer, LocalDateTime value, JsonSerializer serializer)
      {
        writer.WriteValue(Pattern.Format(value));
      }
    }

    /// <summary>
    /// siteId and productOwnerId must both match, so a report for the same site under another owner
    /// is never returned here.
    /// </summary>
    public Task<ProductForecastHistoryReportDto?> GetLatestProductForecastReportAsync(
      string siteId,
      string productOwnerId,
      CancellationToken cancellationToken)
    {
      var parameters = new
      {
        SiteId = siteId,
        ProductOwnerId = productOwnerId,
      };

      // Returns only the newest report for the site and owner, or null when there is none.
      return this.dataHelper.QuerySingleOrDefaultAsync<ProductForecastHistoryReportDto>(@"
                SELECT TOP 1
                    [Id] AS [Id],
                    [QuanotiaProductSn] AS [QuanotiaProductSn],
                    [ProductOwnerId] AS [ProductOwnerId],
                    [Date] AS [Date],
                    [ForecastGeneration] AS [ForecastGeneration],
                    [RealGeneration] AS [RealGeneration],
                    [TomorrowForecastGeneration] AS [TomorrowForecastGeneration],
                    [AccuracyRate] AS [AccuracyRate],
                    [FeedbackType] AS [FeedbackType],
                    [FeedbackContent] AS [FeedbackContent],
                    [CreatedAt] AS [CreatedAt],
                    [SiteId] AS [SiteId]
                FROM [dbo].[ProductForecastHistoryReport]
                WHERE [SiteId] = @SiteId
                  AND [ProductOwnerId] = @ProductOwnerId
                ORDER BY [CreatedAt] DESC
            ", parameters, cancellationToken);
    }

    /// <summary>
    /// Filters on Id alone, with no site or owner condition, and returns null when no row has that
    /// Id.
    /// </summary>
    public Task<ProductForecastHistoryReportDto?> GetProductForecastReportByIdAsync(Guid id, CancellationToken cancellationToken)
    {
      var parameters = new
      {
        Id = id,
      };

      return this.dataHelper.QuerySingleOrDefaultAsync<ProductForecastHistoryReportDto>(@"
                SELECT 
                    [Id] AS [Id],
                    [QuanotiaProductSn] AS [QuanotiaProductSn],
                    [ProductOwnerId] AS [ProductOwnerId],
                    [Date] AS [Date],
                    [ForecastGeneration] AS [ForecastGeneration],
                    [RealGeneration] AS [RealGeneration],
                    [TomorrowForecastGeneration] AS [TomorrowForecastGeneration],
                    [AccuracyRate] AS [AccuracyRate],
                    [FeedbackType] AS [FeedbackType],
                    [FeedbackContent] AS [FeedbackContent],
                    [CreatedAt] AS [CreatedAt],
                    [SiteId] AS [SiteId]
                FROM [dbo].[ProductForecastHistoryReport]
                WHERE [Id] = @Id
            ", parameters, cancellationToken);
    }

    public async Task UpdateProductForecastReportFeedbackAsync(
      Guid id,
      int? feedbackType,
      string? feedbackContent,
      CancellationToken cancellationToken)
    {
      // At least one field must be provided
      if (!feedbackType.HasValue && feedbackContent == null)
      {
        // With nothing to set the UPDATE would be invalid SQL, so the call returns without
        // touching the database.
        return;
      }

      // Build dynamic SET clause
      var setClauses = new List<string>();
      if (feedbackType.HasValue)
      {
        setClauses.Add("[FeedbackType] = @FeedbackType");
      }
      if (feedbackContent != null)
      {
        setClauses.Add("[FeedbackContent] = @FeedbackContent");
      }

      var setSql = string.Join(", ", setClauses);
      // Only the fixed column fragments above are placed into the interpolated text, while caller
      // values reach the SQL through the parameter object.
      var query = $"UPDATE [dbo].[ProductForecastHistoryReport] SET {setSql} WHERE [Id] = @Id";

      var parameters = new
      {
        Id = id,
        FeedbackType = feedbackType,
        FeedbackContent = feedbackContent,
      };

      // An unknown Id updates no rows and raises no error here.
      await this.dataHelper.ExecuteAsync(query, parameters, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Results are filtered by both site and owner and sorted by CreatedAt descending, so page 0
    /// holds the newest reports.
    /// </summary>
    public async Task<IReadOnlyList<ProductForecastHistoryReportDto>> GetProductForecastReportsAsync(
      string siteId,
      string productOwnerId,
      int page,
      int pageSize,
      CancellationToken cancellationToken)
    {
      // Page is zero-based: page 2 with pageSize 10 gives Offset 20. The product page * pageSize
      // can overflow int for large inputs.
      var parameters = new
      {
        SiteId = siteId,
        ProductOwnerId = productOwnerId,
        Offset = page * pageSize,
        PageSize = pageSize,
      };

      // DataHelper appends the paging clause for Offset and PageSize, so one page of matching rows
      // comes back, newest first.
      var rows = await this.dataHelper.QueryAsync<ProductForecastHistoryReportDto>(@"
                SELECT 
                    [Id] AS [Id],
                    [QuanotiaProductSn] AS [QuanotiaProductSn],
                    [ProductOwnerId] AS [ProductOwnerId],
                    [Date] AS [Date],
                    [ForecastGeneration] AS [ForecastGeneration],
                    [RealGeneration] AS [RealGeneration],
                    [TomorrowForecastGeneration] AS [TomorrowForecastGeneration],
                    [AccuracyRate] AS [AccuracyRate],
                    [FeedbackType] AS [FeedbackType],
                    [FeedbackContent] AS [FeedbackContent],
                    [CreatedAt] AS [CreatedAt],
                    [SiteId] AS [SiteId]
                FROM [dbo].[ProductForecastHistoryReport]
                WHERE [SiteId] = @SiteId AND [ProductOwnerId] = @ProductOwnerId
                ORDER BY [CreatedAt] DESC
            ", parameters, cancellationToken).ConfigureAwait(false);

      // ToList materializes the rows so the result satisfies IReadOnlyList, and no match gives an
      // empty list rather than null.
      return rows.ToList();
    }
  }
}
