/*
 * Data access for third-party subscriptions of sites and products. It covers paging through
 * telemetry and operating-envelope work per subscriber, processing pending registrations, and
 * subscribing or unsubscribing sites and products. It also tracks each site's subscription state:
 * reading the current state, progressing it from an old to a new state with attached data, paging
 * through unactioned or in-state records, and marking them actioned.
 */
using Quanotia.Subscriptions;
using Quanotia.Data.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Data
{
    public interface ISubscriptionApiRepository
    {
        /// <summary>
        /// Pages with page and pageSize, takes the active subscription ids as a list, and takes a
        /// threshold in minutes since telemetry was last sent.
        /// </summary>
        Task<List<SubscriptionTelemetry>> GetSubscriptionTelemetryAsync(int page, int pageSize, int minutesSinceLastTelemetrySentThreshold, List<int> activeSubscriptions);
        Task<List<SiteAndSerialNumberModel>> GetActiveSerialNumbersOfUserAsync(string userId);
        Task<SubscriptionTelemetry> GetLatestSubscriptionTelemetryForDeviceAsync(string serialNumber, int subscriberId);
        /// <summary>
        /// Fetches at most batchSize pending registrations, with a maximum retry count.
        /// UpdateSubscriptionRegistrationResultAsync then records success or an error message per
        /// site and subscriber.
        /// </summary>
        Task<List<SubscriptionRegistration>> GetPendingRegistrationBatchAsync(int batchSize, int maxRetryCount, List<int> activeSubscriptions);
        Task UpdateSubscriptionRegistrationResultAsync(Guid siteId, int subscriberId, bool success, string errorMessage);
        /// <summary>
        /// Resets the active-from time for a resubscription by product serial number, while the
        /// next method does the same by public site id.
        /// </summary>
        Task ResetSubscriptionActiveFromUtcForResubscribesAsync(string serialNumber, int subscriberId);

        Task ResetSiteSubscriptionActiveFromUtcForResubscribesAsync(string publicSiteId, int subscriberId);



        /// <summary>
        /// lastSubscriptionErrorMessage may be omitted and is then null, as with
        /// lastRetrievedErrorMessage in MarkSubscriptionEnvelopesProcessedAsync.
        /// </summary>
        Task MarkSubscriptionTelemetryProcessedAsync(Guid siteId, int subscriberId, string lastMessageId,
            DateTime lastSubscriptionSentUtc, string lastSubscriptionErrorMessage = null);
        Task<List<SiteForEnvelopes>> GetSitesSubscribedForOperatingEnvelopesAsync(int page, int pageSize, int subscriberId);
        Task MarkSubscriptionEnvelopesProcessedAsync(Guid siteId, int subscriberId, string lastRetrievedErrorMessage = null);

        Task<List<SubscriptionInstaller>> GetSubscriptionInstallersAsync(int subscriberType);
        /// <summary>
        /// The area is a box of minimum and maximum longitude and latitude given as decimals.
        /// </summary>
        Task<List<SiteAndSerialNumberWithExportLimit>> GetInvertersInArea(int subscriberId, decimal minLongitude, decimal maxLongitude, decimal minLatitude, decimal maxLatitude);

        Task<List<SubscriberDTO>> GetSubscriptionsDetailsAsync(bool isSupportUser, string quanotiaProdusctSn);

        Task<List<SubscriberExtendedDto>> GetSiteSubscriptionsExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId);

        /// <summary>
        /// Same parameters and return type as GetSiteSubscriptionsExtendedDetailsTrustedAsync,
        /// under a separate name.
        /// </summary>
        Task<List<SubscriberExtendedDto>> GetSiteSubscriptionsExtendedDetailsTrustedAsync2(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId);

        Task<SubscriberExtendedDto> GetSubscriptionExtendedDetailsTrustedAsync(bool onlyRestrictedTypes, bool isSupportUser, string publicSiteId, int subscriptionId);

        Task SaveSubscriptionInstallationRequirements
            (string serialNumber, string premiseId = null, string installerId = null);

        Task SaveSubscriptionForProductAsync(
            string serialNumber, int subscriptionId, string installerId);

        Task SubscribeSiteAsync(string loggedInUserId, string publicSiteId, int subscriberId);

        Task<SubscriptionState> GetCurrentStateTrusted(int subscriberId, string publicSiteId);
        /// <summary>
        /// Takes the old state and the new state, with state data, to move a site from one to the
        /// other for a subscriber.
        /// </summary>
        Task ProgressStateTrusted(int subscriberId, string publicSiteId, SubscriptionState oldState, string stateData, SubscriptionState newState);

        /// <summary>
        /// pageSize defaults to 100 here and in GetSitesInStateTrusted.
        /// </summary>
        Task<List<SubscriberStateProgressionDto>> GetUnactionedStatesTrusted(int subscriberId, int pageSize = 100);
        Task<List<SubscriberStateProgressionDto>> GetSitesInStateTrusted(int subscriberId, SubscriptionState state, int pageSize = 100);

        Task MarkStatesAsActionedTrusted(List<SubscriberStateActionedDto> actionedStates);

        /// <summary>
        /// priorStateActioned defaults to false when omitted.
        /// </summary>
        Task AddNewStatesTrusted(List<SubscriberStateProgressionDto> newSubscriberStates, bool priorStateActioned = false);

        Task RemoveSubscriptionForProductAsync
            (string serialNumber, int subscriptionId, string installerId);

        Task RemoveSubscriptionForSiteAsync
            (string publicSiteId, int subscriberId, string loggedInUserId);

        Task<IReadOnlyList<string>> GetOwnedProductSerialNumbersAsync(string userId);
        /// <summary>
        /// Returns a nullable int, so a name or partner id with no matching subscriber can come
        /// back as null.
        /// </summary>
        Task<int?> GetSubscriberIdFromName(string subscriberName);
        Task<int?> GetSubscriberIdFromPartnerUserId(string partnerId);

        Task AddSiteToVPPAsync(string siteId, int subscriberId);
        Task RemoveSiteToVPPAsync(string siteId, int subscriberId);

        Task ManageAmberUsersAsync(string subscriberName);

        Task<SiteAndSerialNumberModel> GetPublicSiteIdFromSerialNumberAsync(string serialNumber);
    }
}
