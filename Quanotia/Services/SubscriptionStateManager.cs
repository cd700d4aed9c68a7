/*
 * Drives a subscription for one subscriber and public site through a fixed lifecycle of states,
 * where each allowed move is a (current state, event) pair looked up in a transition table. The
 * Complete...Event methods read the stored state, pick which of two paired events fits it, and
 * hand that event to CompleteEvent. CompleteEvent checks the table again and asks the repository
 * to progress from the old state to the new one. The partner onboarding and offboarding flows
 * first resolve a subscriber and site from caller-supplied values, then work on extended
 * subscription details and report results as partner event DTOs. Bulk helpers write Active or
 * Inactive rows for many internal site ids straight to the repository, while other members read
 * unactioned or onboarded rows and mark rows as actioned.
 */
using Quanotia.Data;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Subscriptions;
using Quanotia.Public.Api.Subscription;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    /// <summary>
    /// Keeps no mutable state of its own besides the read-only transition table, so every decision
    /// rests on what the repository returns at the time of the call.
    /// </summary>
    public class SubscriptionStateManager : ISubscriptionStateManager
    {
        /// <summary>
        /// Source of current states, extended details and state progression rows; every state read
        /// and write in this class goes through it.
        /// </summary>
        private readonly ISubscriptionApiRepository subscriptionRepository;
        /// <summary>
        /// Used only to map a logged-in user and serial number to a public site id in the two
        /// partner entry points.
        /// </summary>
        private readonly ISiteRepository siteRepository;
        private readonly IProductUserRepository productUserRepository;

        public SubscriptionStateManager(
            ISubscriptionApiRepository subscriptionRepository,
            ISiteRepository siteRepository,
            IProductUserRepository productUserRepository)
        {
            // Each dependency is required; passing null fails at construction instead of at first
            // use.
            this.subscriptionRepository = subscriptionRepository ?? throw new ArgumentNullException(nameof(subscriptionRepository));
            this.siteRepository = siteRepository ?? throw new ArgumentNullException(nameof(siteRepository));
            this.productUserRepository = productUserRepository ?? throw new ArgumentNullException(nameof(productUserRepository));
        }

        /// <summary>
        /// Counts the subscription as active from the moment it reaches Active until it is
        /// deactivated, so the three offboarding states still count. For example PartnerOffboarded
        /// returns true, while Onboarded returns false.
        /// </summary>
        public static bool IsSubscriptionActive(SubscriptionState subscriptionState)
        {
            if (subscriptionState == SubscriptionState.Active
                || subscriptionState == SubscriptionState.QuanotiaOffboarded
                || subscriptionState == SubscriptionState.PartnerOffboarded
                || subscriptionState == SubscriptionState.Offboarded)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Key is the state before and the event applied; value is the resulting state. Onboarding
        /// and offboarding each have two orders, Quanotia first or partner first, with a separate
        /// event for whichever side goes second. Example: Inactive plus PartnerOnboardedEvent gives
        /// PartnerOnboarded, and that plus QuanotiaOnboardedAfterPartnerEvent gives Onboarded. Any
        /// pair that is not a key is not allowed, and Offboarded plus SubscriptionDeactivatedEvent
        /// returns to Inactive, closing the cycle.
        /// </summary>
        private readonly Dictionary<(SubscriptionState StatePrior, SubscriptionEvent ActionPerformed), SubscriptionState> stateAfterAction =
             new Dictionary<(SubscriptionState StatePrior, SubscriptionEvent ActionPerformed), SubscriptionState>()
             {
                { (SubscriptionState.Inactive, SubscriptionEvent.QuanotiaOnboardedEvent), SubscriptionState.QuanotiaOnboarded },
                { (SubscriptionState.Inactive, SubscriptionEvent.PartnerOnboardedEvent), SubscriptionState.PartnerOnboarded },
                { (SubscriptionState.PartnerOnboarded, SubscriptionEvent.QuanotiaOnboardedAfterPartnerEvent), SubscriptionState.Onboarded },
                { (SubscriptionState.QuanotiaOnboarded, SubscriptionEvent.PartnerOnboardedAfterQuanotiaEvent), SubscriptionState.Onboarded },
                { (SubscriptionState.Onboarded, SubscriptionEvent.ProductUserCanLoginEvent), SubscriptionState.Active },
                { (SubscriptionState.Active, SubscriptionEvent.QuanotiaOffboardedEvent), SubscriptionState.QuanotiaOffboarded },
                { (SubscriptionState.Active, SubscriptionEvent.PartnerOffboardedEvent), SubscriptionState.PartnerOffboarded },
                { (SubscriptionState.PartnerOffboarded, SubscriptionEvent.QuanotiaOffboardedAfterPartnerEvent), SubscriptionState.Offboarded },
                { (SubscriptionState.QuanotiaOffboarded, SubscriptionEvent.PartnerOffboardedAfterQuanotiaEvent), SubscriptionState.Offboarded },
                { (SubscriptionState.Offboarded, SubscriptionEvent.SubscriptionDeactivatedEvent), SubscriptionState.Inactive }
             };

        /// <summary>
        /// Applies one event to the stored state, reading that state itself rather than taking it
        /// from the caller. When the pair is not in the table it refuses with a message naming the
        /// event and state and writes nothing. Otherwise it passes the old state, additionalData
        /// and the new state to the repository and returns Success true with no message.
        /// </summary>
        public async Task<MethodResult> CompleteEvent(int subscriberId, string publicSiteId, string additionalData, SubscriptionEvent theEvent)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);

            if (!IsActionAllowed(currentState, theEvent))
            {
                return new MethodResult
                {
                    Success = false,
                    Message = $"Unable to perform the event {theEvent} while the subscription is in the state of {currentState}."
                };
            }
            else
            {
                // Cannot throw here because this branch runs only after IsActionAllowed found the
                // key.
                SubscriptionState newState = GetNewState(currentState, theEvent);
                await subscriptionRepository.ProgressStateTrusted(subscriberId, publicSiteId, currentState, additionalData, newState).ConfigureAwait(false);
                return new MethodResult
                {
                    Success = true
                };
            }
        }

        /// <summary>
        /// Chooses between the two Quanotia onboarding events by the stored state. From Inactive it
        /// uses QuanotiaOnboardedEvent, giving QuanotiaOnboarded; from PartnerOnboarded it uses
        /// QuanotiaOnboardedAfterPartnerEvent, giving Onboarded. Any other state returns a failure
        /// without touching the repository.
        /// </summary>
        public async Task<MethodResult> CompleteQuanotiaOnboardedEvent(int subscriberId, string publicSiteId, string additionalData)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);
            // None is only a placeholder; every path that reaches the CompleteEvent call has
            // replaced it.
            SubscriptionEvent onboardEvent = SubscriptionEvent.None;

            if (IsActionAllowed(currentState, SubscriptionEvent.QuanotiaOnboardedEvent))
            {
                onboardEvent = SubscriptionEvent.QuanotiaOnboardedEvent;
            }
            else if (IsActionAllowed(currentState, SubscriptionEvent.QuanotiaOnboardedAfterPartnerEvent))
            {
                onboardEvent = SubscriptionEvent.QuanotiaOnboardedAfterPartnerEvent;
            }
            else
            {
                return new MethodResult
                {
                    Success = false,
                    Message = "Unable to SetQuanotiaOnboarded, due to current subscription state."
                };
            }
            // CompleteEvent reads and checks the state again, so if the state changed after the
            // read above, that second check decides the outcome.
            return await CompleteEvent(subscriberId, publicSiteId, additionalData, onboardEvent).ConfigureAwait(false);
        }

        /// <summary>
        /// Same selection for leaving. From Active the event is QuanotiaOffboardedEvent and the
        /// result QuanotiaOffboarded; from PartnerOffboarded it is
        /// QuanotiaOffboardedAfterPartnerEvent and the result Offboarded.
        /// </summary>
        public async Task<MethodResult> CompleteQuanotiaOffboardedEvent(int subscriberId, string publicSiteId, string additionalData)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);
            SubscriptionEvent offboardEvent = SubscriptionEvent.None;

            if (IsActionAllowed(currentState, SubscriptionEvent.QuanotiaOffboardedEvent))
            {
                offboardEvent = SubscriptionEvent.QuanotiaOffboardedEvent;
            }
            else if (IsActionAllowed(currentState, SubscriptionEvent.QuanotiaOffboardedAfterPartnerEvent))
            {
                offboardEvent = SubscriptionEvent.QuanotiaOffboardedAfterPartnerEvent;
            }
            else
            {
                return new MethodResult
                {
                    Success = false,
                    Message = "Unable to SetQuanotiaOffboarded, due to current subscription state."
                };
            }
            return await CompleteEvent(subscriberId, publicSiteId, additionalData, offboardEvent).ConfigureAwait(false);
        }

        /// <summary>
        /// Partner counterpart of the Quanotia onboarding method; it calls CompleteEvent straight
        /// from each branch instead of storing the chosen event first. Example: a subscription in
        /// QuanotiaOnboarded moves to Onboarded.
        /// </summary>
        public async Task<MethodResult> CompletePartnerOnboardedEvent(int subscriberId, string publicSiteId, string additionalData)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);

            // PartnerOnboardedEvent applies from Initial, and PartnerOnboardedAfterQuanotiaEvent
            // applies from QuanotiaOnboarded.
            if (IsActionAllowed(currentState, SubscriptionEvent.PartnerOnboardedEvent))
            {
                return await CompleteEvent(subscriberId, publicSiteId, additionalData, SubscriptionEvent.PartnerOnboardedEvent).ConfigureAwait(false);
            }
            else if (IsActionAllowed(currentState, SubscriptionEvent.PartnerOnboardedAfterQuanotiaEvent))
            {
                return await CompleteEvent(subscriberId, publicSiteId, additionalData, SubscriptionEvent.PartnerOnboardedAfterQuanotiaEvent).ConfigureAwait(false);
            }
            else
            {
                return new MethodResult
                {
                    Success = false,
                    Message = "Unable to SetPartnerOnboarded, due to current subscription state."
                };
            }
        }

        /// <summary>
        /// Entry point for a partner acting through a logged-in user. The partner name becomes a
        /// subscriber id, and the user and serial number become a public site id. Both lookups run
        /// before either result is checked. If the id is missing or the site id is null or empty,
        /// the caller gets an Insufficient Access result with no subscription details, and nothing
        /// is changed.
        /// </summary>
        public async Task<SubscriberStatePartnerEventDto> CompletePartnerOnboarding(string loggedInUserId, string partnerName, string serialNumber)
        {
            int? subscriptionId = await subscriptionRepository.GetSubscriberIdFromName(partnerName).ConfigureAwait(false);
            string publicSiteId = await siteRepository.GetPublicSiteIdAsync(loggedInUserId, serialNumber, CancellationToken.None).ConfigureAwait(false);
            if (!subscriptionId.HasValue || string.IsNullOrEmpty(publicSiteId))
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, null, new MethodResult(false, "Insufficient Access."));
            }
            return await CompletePartnerOnboardingTrusted(subscriptionId.Value, publicSiteId).ConfigureAwait(false);
        }

        /// <summary>
        /// Moves a partner's subscription to a partner-onboarded state and reports the outcome.
        /// Extended details are loaded first. Missing details, or details whose state is already
        /// PartnerOnboarded, Onboarded or Active, return the mapped DTO without firing an event, so
        /// a repeated call after success writes nothing.
        /// </summary>
        public async Task<SubscriberStatePartnerEventDto> CompletePartnerOnboardingTrusted(int subscriptionId, string publicSiteId)
        {
            SubscriberExtendedDto currentState = await subscriptionRepository.GetSubscriptionExtendedDetailsTrustedAsync(true, false, publicSiteId, subscriptionId).ConfigureAwait(false);
            SubscriberStatePartnerEventDto partnerEvent = GetSubscriberStatePartnerEventDtoFromStateOnboarding(currentState, publicSiteId);
            if (currentState == null || partnerEvent.PartnerEventComplete)
            {
                return partnerEvent;
            }
            // An unparseable State string is treated as Inactive. This only affects which event is
            // tried, because CompleteEvent reads and checks the stored state again.
            if (!Enum.TryParse(currentState.State, out SubscriptionState stateEnum))
            {
                stateEnum = SubscriptionState.Inactive;
            }
            SubscriptionEvent eventToProcess;

            // From Inactive the partner goes first; from QuanotiaOnboarded it goes second. The
            // remaining incomplete states, QuanotiaOffboarded, PartnerOffboarded and Offboarded,
            // fall through to the reconcile failure.
            if (IsActionAllowed(stateEnum, SubscriptionEvent.PartnerOnboardedEvent))
            {
                eventToProcess = SubscriptionEvent.PartnerOnboardedEvent;
            }
            else if (IsActionAllowed(stateEnum, SubscriptionEvent.PartnerOnboardedAfterQuanotiaEvent))
            {
                eventToProcess = SubscriptionEvent.PartnerOnboardedAfterQuanotiaEvent;
            }
            else
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, currentState, new MethodResult(false, "Unable to reconcile the current state of this subscription."));
            }
            // No additional data is recorded for partner-driven transitions.
            MethodResult eventResult = await CompleteEvent(subscriptionId, publicSiteId, null, eventToProcess).ConfigureAwait(false);
            if (eventResult.Success)
            {
                // Details are loaded again so the returned DTO shows the state after the
                // transition, not the one read at the start.
                SubscriberExtendedDto newState = await subscriptionRepository.GetSubscriptionExtendedDetailsTrustedAsync(true, false, publicSiteId, subscriptionId).ConfigureAwait(false);
                return new SubscriberStatePartnerEventDto(publicSiteId, true, false, newState, MethodResult.GetSuccess());
            }
            // On failure the details read before the attempt are returned together with
            // CompleteEvent's message.
            return new SubscriberStatePartnerEventDto(publicSiteId, false, false, currentState, new MethodResult(false, eventResult.Message));
        }

        /// <summary>
        /// Reduces the stored state to two flags for a partner. isActive uses the same four states
        /// as IsSubscriptionActive. isPartnerOnboarded is true for PartnerOnboarded, Onboarded,
        /// Active and QuanotiaOffboarded. For example, QuanotiaOnboarded gives false and false, and
        /// PartnerOffboarded gives true and false.
        /// </summary>
        public async Task<SubscriptionStateResponseDto> GetStateForPartnerTrusted(int subscriberId, string publicSiteId)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);
            bool isActive = false;
            if (currentState == SubscriptionState.Active || currentState == SubscriptionState.QuanotiaOffboarded || currentState == SubscriptionState.PartnerOffboarded ||
                currentState == SubscriptionState.Offboarded)
            {
                isActive = true;
            }
            bool isPartnerOnboarded = false;
            if (currentState == SubscriptionState.Active || currentState == SubscriptionState.PartnerOnboarded || currentState == SubscriptionState.Onboarded ||
                currentState == SubscriptionState.QuanotiaOffboarded)
            {
                isPartnerOnboarded = true;
            }
            return new SubscriptionStateResponseDto(publicSiteId, isActive, isPartnerOnboarded);
        }

        /// <summary>
        /// Partner side of offboarding: from Active the result is PartnerOffboarded, and from
        /// QuanotiaOffboarded it is Offboarded.
        /// </summary>
        public async Task<MethodResult> CompletePartnerOffboardedEvent(int subscriberId, string publicSiteId, string additionalData)
        {
            SubscriptionState currentState = await subscriptionRepository.GetCurrentStateTrusted(subscriberId, publicSiteId).ConfigureAwait(false);

            // PartnerOffboardedEvent applies from Active, and PartnerOffboardedAfterQuanotiaEvent
            // applies from QuanotiaOffboarded.
            if (IsActionAllowed(currentState, SubscriptionEvent.PartnerOffboardedEvent))
            {
                return await CompleteEvent(subscriberId, publicSiteId, additionalData, SubscriptionEvent.PartnerOffboardedEvent).ConfigureAwait(false);
            }
            else if (IsActionAllowed(currentState, SubscriptionEvent.PartnerOffboardedAfterQuanotiaEvent))
            {
                return await CompleteEvent(subscriberId, publicSiteId, additionalData, SubscriptionEvent.PartnerOffboardedAfterQuanotiaEvent).ConfigureAwait(false);
            }
            else
            {
                return new MethodResult
                {
                    Success = false,
                    Message = "Unable to SetPartnerOffboarded, due to current subscription state."
                };
            }
        }

        /// <summary>
        /// Mirrors CompletePartnerOnboarding: it resolves the same two values and returns the same
        /// Insufficient Access result when either is missing.
        /// </summary>
        public async Task<SubscriberStatePartnerEventDto> CompletePartnerOffboarding(string loggedInUserId, string partnerName, string serialNumber)
        {
            int? subscriptionId = await subscriptionRepository.GetSubscriberIdFromName(partnerName).ConfigureAwait(false);
            string publicSiteId = await siteRepository.GetPublicSiteIdAsync(loggedInUserId, serialNumber, CancellationToken.None).ConfigureAwait(false);
            if (!subscriptionId.HasValue || string.IsNullOrEmpty(publicSiteId))
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, null, new MethodResult(false, "Insufficient Access."));
            }
            return await CompletePartnerOffboardingTrusted(subscriptionId.Value, publicSiteId).ConfigureAwait(false);
        }

        /// <summary>
        /// Offboarding counterpart of CompletePartnerOnboardingTrusted. Details whose state is
        /// already Inactive, PartnerOffboarded or Offboarded return without an event. Active and
        /// QuanotiaOffboarded lead to one of the two partner offboarding events. QuanotiaOnboarded,
        /// PartnerOnboarded and Onboarded end in the reconcile failure.
        /// </summary>
        public async Task<SubscriberStatePartnerEventDto> CompletePartnerOffboardingTrusted(int subscriptionId, string publicSiteId)
        {
            SubscriberExtendedDto currentState = await subscriptionRepository.GetSubscriptionExtendedDetailsTrustedAsync(true, false, publicSiteId, subscriptionId).ConfigureAwait(false);
            SubscriberStatePartnerEventDto partnerEvent = GetSubscriberStatePartnerEventDtoFromStateOffboarding(currentState, publicSiteId);
            if (currentState == null || partnerEvent.PartnerEventComplete)
            {
                return partnerEvent;
            }
            // Here an unparseable State falls back to Active, so the first event tried is
            // PartnerOffboardedEvent. As with onboarding, CompleteEvent rechecks the stored state.
            if (!Enum.TryParse(currentState.State, out SubscriptionState stateEnum))
            {
                stateEnum = SubscriptionState.Active;
            }
            SubscriptionEvent eventToProcess;

            if (IsActionAllowed(stateEnum, SubscriptionEvent.PartnerOffboardedEvent))
            {
                eventToProcess = SubscriptionEvent.PartnerOffboardedEvent;
            }
            else if (IsActionAllowed(stateEnum, SubscriptionEvent.PartnerOffboardedAfterQuanotiaEvent))
            {
                eventToProcess = SubscriptionEvent.PartnerOffboardedAfterQuanotiaEvent;
            }
            else
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, currentState, new MethodResult(false, "Unable to reconcile the current state of this subscription."));
            }
            MethodResult eventResult = await CompleteEvent(subscriptionId, publicSiteId, null, eventToProcess).ConfigureAwait(false);
            if (eventResult.Success)
            {
                // Reloaded so the DTO carries the state after offboarding.
                SubscriberExtendedDto newState = await subscriptionRepository.GetSubscriptionExtendedDetailsTrustedAsync(true, false, publicSiteId, subscriptionId).ConfigureAwait(false);
                return new SubscriberStatePartnerEventDto(publicSiteId, true, false, newState, MethodResult.GetSuccess());
            }
            return new SubscriberStatePartnerEventDto(publicSiteId, false, false, currentState, new MethodResult(false, eventResult.Message));
        }

        /// <summary>
        /// Read-only pass-through to the repository with a fixed count argument of 100; no
        /// transition logic applies.
        /// </summary>
        public async Task<List<SubscriberStateProgressionDto>> GetUnactionedStates(int subscriberId)
        {
            return await subscriptionRepository.GetUnactionedStatesTrusted(subscriberId, 100).ConfigureAwait(false);
        }

        /// <summary>
        /// Hands the list to the repository unchanged; this class does not validate the entries.
        /// </summary>
        public async Task SetStateAsActioned(List<SubscriberStateActionedDto> actionedStates)
        {
            await subscriptionRepository.MarkStatesAsActionedTrusted(actionedStates).ConfigureAwait(false);
        }

        /// <summary>
        /// Lists sites in Onboarded, the state from which ProductUserCanLoginEvent leads to Active,
        /// passing the same fixed count of 100.
        /// </summary>
        public async Task<List<SubscriberStateProgressionDto>> GetOnboarded(int subscriberId)
        {
            return await subscriptionRepository.GetSitesInStateTrusted(subscriberId, SubscriptionState.Onboarded, 100).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes Active for each internal site id without consulting the transition table, so the
        /// new rows are Active whatever each site's prior state. Each row gets an empty string as
        /// its second argument and the current UTC time. When markAsActioned is true it also gets a
        /// second UTC timestamp, which is null otherwise; the two timestamps come from separate
        /// UtcNow reads. An empty list produces an empty batch, and a null list throws from Select.
        /// </summary>
        public async Task CompleteActivateSubscription(int subscriberId, List<string> internalSiteIds, bool markAsActioned = true)
        {
            List<SubscriberStateProgressionDto> activatedStates = internalSiteIds.Select(s => new SubscriberStateProgressionDto(subscriberId, string.Empty, s, null, null, null,
                SubscriptionState.Active, null, DateTime.UtcNow, markAsActioned ? (DateTime?)DateTime.UtcNow : null)).ToList();
            await AddStates(activatedStates, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Same as CompleteActivateSubscription but writes Inactive, returning sites to the start
        /// of the cycle directly rather than through SubscriptionDeactivatedEvent.
        /// </summary>
        public async Task CompleteDeactivateSubscription(int subscriberId, List<string> internalSiteIds, bool markAsActioned = true)
        {
            List<SubscriberStateProgressionDto> deactivatedStates = internalSiteIds.Select(s => new SubscriberStateProgressionDto(subscriberId, string.Empty, s, null, null, null,
                SubscriptionState.Inactive, null, DateTime.UtcNow, markAsActioned ? (DateTime?)DateTime.UtcNow : null)).ToList();
            await AddStates(deactivatedStates, true).ConfigureAwait(false);
        }

        /// <summary>
        /// priorStateActioned defaults to false for general callers, both bulk helpers pass true,
        /// and the flag is forwarded unchanged.
        /// </summary>
        public async Task AddStates(List<SubscriberStateProgressionDto> siteStates, bool priorStateActioned = false)
        {
            await subscriptionRepository.AddNewStatesTrusted(siteStates, priorStateActioned).ConfigureAwait(false);
        }

        /// <summary>
        /// An event is allowed exactly when the (state, event) pair is a key in the table; the
        /// resulting state is not inspected. Public so callers can test a move before attempting
        /// it.
        /// </summary>
        public bool IsActionAllowed(SubscriptionState currentState, SubscriptionEvent requestedAction)
        {
            return stateAfterAction.ContainsKey((currentState, requestedAction));
        }

        private void ThrowOnNotAllowedAction(SubscriptionState currentState, SubscriptionEvent requestedAction)
        {
            if (!IsActionAllowed(currentState, requestedAction))
            {
                throw new Exception($"Unable to perform the action {requestedAction} while the subscription is in the state of {currentState}.");
            }
        }

        /// <summary>
        /// Callers must have checked IsActionAllowed; an unknown pair throws a plain Exception
        /// rather than returning a default state.
        /// </summary>
        private SubscriptionState GetNewState(SubscriptionState statePrior, SubscriptionEvent actionPerformed)
        {
            if (!stateAfterAction.ContainsKey((statePrior, actionPerformed)))
                throw new Exception("Did you check IsActionAllowed() before doing this?");

            return stateAfterAction[(statePrior, actionPerformed)];
        }

        /// <summary>
        /// Maps details to the onboarding DTO, all as successes: Active gets both flags true,
        /// Onboarded and PartnerOnboarded only the first, and every other state neither. Null
        /// details give the Insufficient Access failure, and an unparseable State counts as
        /// Inactive.
        /// </summary>
        private SubscriberStatePartnerEventDto GetSubscriberStatePartnerEventDtoFromStateOnboarding(SubscriberExtendedDto subscriberState, string publicSiteId)
        {
            if (subscriberState == null)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, null, new MethodResult(false, "Insufficient Access."));
            }
            if (!Enum.TryParse(subscriberState.State, out SubscriptionState state))
            {
                state = SubscriptionState.Inactive;
            }

            if (state == SubscriptionState.Active)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, true, true, subscriberState, MethodResult.GetSuccess());
            }
            else if (state == SubscriptionState.Onboarded || state == SubscriptionState.PartnerOnboarded)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, true, false, subscriberState, MethodResult.GetSuccess());
            }
            return new SubscriberStatePartnerEventDto(publicSiteId, false, false, subscriberState, MethodResult.GetSuccess());
        }

        /// <summary>
        /// Offboarding mapping: Inactive gets both flags, Offboarded and PartnerOffboarded only the
        /// first, and other states neither. Because an unparseable State falls back to Active, such
        /// a value is reported as not yet offboarded rather than finished.
        /// </summary>
        private SubscriberStatePartnerEventDto GetSubscriberStatePartnerEventDtoFromStateOffboarding(SubscriberExtendedDto subscriberState, string publicSiteId)
        {
            if (subscriberState == null)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, false, false, null, new MethodResult(false, "Insufficient Access."));
            }
            if (!Enum.TryParse(subscriberState.State, out SubscriptionState state))
            {
                state = SubscriptionState.Active;
            }

            if (state == SubscriptionState.Inactive)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, true, true, subscriberState, MethodResult.GetSuccess());
            }
            else if (state == SubscriptionState.Offboarded || state == SubscriptionState.PartnerOffboarded)
            {
                return new SubscriberStatePartnerEventDto(publicSiteId, true, false, subscriberState, MethodResult.GetSuccess());
            }
            return new SubscriberStatePartnerEventDto(publicSiteId, false, false, subscriberState, MethodResult.GetSuccess());
        }
    }
}
