using System;
using NodaTime;

namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Thrown when a login attempt fails as the account is locked out.
    /// </summary>
    public class AccountLockoutException : UnauthorizedAccessException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountLockoutException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="lockoutMinutesLeft">Minutes remaining until user lockout ends</param>
        /// <param name="lockoutEndDateutc">Remaining lockout time</param>
        /// <param name="email">User's entered email</param>
        public AccountLockoutException(string message, Instant lockoutEndDateutc, int lockoutMinutesLeft, string email)
            : base(message)
        {
            // Both the end instant and the minute count are kept as supplied; they are not checked
            // against each other.
            LockoutEndDateUtc = lockoutEndDateutc;
            LockoutMinutesLeft = lockoutMinutesLeft;
            Email = email;
        }

        /// <summary>
        /// Gets the times the account lock-out ends at
        /// </summary>
        public Instant LockoutEndDateUtc { get; }

        /// <summary>
        /// Gets recommended Minutes to wait remaining until lockout is over.
        /// </summary>
        public int LockoutMinutesLeft { get; }

        /// <summary>
        /// Gets the user's email
        /// </summary>
        public string Email { get; }
    }
}
