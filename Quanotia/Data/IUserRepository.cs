using Quanotia.Data.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface IUserRepository
    {
        /// <summary>
        /// Gets all user information for the specified users.
        /// </summary>
        /// <param name="rbUserIds">The list of user identifiers to get data for.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        /// <returns>A list of dictionaries, containing user data.</returns>
        Task<List<CompanyUserDto>> GetCompanyUserDataAsync(
            List<string> rbUserIds,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all user information for the specified user.
        /// </summary>
        /// <param name="rbUserId">The list of user identifiers to get data for.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        /// <returns>CompanyUserDto object.</returns>
        Task<CompanyUserDto> GetCompanyUserDataAsync(
            string rbUserId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets user information for the specified
        /// Returns null if we cannot find the user with the corresponding Id.
        /// </summary>
        /// <param name="rbUserId">The rb user identifier.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        Task<QuanotiaUserDto> GetUserDataAsync(
            string rbUserId,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Trusted method.
        /// Retrieves a list of users based on their userIds
        /// </summary>
        /// <param name="userIds">List of user IDs to retrieve.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        /// <returns>A list representing Users.</returns>
        Task<IReadOnlyDictionary<string, QuanotiaUserDto>> GetUsersAsync(
            IReadOnlyList<string> userIds,
            CancellationToken cancellationToken = default);


        /// <summary>
        /// Trusted method, returns null if user does not exist.
        /// </summary>
        /// <param name="email">The user's email.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        /// <returns>A task that represents the user being returned.</returns>
        Task<QuanotiaUserDto> GetUserByEmailTrustedAsync(
            string email,
            CancellationToken cancellationToken = default);

    }
}
