using Quanotia.Data.Models;
using Quanotia.Public.Api.Subscription;
using Quanotia.Subscriptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    /// <summary>
    /// Provides actions for recording subscription state in progress, completing tasks and progressing onto next state in
    /// the subscription lifecycle.
    /// </summary>
    public interface ISubscriptionStateManager
    {
        /// <summary>
        /// Executes the logic to complete an event of the given <see cref="Quanotia.Subscriptions.SubscriptionEvent"/> event for the specified subscriber ID,
        /// at a specified site <paramref name="publicSiteId"/> using the supplied <paramref name="additionalData"/>.
        /// </summary>
        /// <param name="subscriberId">Id of the subscriber on behalf of whom the task is executed.</param>
        /// <param name="publicSiteId">The site ID at which the event occurs.</param>
        /// <param name="additionalData">An extra data that needs to be recorded for successful completing the event. The value is event specific.
        /// If it is JSON, it contains an serialised projection of a Json.NET object. The value cannot be automativally validated.
        /// The intent of this parameter is that additional data must be recorded in order for the event to be accepted. This may include
        /// partner ID, reference/tracking ID, or some other similar piece of data.
        /// </param>
        /// <param name="action">Type of the event to complete.</param>
        /// <returns><see cref="Task"/> which encapsulates the execution of the method. On task completion,
        /// the object contains a <seealso cref="Quanotia.Data.Models.MethodResult"/> object.</returns>
        Task<MethodResult> CompleteEvent(int subscriberId, string publicSiteId, string additionalData, SubscriptionEvent action);
        /// <summary>
        /// The named Complete...Event methods share CompleteEvent's parameters, subscriber id,
        /// public site id and additional data, but fix the event type in the name.
        /// </summary>
        Task<MethodResult> CompleteQuanotiaOnboardedEvent(int subscriberId, string publicSiteId, string additionalData);
        Task<MethodResult> CompleteQuanotiaOffboardedEvent(int subscriberId, string publicSiteId, string additionalData);
        Task<MethodResult> CompletePartnerOnboardedEvent(int subscriberId, string publicSiteId, string additionalData);
        /// <summary>
        /// The user-facing variant identifies the site through a device serial number and a partner
        /// name.
        /// </summary>
        Task<SubscriberStatePartnerEventDto> CompletePartnerOnboarding(string loggedInUserId, string partnerName, string serialNumber);
        /// <summary>
        /// The Trusted variant takes a subscription id and public site id, with no user or partner
        /// name.
        /// </summary>
        Task<SubscriberStatePartnerEventDto> CompletePartnerOnboardingTrusted(int subscriptionId, string publicSiteId);
        /// <summary>
        /// A Trusted read that takes no user id.
        /// </summary>
        Task<SubscriptionStateResponseDto> GetStateForPartnerTrusted(int subscriberId, string publicSiteId);
        Task<MethodResult> CompletePartnerOffboardedEvent(int subscriberId, string publicSiteId, string additionalData);
        /// <summary>
        /// Offboarding mirrors onboarding: the user variant uses a serial number, the Trusted
        /// variant a subscription id.
        /// </summary>
        Task<SubscriberStatePartnerEventDto> CompletePartnerOffboarding(string loggedInUserId, string partnerName, string serialNumber);
        Task<SubscriberStatePartnerEventDto> CompletePartnerOffboardingTrusted(int subscriptionId, string publicSiteId);

        /// <summary>
        /// Retrieves all the unactioned states for a subscriber.
        /// </summary>
        /// <param name="subscriberId"></param>
        Task<List<SubscriberStateProgressionDto>> GetUnactionedStates(int subscriberId);

        /// <summary>
        /// Sets the given states to actioned.
        /// </summary>
        /// <param name="actionedStates">The states to set as actioned.</param>
        /// <returns><see cref="Task"/> that represents the set action operation.</returns>
        Task SetStateAsActioned(List<SubscriberStateActionedDto> actionedStates);
        /// <summary>
        /// Returns the same DTO type as GetUnactionedStates.
        /// </summary>
        Task<List<SubscriberStateProgressionDto>> GetOnboarded(int subscriberId);
        /// <summary>
        /// Takes internal site ids, not public ones. States are marked actioned unless false is
        /// passed.
        /// </summary>
        Task CompleteActivateSubscription(int subscriberId, List<string> internalSiteIds, bool markAsActioned = true);
        /// <summary>
        /// The counterpart of CompleteActivateSubscription, with the same internal id list and
        /// actioned default.
        /// </summary>
        Task CompleteDeactivateSubscription(int subscriberId, List<string> internalSiteIds, bool markAsActioned = true);

        /// <summary>
        /// Adds subscription states.
        /// </summary>
        /// <param name="siteStates">List of states to be added.</param>
        /// <returns>
        /// A task that represents an asynchronous AddStates operation.
        /// </returns>
        Task AddStates(List<SubscriberStateProgressionDto> siteStates, bool priorStateActioned = false);
    }
}
