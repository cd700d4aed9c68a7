/*
 * An exception carrying a message, an optional inner exception and a settable version string.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class IncompatibleRossVersion : Exception
    {
        public IncompatibleRossVersion(string message) : base(message) { }
        public IncompatibleRossVersion(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Neither constructor sets this, so it stays null unless assigned after construction.
        /// </summary>
        public string RossVersion { get; set; }
        
    }
}
