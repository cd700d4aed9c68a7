/*
 * Two plain data carriers for subscriber state handling. One records when a stored site subscriber
 * state was actioned, with optional free-form state data. The other reports the outcome of a
 * partner event for a public site, with flags for the event and the full transition. Neither does
 * any work beyond holding the values given to its constructor.
 */
using Quanotia.Data.Models;
using System;

namespace Quanotia.Subscriptions
{
    public class SubscriberStateActionedDto
    {
        public SubscriberStateActionedDto(long siteSubscriberStateId, DateTime stateActionedAtUtc, string stateData = null)
        {
            this.SiteSubscriberStateId = siteSubscriberStateId;
            this.StateActionedAtUtc = stateActionedAtUtc;
            this.StateData = stateData;
        }

        public long SiteSubscriberStateId { get; set; }
        public DateTime StateActionedAtUtc { get; set; }
        public string StateData { get; set; }

    }

    public class SubscriberStatePartnerEventDto
    {
        /// <summary>
        /// All five values are fixed at construction, since the properties have getters only, so a
        /// caller that needs a different outcome builds a new instance.
        /// </summary>
        public SubscriberStatePartnerEventDto(string publicSiteId, bool partnerEventComplete, bool fullTransitionComplete, SubscriberExtendedDto extendedDetail, MethodResult result)
        {
            PublicSiteId = publicSiteId;
            PartnerEventComplete = partnerEventComplete;
            FullTransitionComplete = fullTransitionComplete;
            ExtendedDetail = extendedDetail;
            Result = result;
        }
        public string PublicSiteId { get; }
        public bool PartnerEventComplete { get; }
        public bool FullTransitionComplete { get; }
        public SubscriberExtendedDto ExtendedDetail { get; }
        public MethodResult Result { get; }
        /// <summary>
        /// Reads through Result on every access, so a null Result makes this getter throw
        /// NullReferenceException.
        /// </summary>
        public string ResultMessage { get => Result.Message; }
    }
}
