using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Manages providing a bearer token for all REST API calls
    /// </summary>
    public interface IOAuthTokenProvider
    {
        /// <summary>
        /// Starts a new token management session with the given user credentials
        /// </summary>
        /// <param name="email">The username for the token (username is required)</param>
        /// <param name="password">The user's password as it against the server</param>
        /// <param name="cancellationToken">Cooperative cancellation</param>
        Task StartNewSession(string email, string password, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a fresh copy of a bearer token if one exists and is valid, or null if it doesnt.
        /// Gets a new token if required using the refresh workflow.
        /// </summary>
        Task<string> GetTokenOrNull();

        /// <summary>
        /// Attempts to renews the token, if the call fails then the token maybe invalid, it renews a new one otherwise
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<string> TryRenewToken(CancellationToken cancellationToken);

        /// <summary>
        /// Ends any Session for this provider if one is active and clears the token
        /// </summary>
        Task EndSession();
    }
}
