using Quanotia.Contracts.Api.Metadata;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Subscriptions
{
    /// <summary>
    /// Application that gets subscribed for service updates. 
    /// </summary>
    public enum SubscriberType
    {
        Unknown = 0,

        /// <summary>
        /// Value 5 is unused; new members must keep the existing numbers stable.
        /// </summary>
        Evolve = 1,

        Rallerix = 2,

        MelreRa = 3,

        Act = 4,

        RallerixTas = 6,

        RallerixEQL = 7,
    }
}
