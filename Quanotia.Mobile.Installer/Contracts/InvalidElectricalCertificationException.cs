using System;

namespace Quanotia.Mobile.Installer.Contracts
{
    /// <summary>
    /// Thrown when a login attempt fails as the user's electrical certification is invalid/out of date.
    /// </summary>
    public class InvalidElectricalCertificationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidElectricalCertificationException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="email">User's email</param>
        public InvalidElectricalCertificationException(string message, string email)
            : base(message)
        {
            // Email is kept so the login screen can refer back to the account that failed.
            Email = email;
        }

        /// <summary>
        /// Gets the user's email
        /// </summary>
        public string Email { get; }
    }
}
