/*
 * Exception type holding a message and, through the second constructor, the exception that caused
 * it.
 */
using System;

namespace Quanotia.Data.Exceptions
{
    public class RbDbException : Exception
    {
        public RbDbException(string message) : base(message)
        {
        }

        /// <summary>
        /// Passing the cause to the base class keeps it available as InnerException.
        /// </summary>
        public RbDbException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
