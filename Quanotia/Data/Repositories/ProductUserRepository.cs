using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// API User repository
    /// </summary>
    public class ProductUserRepository : IProductUserRepository
    {
        /// <summary>
        /// The data helper
        /// </summary>
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductUserRepository"/> class
        /// </summary>
        /// <param name="rbLogger">rbLogger injected</param>
        /// <param name="connectionStringProvider">The connection string provider.</param>
        public ProductUserRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider)
            : this(new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductUserRepository" /> class.
        /// </summary>
        /// <param name="dataHelper">injected dataHelper</param>
        public ProductUserRepository(DataHelper dataHelper)
        {
            // The public constructor also comes through here, so a DataHelper is always present
            // after construction.
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        /// <summary>
        /// Get the quanotia user id for the api user id passed.
        /// </summary>
        /// <param name="apiUserId">A <see cref="string"/></param>
        /// <returns>A <see cref="Task"/> containing the user id for the specified api user id.</returns>
        public async Task<string> GetQuanotiaUserIdAsync(string apiUserId)
        {
            // Null and empty ids are rejected before any query runs.
            if (string.IsNullOrEmpty(apiUserId))
            {
                throw new ArgumentOutOfRangeException(nameof(apiUserId));
            }

            var queryResult =
                await this.dataHelper.QueryAsync<string>(
                    $@"
                SELECT QuanotiaUsersId
                FROM ApiUser
                WHERE ApiId = @{nameof(apiUserId)}
                ORDER BY QuanotiaUsersId
                ", new { apiUserId }).ConfigureAwait(false);

            // This is null when no ApiUser row matches.
            return queryResult.FirstOrDefault();
        }

        /// <summary>
        /// Returns the first matched user based on email address
        /// </summary>
        /// <param name="userEmail">User email</param>
        /// <returns>A <see cref="Task"/> containing the user id</returns>
        public async Task<string> GetQuanotiaUserIdFromEmailAsync(string userEmail)
        {
            var wheres = new
            {
                UserEmail = userEmail
            };

            var queryResult = await this.dataHelper.QuerySingleAsync<string>(
                $@"
                SELECT [Id]
                FROM dbo.AspNetUsers_External
                WHERE Email = @{nameof(wheres.UserEmail)};",
                wheres).ConfigureAwait(false);

            return queryResult;
        }

        /// <summary>
        /// Get the quanotia user details for the user id passed
        /// </summary>
        /// <param name="userId">A <see cref="string"/></param>
        /// <returns>A <see cref="Task"/> containing the user details for the specified id.</returns>
        public async Task<QuanotiaUserFromDb> GetQuanotiaUserDetailsTrustedAsync(string userId)
        {
            // Whitespace-only ids are rejected here, while the other methods only reject null or
            // empty ids.
            if (string.IsNullOrWhiteSpace(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            var wheres = new
            {
                UserId = userId
            };

            // The column aliases come from the property names by nameof, so renaming a property of
            // QuanotiaUserFromDb also renames the column it reads. The QuanotiaUsers column must
            // have the new name too.
            return await this.dataHelper.QuerySingleAsync<QuanotiaUserFromDb>($@"
                SELECT usr.Id AS {nameof(QuanotiaUserFromDb.UserId)}
                , usr.{nameof(QuanotiaUserFromDb.UserType)}
                , usr.{nameof(QuanotiaUserFromDb.HasGroupFeature)}
                , usr.{nameof(QuanotiaUserFromDb.HasGroupControl)}
                , usr.{nameof(QuanotiaUserFromDb.HasSubContractorFeature)}
                , usr.{nameof(QuanotiaUserFromDb.HasVPPFeature)}
                , usr.{nameof(QuanotiaUserFromDb.HasOptimisationFeature)}
                , usr.{nameof(QuanotiaUserFromDb.HasEmbeddedNetworkFeature)}
                , usr.{nameof(QuanotiaUserFromDb.HasLoadDisaggregationFeature)}
                , usr.{nameof(QuanotiaUserFromDb.IsActive)}
                , usr.{nameof(QuanotiaUserFromDb.IsElectricalCertified)}
                , usr.{nameof(QuanotiaUserFromDb.CanAddOtherSupportUsers)}
                , usr.{nameof(QuanotiaUserFromDb.IsLargeInstaller)}
                , usr.{nameof(QuanotiaUserFromDb.HasAnalysis)}
                , usr.{nameof(QuanotiaUserFromDb.HasPartnerConnect)}
                , usr.{nameof(QuanotiaUserFromDb.IsSitesOn)}
                , usr.{nameof(QuanotiaUserFromDb.HasUserAgreedToTermsAndConditions)}
                , usr.{nameof(QuanotiaUserFromDb.IsUsingSimpleSearch)}
                , usr.{nameof(QuanotiaUserFromDb.ShowPartnerVPP)}
                FROM QuanotiaUsers usr
                WHERE usr.Id = @{nameof(wheres.UserId)}", wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Get the full API access info for the passed user id.
        /// </summary>
        /// <param name="userId">A <see cref="string"/> for the user.</param>
        /// <returns>A <see cref="Task"/> containing the API access for the specified user id.</returns>
        public async Task<ApiAccess> GetApiAccessTrustedAsync(string userId)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            // The connection is opened per call and disposed when the query and the merge finish.
            // The results are buffered first, so nothing reads from it after disposal.
            using (var dbConnection = this.dataHelper.GetDbConnection())
            {
                // The first branch keeps at most one row: a row with no expiry (this includes a
                // client with no secrets) or the secret that expired most recently. The second
                // branch keeps up to nine secrets that have not expired, soonest expiry first.
                // UNION also drops rows that are exact duplicates. FullText is always empty, so
                // the full secret text is never read back. The stored five-character hint gets 30
                // stars added, so "abcde" comes back as "abcde" followed by 30 '*'.
                const string sql =
                    @"
                WITH AllSecrets AS (
                    SELECT 
                      usr.QuanotiaUsersId AS UserId
                    , usr.ApiName AS ClientName
                    , usr.ApiId AS ClientId
                    , sec.ApiId
                    , convert(nvarchar(36), sec.SecretId) AS SecretId
                    , sec.SecretName AS Name
                    , '' AS FullText
                    , sec.SecretHint + Replicate('*', 30) AS [Hint]
                    , sec.Expiry
                    FROM dbo.ApiUser usr
                    LEFT JOIN dbo.ApiSecret sec on sec.ApiId = usr.ApiId
                    WHERE usr.QuanotiaUsersId = @UserId
                )
                SELECT top 1 *
                FROM AllSecrets
                WHERE Expiry IS NULL
                OR Expiry = (SELECT Max(Expiry) FROM AllSecrets WHERE Expiry <= GetUtcDate())
                UNION
                SELECT top 9 *
                FROM AllSecrets
                WHERE Expiry > GetUtcDate()
                ORDER BY Expiry
                ;";

                // Dapper splits each row at the first "ApiId" column: the columns before it fill
                // ApiAccess and the rest fill ApiSecret, so the SELECT order in the CTE must keep
                // ApiId as the first secret column. Dapper makes a new ApiAccess for every row.
                var apis = await dbConnection.QueryAsync<ApiAccess, ApiSecret, ApiAccess>(sql,
                               (collatedApi, apiSecret) =>
                                   {
                                       // A client with no secrets still gives one row through the
                                       // LEFT JOIN, with every secret column null. Hint is then
                                       // null because a null SecretHint plus the stars stays null,
                                       // so the row adds the client but no secret.
                                       if (apiSecret?.Hint != null)
                                       {
                                           collatedApi.Secrets.Add(apiSecret);
                                       }

                                       return collatedApi;
                                   },
                               new { UserId = userId },
                               null,
                               true,
                               "ApiId")
                           .ConfigureAwait(false);

                // Rows for the same client arrive as separate ApiAccess objects. Grouping by
                // ClientId merges their secrets onto the first object and drops secrets with a
                // blank name.
                var deduplicatedApis = apis.GroupBy(c => c.ClientId)
                    .Select(m =>
                                {
                                    var api = m.First();
                                    var mergedSecrets = m.SelectMany(p => p.Secrets)
                                        .Where(s => !string.IsNullOrWhiteSpace(s.Name)).ToList();
                                    api.Secrets.Clear();
                                    api.Secrets.AddRange(mergedSecrets);

                                    return api;
                                });

                // Only the first client group is returned. The result is null when the user has no
                // ApiUser rows.
                return deduplicatedApis.FirstOrDefault();
            }
        }

        /// <summary>
        /// AddApiUserTrustedAsync
        /// </summary>
        /// <param name="userId">A <see cref="string"/> for the user id.</param>
        /// <param name="apiId">A <see cref="string"/> for the apiId.</param>
        /// <param name="apiName">A <see cref="string"/> for the apiName.</param>
        /// <returns>A <see cref="Task"/> awaiting the execution.</returns>
        public async Task AddApiUserTrustedAsync(string userId, string apiId, string apiName)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException(nameof(userId));
            }

            if (string.IsNullOrEmpty(apiId))
            {
                throw new ArgumentNullException(nameof(apiId));
            }

            if (string.IsNullOrEmpty(apiName))
            {
                throw new ArgumentNullException(nameof(apiName));
            }

            // One ApiUser row links a user to one API client. Secrets are later joined to it by
            // ApiId.
            const string sql = @"
                INSERT INTO dbo.ApiUser (QuanotiaUsersId, ApiId, ApiName)
                VALUES (@UserId, @ApiId, @ApiName);
                ;";

            var wheres = new { UserId = userId, ApiId = apiId, ApiName = apiName };

            await this.dataHelper.ExecuteAsync(sql, wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// AddApiSecretTrustedAsync
        /// </summary>
        /// <param name="apiId">A <see cref="string"/> for the api id.</param>
        /// <param name="secretName">A <see cref="string"/> for the api secret name.</param>
        /// <param name="secretId">A <see cref="string"/> for the api secret id.</param>
        /// <param name="secretHint">A <see cref="string"/> for the api secret hint.</param>
        /// <param name="expiry">A <see cref="DateTime"/> for the secret Expiry time</param>
        /// <returns>A <see cref="Task"/> awaiting the execution.</returns>
        public async Task AddApiSecretTrustedAsync(
            string apiId,
            string secretName,
            string secretId,
            string secretHint,
            DateTime expiry)
        {
            // secretName is not checked. A secret saved with a blank name is stored but is left
            // out when API access is read.
            if (string.IsNullOrEmpty(apiId))
            {
                throw new ArgumentNullException(nameof(apiId));
            }

            if (string.IsNullOrEmpty(secretId))
            {
                throw new ArgumentNullException(nameof(secretId));
            }

            if (string.IsNullOrEmpty(secretHint))
            {
                throw new ArgumentNullException(nameof(secretHint));
            }

            const string sql = @"
                INSERT INTO dbo.ApiSecret (ApiId, SecretId, SecretName, SecretHint, Expiry)
                VALUES (@ApiId, @SecretId, @SecretName, LEFT(@SecretHint, 5), @Expiry);
                ;";

            var wheres = new { ApiId = apiId, SecretId = secretId, SecretName = secretName, SecretHint = secretHint, Expiry = expiry };

            await this.dataHelper.ExecuteAsync(sql, wheres).ConfigureAwait(false);
        }

        /// <summary>
        /// DBDeleteApiSecretTrustedAsync
        /// </summary>
        /// <param name="apiId">A <see cref="string"/> for the api id.</param>
        /// <param name="secretId">A <see cref="string"/> for the api secret id.</param>
        /// <returns>A <see cref="Task"/> awaiting the execution.</returns>
        public async Task DBDeleteApiSecretTrustedAsync(
            string apiId,
            string secretId)
        {
            if (string.IsNullOrEmpty(apiId))
            {
                throw new ArgumentNullException(nameof(apiId));
            }

            if (string.IsNullOrEmpty(secretId))
            {
                throw new ArgumentNullException(nameof(secretId));
            }

            // Both ids must match, so a secret id given with a different client's ApiId deletes
            // nothing.
            const string sql = @"
                DELETE FROM dbo.ApiSecret 
                WHERE ApiId=@ApiId and SecretId=@SecretId;
                ;";

            var wheres = new { ApiId = apiId, SecretId = secretId };

            await this.dataHelper.ExecuteAsync(sql, wheres).ConfigureAwait(false);
        }
    }
}
