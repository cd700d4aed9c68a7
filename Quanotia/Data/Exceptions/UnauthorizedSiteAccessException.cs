/*
 * Exception for denied site access that keeps the site id, the signed-in user id, a correlation id
 * and an internal message alongside the public message.
 */
using System;

namespace Quanotia.Data.Exceptions
{
    public class UnauthorizedSiteAccessException : Exception
    {
        /// <summary>
        /// Only the public message and the correlation id go into Message. The internal message,
        /// site and user stay in their own properties.
        /// </summary>
        public UnauthorizedSiteAccessException(
            string message,
            string internalMessage,
            string siteId,
            string loggedInUserId,
            string correlationId) :
            base($"{message}: (CorrelationId, {correlationId})")
        {
            InternalMessage = internalMessage;
            SiteId = siteId;
            LoggedInUserId = loggedInUserId;
            CorrelationId = correlationId;
        }

        public string InternalMessage { get; }

        public string SiteId { get; }

        public string LoggedInUserId { get; }

        public string CorrelationId { get; }
    }
}
