using System;

namespace Quanotia.Data.Exceptions
{
    // Exception for when id for group not found
    public class GroupNotAvailableArgumentException : ArgumentException
    {
        /// <summary>
        /// The reference given is embedded in the exception message.
        /// </summary>
        public GroupNotAvailableArgumentException(string groupReference) : base($"Group '{groupReference}' not found.")
        {
        }
    }
}
