/*
 * Drives the subscription state progressions of one subscriber. ProcessAsync turns the subclass's
 * subscriber name into an id, fetches that subscriber's unactioned state records from the state
 * manager and sends each record to a handler chosen by its state. Onboarding and offboarding
 * states ask an overridable Handle hook for a result: a completed result calls the matching
 * Complete method on the state manager, and any other result marks the record as actioned with the
 * result's state data. Site activation and deactivation add or remove the site through the
 * repository before completing, while Inactive and Active records are only acknowledged. A failure
 * on one record is logged and counted, and the loop goes on.
 */
using Microsoft.Extensions.Logging;
using Quanotia.Data;
using Quanotia.Extensions.Logging;
using Quanotia.Subscriptions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    /// <summary>
    /// Subclasses supply the subscriber name and may override the Handle hooks and most Process
    /// methods to change how each state is acted on.
    /// </summary>
    public abstract class SubscriptionEventManager : ISubscriptionEventManager
    {
        /// <summary>
        /// Kept private, so subclasses reach the state store only through the Process methods
        /// below.
        /// </summary>
        private readonly ISubscriptionStateManager stateManager;
        
        /// <summary>
        /// The name is resolved to an id through the repository; a name with no id makes
        /// ProcessAsync log an error and return without touching any state.
        /// </summary>
        public abstract string GetSubscriberName();
        protected ILoggerService LoggingService { get; }

        protected ISubscriptionApiRepository Repository { get; }

        /// <summary>
        /// Category tag passed with every Info and Error entry written here; the Critical entry in
        /// AcknowledgedAsActioned is written without it.
        /// </summary>
        private readonly IDictionary<string, string> loggingProperties = new Dictionary<string, string> { {"Category", "Site Coordinator" } };

        public SubscriptionEventManager(ISubscriptionStateManager stateManager, ISubscriptionApiRepository repository, ILoggerService loggingService)
        {
            this.stateManager = stateManager ?? throw new ArgumentNullException(nameof(stateManager));
            Repository = repository ?? throw new ArgumentNullException(nameof(repository));
            LoggingService = loggingService ?? throw new ArgumentNullException(nameof(loggingService));
        }
        /// <summary>
        /// Errors from the id lookup or from fetching states happen outside the per-record try, so
        /// they reach the caller and stop the run.
        /// </summary>
        public async Task ProcessAsync()
        {
            string subscriberName = GetSubscriberName();
            var subscriberId = await Repository.GetSubscriberIdFromName(subscriberName).ConfigureAwait(false);

            if (subscriberId == null)
            {
                LoggingService.Error($"Subscriber '{subscriberName}' not set up. Aborting", loggingProperties);
                return;
            }

            List<SubscriberStateProgressionDto> subscriptionsToAction = await stateManager.GetUnactionedStates(subscriberId.Value).ConfigureAwait(false);

            // A null list means nothing is processed and nothing is logged.
            if (subscriptionsToAction != null)
            {
                foreach (SubscriberStateProgressionDto subscription in subscriptionsToAction)
                {
                    LoggingService.Info($"Processing Site:{subscription.PublicSiteId} Subscriber:{subscription.SubscriberId} State: {subscription.State}", loggingProperties);

                    try
                    {
                        switch (subscription.State)
                        {
                            case SubscriptionState.Inactive: await ProcessInactiveAsync(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.PartnerCompletetOnboarding: await ProcessPartnerCompleteOnboardingEvent(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.QuanotiaCompletetOnboarding: await ProcessQuanotiaCompleteOnboarding(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.SiteActive: await ProcessActivateSubscription(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.Active: await ProcessActiveAsync(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.PartnerCompletetOffboarding: await ProcessPartnerCompleteOffboarding(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.QuanotiaCompletetOffboarding: await ProcessQuanotiaCompleteOffboarding(subscription).ConfigureAwait(false); break;
                            case SubscriptionState.SiteInactive: await ProcessDeactivateSubscription(subscription).ConfigureAwait(false); break;
                            // An unmapped state lands in the catch below, so it is logged and
                            // counted as a failed event like any handler error.
                            default: throw new InvalidOperationException($"Unknown subscription state: {subscription.State}");
                        }

                        // Reached only when the handler returns normally;
                        // ProcessDeactivateSubscription catches its own errors, so a failed
                        // deactivation is still counted here as processed.
                        LoggingService.TrackMetric("Subscription Event Processed", 1, subscription.State);
                    }
                    catch (Exception ex)
                    {
                        LoggingService.TrackException(ex);
                        LoggingService.Error($"Error SystemId: {subscription.PublicSiteId}  SiteId: {subscription.InternalSiteId}  Subscriber:{subscription.SubscriberId} {ex.Message} State:{subscription.State}", loggingProperties);
                        LoggingService.TrackMetric("Subscription Event Failed", 1, subscription.State);
                    }
                }
            }
        }

        /// <summary>
        /// By default every onboarding and offboarding hook returns ManualEvent, so without an
        /// override such records are only marked actioned with null state data and never completed.
        /// </summary>
        protected virtual SubscriptionEventProcessResult HandleQuanotiaCompleteOnboardingEvent(SubscriberStateProgressionDto subscription) { return SubscriptionEventProcessResult.ManualEvent; }
        protected virtual SubscriptionEventProcessResult HandleQuanotiaCompleteOffboardingEvent(SubscriberStateProgressionDto subscription) { return SubscriptionEventProcessResult.ManualEvent; }
        protected virtual SubscriptionEventProcessResult HandlePartnerCompleteOnboardingEvent(SubscriberStateProgressionDto subscription) { return SubscriptionEventProcessResult.ManualEvent; }
        protected virtual SubscriptionEventProcessResult HandlePartnerCompleteOffboardingEvent(SubscriberStateProgressionDto subscription) { return SubscriptionEventProcessResult.ManualEvent; }

        /// <summary>
        /// The completion call receives the hook's state data; it is also written to the Info log
        /// entry.
        /// </summary>
        protected virtual async Task ProcessQuanotiaCompleteOffboarding(SubscriberStateProgressionDto subscription)
        {
            var processResult = HandleQuanotiaCompleteOffboardingEvent(subscription);

            if (processResult.Completed)
            {
                await stateManager.CompleteQuanotiaOffboardedEvent(subscription.SubscriberId, subscription.PublicSiteId, processResult.StateData).ConfigureAwait(false);
                LoggingService.Info($"CompletedQuanotiaOffboardedEvent. [{subscription.SubscriberId}]  [{subscription.PublicSiteId}] sd:{processResult.StateData}", loggingProperties);
            }
            else
            {
                await UpdateState(subscription, processResult).ConfigureAwait(false);
            }
        }

        protected virtual async Task ProcessQuanotiaCompleteOnboarding(SubscriberStateProgressionDto subscription)
        {
            var processResult = HandleQuanotiaCompleteOnboardingEvent(subscription);

            if (processResult.Completed)
            {
                await stateManager.CompleteQuanotiaOnboardedEvent(subscription.SubscriberId, subscription.PublicSiteId, processResult.StateData).ConfigureAwait(false);
                LoggingService.Info($"CompletedQuanotiaOnboardedEvent. [{subscription.SubscriberId}]  [{subscription.PublicSiteId}] sd:{processResult.StateData}", loggingProperties);
            }
            else
            {
                await UpdateState(subscription, processResult).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inactive and Active records need no work beyond acknowledgement.
        /// </summary>
        protected virtual async Task ProcessInactiveAsync(SubscriberStateProgressionDto subscription)
        {
            await AcknowledgedAsActioned(subscription).ConfigureAwait(false);
        }

        protected virtual async Task ProcessActiveAsync(SubscriberStateProgressionDto subscription)
        {
            await AcknowledgedAsActioned(subscription).ConfigureAwait(false);
        }

        /// <summary>
        /// Acknowledges a record only once: a record that already has an actioned time is left
        /// alone.
        /// </summary>
        private async Task AcknowledgedAsActioned(SubscriberStateProgressionDto subscription)
        {
            if (subscription.StateActionedAtUtc == null)
            {
                // Without a state id there is nothing to mark, so this logs at Critical level and
                // returns instead of throwing, and ProcessAsync still counts the event as
                // processed.
                if (subscription.SiteSubscriberStateId == null)
                {
                    LoggingService.Critical($"[PRM] Failed to acknowledge state as SubscriptionStateId is null. Site: {subscription.PublicSiteId} Subscriber:{subscription.SubscriberId}");
                    return;
                }

                // Inside this branch StateActionedAtUtc is always null, so the actioned time is
                // always the current UTC time.
                var actioned = new SubscriberStateActionedDto(subscription.SiteSubscriberStateId.Value, subscription.StateActionedAtUtc ?? DateTime.UtcNow);
                await stateManager.SetStateAsActioned(new List<SubscriberStateActionedDto> { actioned });
            }
        }

        /// <summary>
        /// Private, unlike the Quanotia offboarding handler, so subclasses change its outcome only
        /// through HandlePartnerCompleteOffboardingEvent.
        /// </summary>
        private async Task ProcessPartnerCompleteOffboarding(SubscriberStateProgressionDto subscription)
        {
            var processResult = HandlePartnerCompleteOffboardingEvent(subscription);

            if (processResult.Completed)
            {
                await stateManager.CompletePartnerOffboardedEvent(subscription.SubscriberId, subscription.PublicSiteId, processResult.StateData).ConfigureAwait(false);
                LoggingService.Info($"CompletePartnerOffboardedEvent [{subscription.SubscriberId}]  [{subscription.PublicSiteId}]", loggingProperties);
            }
            else
            {
                await UpdateState(subscription, processResult).ConfigureAwait(false);
            }
        }


        /// <summary>
        /// ProcessAsync awaits this without using the returned result; it is the only handler that
        /// also logs on the non-completed path.
        /// </summary>
        private async Task<SubscriptionEventProcessResult> ProcessPartnerCompleteOnboardingEvent(SubscriberStateProgressionDto subscription)
        {
            var processResult = HandlePartnerCompleteOnboardingEvent(subscription);

            if (processResult.Completed)
            {
                await stateManager.CompletePartnerOnboardedEvent(subscription.SubscriberId, subscription.PublicSiteId, processResult.StateData).ConfigureAwait(false);
                LoggingService.Info($"CompletePartnerOnboardedEvent [{subscription.SubscriberId}]  [{subscription.PublicSiteId}]", loggingProperties);
            }
            else
            {
                await UpdateState(subscription, processResult).ConfigureAwait(false);
                LoggingService.Info($"Updated State for CompletePartnerOnboardedEvent [{subscription.SubscriberId}]  [{subscription.PublicSiteId}]", loggingProperties);
            }

            return processResult;
        }

        /// <summary>
        /// The site is removed first; if that call throws, CompleteDeactivateSubscription is
        /// skipped and the error is only tracked, with no Error log entry and no failure metric.
        /// </summary>
        protected virtual async Task ProcessDeactivateSubscription(SubscriberStateProgressionDto subscription)
        {
            try
            {
                await Repository.RemoveSiteToVPPAsync(subscription.InternalSiteId, subscription.SubscriberId).ConfigureAwait(false);
                await stateManager.CompleteDeactivateSubscription(subscription.SubscriberId, new List<string> { subscription.InternalSiteId }).ConfigureAwait(false);
                LoggingService.Info($"DeactivateSubscription [{subscription.SubscriberId}]  [{subscription.PublicSiteId}]", loggingProperties);
            }
            catch (Exception ex)
            {
                LoggingService.TrackException(ex);
            }
        }
        /// <summary>
        /// Not wrapped in a try, so a failed AddSiteToVPPAsync skips the completion call and
        /// reaches ProcessAsync's catch, which logs it and counts it as failed.
        /// </summary>
        protected virtual async Task ProcessActivateSubscription(SubscriberStateProgressionDto subscription)
        {
            await Repository.AddSiteToVPPAsync(subscription.InternalSiteId, subscription.SubscriberId).ConfigureAwait(false);
            await stateManager.CompleteActivateSubscription(subscription.SubscriberId, new List<string> { subscription.InternalSiteId }).ConfigureAwait(false);
            LoggingService.Info($"CompleteActivateSubscription [{subscription.SubscriberId}]  [{subscription.PublicSiteId}]", loggingProperties);
        }

        /// <summary>
        /// Unlike AcknowledgedAsActioned, this runs even when the record already has an actioned
        /// time, keeping that time and attaching the new state data; a missing state id is sent as
        /// 0 rather than stopping.
        /// </summary>
        private async Task UpdateState(SubscriberStateProgressionDto subscription, SubscriptionEventProcessResult processResult)
        {
            var actioned = new SubscriberStateActionedDto(subscription.SiteSubscriberStateId ?? 0, subscription.StateActionedAtUtc ?? DateTime.UtcNow, processResult.StateData);
            await stateManager.SetStateAsActioned(new List<SubscriberStateActionedDto> { actioned }).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Outcome of a Handle hook; the manager branches on Completed and passes StateData on to the
    /// state store.
    /// </summary>
    public class SubscriptionEventProcessResult
    {
        /// <summary>
        /// The success argument becomes Completed; for example new
        /// SubscriptionEventProcessResult(stateData: "x") is completed with Actioned false.
        /// </summary>
        public SubscriptionEventProcessResult(bool success = true, bool actioned = false, string message = null, string stateData = null, SubscriptionState? newState = null)
        {
            Completed = success;
            Actioned = actioned;
            Message = message;
            StateData = stateData;
        }

        public bool Completed { get; }
        public bool Actioned { get; }
        public string Message { get; }
        public string StateData { get; }
        public SubscriptionState? TargetState { get; set; }

        /// <summary>
        /// Not completed and not actioned, so the manager takes the UpdateState path. Each access
        /// builds a new instance.
        /// </summary>
        public static SubscriptionEventProcessResult ManualEvent => new SubscriptionEventProcessResult(success: false);

        /// <summary>
        /// With Completed false, this also goes through UpdateState in the manager; it differs from
        /// ManualEvent only in Actioned being true.
        /// </summary>
        public static SubscriptionEventProcessResult CallToActionSent => new SubscriptionEventProcessResult(success: false, actioned: true);

        /// <summary>
        /// Completed true with null state data, so the matching Complete method on the state
        /// manager is called with null.
        /// </summary>
        public static SubscriptionEventProcessResult EventCompleted => new SubscriptionEventProcessResult(success: true);
    }
}
