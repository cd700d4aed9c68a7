/*
 * Names a site and a subscriber as strings, with the subscription state, the UTC time its on-entry
 * action ran, and free-form state data.
 */
using Quanotia.Subscriptions;
using System;

namespace Quanotia.Data.Models
{
    public class SubscriptionToAction
    {
        public string SiteId { get; set; }

        public string SubscriberId { get; set; }

        public SubscriptionState SubscriptionState { get; set; }

        public DateTime OnEntryActionedAtUtc { get; set; }

        public string StateData { get; set; }
    }
}
