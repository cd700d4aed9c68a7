/*
 * Unauthorized-access exception that also records the user id; the inner exception is optional and
 * defaults to null.
 */
using JetBrains.Annotations;
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class UnauthorizedUserException : UnauthorizedAccessException
    {
        [PublicAPI]
        public UnauthorizedUserException(string message, string userId, Exception inner = null) : base(message, inner)
        {
            UserId = userId;
        }

        public string UserId { get; }
    }
}
