using System;

namespace Quanotia.Data.Exceptions
{
    // Exception for when id for report not found
    public class ReportNotAvailableArgumentException : ArgumentException
    {
        /// <summary>
        /// The reference given is embedded in the exception message.
        /// </summary>
        public ReportNotAvailableArgumentException(string reportReference) : base($"Report '{reportReference}' not found.")
        {
        }
    }
}
