using System;
using System.Collections.Generic;

namespace Quanotia.Mobile.Installer.App.Contracts
{
    /// <summary>
    /// A permission request produced an invalid result.
    /// </summary>
    public class PermissionRequestException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionRequestException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="data">The response from the asynchronous request.</param>
        public PermissionRequestException(string message, IReadOnlyDictionary<string, object> data)
            : base(message) =>
            Results = data;

        /// <summary>
        /// Gets a read-only dictionary containing the results from the operation, keyed on the permission that was requested.
        /// </summary>
        public IReadOnlyDictionary<string, object> Results { get; private set; }
    }
}
