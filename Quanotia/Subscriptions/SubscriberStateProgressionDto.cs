/*
 * Carries one subscriber's registration dates and the current site subscriber state as a flat
 * record. Two constructors fill it. One takes values that are already typed. The other takes a
 * Guid site id and a state name as text; it stores the Guid in its string form and parses the name
 * into SubscriptionState. The properties stay settable, so the record can also be filled or
 * changed after construction.
 */
using System;

namespace Quanotia.Subscriptions
{
    public class SubscriberStateProgressionDto
    {
        public SubscriberStateProgressionDto(int subscriberId, string publicSiteId, string internalSiteId,
            DateTime? registrationStartDateUtc, DateTime? registrationSuccessfulUtc,
            long? siteSubscriberStateId, SubscriptionState state, string stateData, DateTime? stateCreatedAtUtc, DateTime? stateActionedAtUtc)
        {
            this.SubscriberId = subscriberId;
            this.PublicSiteId = publicSiteId;
            this.InternalSiteId = internalSiteId;
            this.RegistrationStartDateUtc = registrationStartDateUtc;
            this.RegistrationSuccessfulUtc = registrationSuccessfulUtc;
            this.SiteSubscriberStateId = siteSubscriberStateId;
            this.State = state;
            this.StateData = stateData;
            this.StateCreatedAtUtc = stateCreatedAtUtc;
            this.StateActionedAtUtc = stateActionedAtUtc;
        }

        public SubscriberStateProgressionDto(int subscriberId, string publicSiteId, Guid internalSiteId,
            DateTime? registrationStartDateUtc, DateTime? registrationSuccessfulUtc,
            long? siteSubscriberStateId, string state, string stateData, DateTime? stateCreatedAtUtc, DateTime? stateActionedAtUtc)
        {
            this.SubscriberId = subscriberId;
            this.PublicSiteId = publicSiteId;
            // Guid.ToString() with no format gives the default hyphenated 36-character form, so
            // InternalSiteId is held as text whichever constructor is used.
            this.InternalSiteId = internalSiteId.ToString();
            this.RegistrationStartDateUtc = registrationStartDateUtc;
            this.RegistrationSuccessfulUtc = registrationSuccessfulUtc;
            this.SiteSubscriberStateId = siteSubscriberStateId;
            // Enum.TryParse is case-sensitive here. It also accepts numeric strings, so "3"
            // succeeds even if no member has that value. Null, empty or unknown names fail and
            // fall through to Inactive.
            if (Enum.TryParse(state, out SubscriptionState result))
            {
                this.State = result;
            }
            else
            {
                // Any state text that does not parse becomes Inactive rather than an exception, so
                // a bad stored value can't be told apart from a real Inactive state.
                this.State = SubscriptionState.Inactive;
            }
            this.StateData = stateData;
            this.StateCreatedAtUtc = stateCreatedAtUtc;
            this.StateActionedAtUtc = stateActionedAtUtc;
        }

        public int SubscriberId { get; set; }
        public string PublicSiteId { get; set; }
        public string InternalSiteId { get; set; }
        public DateTime? RegistrationStartDateUtc { get; set; }
        public DateTime? RegistrationSuccessfulUtc { get; set; }
        /// <summary>
        /// Nullable like the date fields, while State is a non-nullable enum that always holds some
        /// value.
        /// </summary>
        public long? SiteSubscriberStateId { get; set; }
        public SubscriptionState State { get; set; }
        public string StateData { get; set; }
        public DateTime? StateCreatedAtUtc { get; set; }
        public DateTime? StateActionedAtUtc { get; set; }
    }

}
