using System;

namespace Quanotia.Mobile.Installer.Contracts.InstallerApiClient
{
  /// <summary>
  /// Thrown when a login attempt fails because of invalid credentials
  /// </summary>
  public class InvalidCredentialsException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidCredentialsException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="email">invalid user email</param>
    public InvalidCredentialsException(string message, string email)
        : base(message)
    {
      // Email is kept so the caller can refer back to the login that failed.
      Email = email;
    }

    /// <summary>
    /// Gets the user's email
    /// </summary>
    public string Email { get; }
  }
}
