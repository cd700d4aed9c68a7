/*
 * Reads user profile and company details from ASP.NET Identity tables through a DataHelper. Each
 * query turns rows of AspNetUserClaims into columns with PIVOT and then inner joins AspNetUsers. A
 * user with none of the selected claims therefore produces no row even if the account exists.
 * Lookups by one id, by a list of ids and by email map to QuanotiaUserDto, and company lookups map
 * to CompanyUserDto. The single-id company lookup delegates to the list version.
 */
using Dapper;
using Quanotia.Contracts.Product;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public class UserRepository : IUserRepository
    {
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Wraps the raw connection string in a new DataHelper and passes it to the constructor
        /// that checks for null.
        /// </summary>
        public UserRepository(IRbLogger rbLogger, string userDbConnectionString) : this(new DataHelper(rbLogger, userDbConnectionString))
        {
        }

        public UserRepository(IRbLogger rbLogger, UserDbConnectionStringProvider connectionStringProvider) : this(new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {

        }

        /// <summary>
        /// Throws ArgumentNullException on a null helper, so every instance has a usable
        /// DataHelper.
        /// </summary>
        public UserRepository(DataHelper dataHelper)
        {
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }
        
        /// <summary>
        /// Returns a user's name, surname, mobile and email, or null when the id is null, empty or
        /// unmatched.
        /// </summary>
        public async Task<QuanotiaUserDto> GetUserDataAsync(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null or empty id returns early without touching the database.
            if (string.IsNullOrEmpty(userId))
            {
                return null;
            }

            // REPLACE strips the claim-type URI prefix so the values become name, surname and
            // mobilephone, matching the PIVOT column list. MAX picks a single value when a user
            // has several claims of the same type. The outer aliases rename the columns to the DTO
            // property names.
            var queryResult = await dataHelper.QueryAsync<QuanotiaUserDto>(@"
                SELECT u.Id as id, u.Email as email, name as firstName, surname as lastName, mobilephone as mobile
                FROM
                (
                    SELECT 
	                UserId as RbId
	                , REPLACE(ClaimType, 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/', '')  AS ClaimType
	                , ClaimValue
                    FROM AspNetUserClaims
                    WHERE ClaimType IN ('http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone')
                ) d
                PIVOT
                (
                    MAX(ClaimValue)
                    FOR ClaimType IN (name, surname, mobilephone)
                ) piv 
				INNER join AspNetUsers u ON u.Id = piv.RbId
                WHERE RbId = @TargetUserId
                ORDER by RbId
                ", new { TargetUserId = userId , Offset = 0, PageSize = 1 }, cancellationToken).ConfigureAwait(false);

            // FirstOrDefault yields null when no row matched.
            return queryResult.FirstOrDefault();
        }

        /// <summary>
        /// A null list throws from Any() before any query runs. An empty list returns an empty
        /// result without a database call.
        /// </summary>
        public async Task<List<CompanyUserDto>> GetCompanyUserDataAsync(List<string> rbUserIds, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!rbUserIds.Any())
                return new List<CompanyUserDto>();

            // Only the mobile-phone URI is rewritten, to Phone, because CompanyName and ABN are
            // already plain claim-type names matching the PIVOT columns. Dapper expands "in
            // @UserIds" into one parameter per list element.
            var queryResult = await dataHelper.QueryAsync<CompanyUserDto>(@"
                SELECT u.Id, u.Email, RbId, CompanyName, ABN, Phone
                FROM
                (
                    SELECT 
	                UserId as RbId
	                , REPLACE(ClaimType, 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone', 'Phone') AS ClaimType
	                , ClaimValue
                    FROM AspNetUserClaims
                    WHERE ClaimType IN ('CompanyName', 'ABN', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone')
                ) d
                PIVOT
                (
                    MAX(ClaimValue)
                    FOR ClaimType IN (CompanyName, ABN, Phone)
                ) piv 
				INNER join AspNetUsers u ON u.Id = piv.RbId
                WHERE RbId in @UserIds
                ORDER by RbId
                ", new { UserIds = rbUserIds, Offset = 0, PageSize = rbUserIds.Count * 2},cancellationToken).ConfigureAwait(false);

            return queryResult.ToList();
        }

        /// <summary>
        /// Delegates to the list overload with one id. The pivot groups by RbId, which gives at
        /// most one row per user, so SingleOrDefault returns that row or null.
        /// </summary>
        public async Task<CompanyUserDto> GetCompanyUserDataAsync(string rbUserId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetCompanyUserDataAsync(new List<string> {rbUserId}, cancellationToken).ConfigureAwait(false)).SingleOrDefault();
        }

        /// <summary>
        /// Returns users keyed by Id, and userIds must not be null because its Count is read to
        /// build the parameters.
        /// </summary>
        public async Task<IReadOnlyDictionary<string, QuanotiaUserDto>> GetUsersAsync(IReadOnlyList<string> userIds, CancellationToken cancellationToken = default(CancellationToken))
        {
            var query = @"
                SELECT u.Id as id, u.Email as email, name as firstName, surname as lastName, mobilephone as Mobile
                FROM
                (
                    SELECT 
	                UserId as RbId
	                , REPLACE(ClaimType, 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/', '')  AS ClaimType
	                , ClaimValue
                    FROM AspNetUserClaims
                    WHERE ClaimType IN ('http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone')
                ) d
                PIVOT
                (
                    MAX(ClaimValue)
                    FOR ClaimType IN (name, surname, mobilephone)
                ) piv 
				INNER join AspNetUsers u ON u.Id = piv.RbId
                WHERE RbId in @UserIds
                ORDER by RbId
                ";

            var queryResult = await dataHelper.QueryAsync<QuanotiaUserDto>(query, new { UserIds = userIds, Offset = 0, PageSize = userIds.Count }, cancellationToken).ConfigureAwait(false);

            // Ids with no matching row are absent from the dictionary, so callers need TryGetValue
            // rather than the indexer.
            return queryResult.ToDictionary(x => x.Id, x => x);
        }

        /// <summary>
        /// Looks up one user by exact match on AspNetUsers.Email, using the same claim pivot as the
        /// id-based lookups.
        /// </summary>
        public async Task<QuanotiaUserDto> GetUserByEmailTrustedAsync(string email,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var query = @"
                SELECT u.Id as id, u.Email as email, name as firstName, surname as lastName, mobilephone as Mobile
                FROM
                (
                    SELECT 
	                UserId as RbId
	                , REPLACE(ClaimType, 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/', '')  AS ClaimType
	                , ClaimValue
                    FROM AspNetUserClaims
                    WHERE ClaimType IN ('http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname', 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/mobilephone')
                ) d
                PIVOT
                (
                    MAX(ClaimValue)
                    FOR ClaimType IN (name, surname, mobilephone)
                ) piv 
				INNER join AspNetUsers u ON u.Id = piv.RbId
                WHERE u.Email = @email
                ORDER by RbId";

            // The helper returns null when no user has that email.
            var queryResult = await dataHelper.QuerySingleOrDefaultAsync<QuanotiaUserDto>(query, new { email }, cancellationToken).ConfigureAwait(false);
            
            return queryResult;
        }
    }
}
