/*
 * Two exception types that carry extra data with their message. One, an InvalidOperationException,
 * holds a read-only collection of mapping error strings. The other holds the items that were not
 * found, with or without an inner exception.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class InconsistentGridSafetyMappingException : InvalidOperationException
    {
        public InconsistentGridSafetyMappingException(string message, IReadOnlyCollection<string> mappingErrors) : base(message)
        {
            MappingErrors = mappingErrors;
        }

        public IReadOnlyCollection<string> MappingErrors { get; }
    }

    public class ItemNotFoundException : Exception
    {
        public object[] Items { get; }

        public ItemNotFoundException(string message, Exception inner, params object[] items) : base(message, inner)
        {
            Items = items;
        }

        /// <summary>
        /// Passing no items gives an empty Items array, not null.
        /// </summary>
        public ItemNotFoundException(string message, params object[] items) : base(message)
        {
            Items = items;
        }
    }
}
