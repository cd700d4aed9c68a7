/*
 * Declares the asynchronous data-access contract for operating envelopes, per-site subscriber
 * constraints, DOE compliance report runs and group membership, and every member returns a Task.
 * Calls that create, delete or change envelope end times take an authenticated user id, while the
 * queries take a product database user id. Report runs are added, fetched and updated through
 * separate calls.
 */
using Quanotia.Data.Models;
using Quanotia.Data.Models.DOEComplianceReport;
using Quanotia.Data.Models.OperatingEnvelope;
using Quanotia.Public.Api.OperatingEnvelope;

namespace Quanotia.Data.Repositories;

public interface IOperatingEnvelopeRepository
{
    Task<List<SiteSubscriberConstraint>> GetSubscriberSiteConstraintsAsync(Guid siteId);

    /// <summary>
    /// The cancelled and new constraint sets for one subscriber on one site are passed together in
    /// a single call.
    /// </summary>
    Task UpdateSiteConstraintsForSubscriptionAsync(
        Guid siteId,
        int subscriberId,
        IEnumerable<SiteSubscriberConstraint> cancelledConstraints,
        IEnumerable<SiteSubscriberConstraint> newConstraints);

    /// <summary>
    /// The caller supplies the current UTC time that decides which sites are due.
    /// </summary>
    Task<List<SiteForConstraintsRefresh>> GetSitesRequiringConstraintsRefreshAsync(DateTime utcNow);

    Task<List<CreateOperatingEnvelopeResponseDto>> CreateOperatingEnvelopesAsync(
        string authenticatedRbUserId,
        List<CreateOperatingEnvelopeDto> requests,
        bool isNetworkLevel);

    /// <summary>
    /// Takes the same parameters and returns the same result type as CreateOperatingEnvelopesAsync,
    /// so a call site can use either one.
    /// </summary>
    Task<List<CreateOperatingEnvelopeResponseDto>> CreateOperatingEnvelopesTrustedAsync(
        string authenticatedRbUserId,
        List<CreateOperatingEnvelopeDto> requests,
        bool isNetworkLevel);

    /// <summary>
    /// Creates one envelope from a request that carries a group, and returns a string instead of a
    /// response list.
    /// </summary>
    Task<string> CreateOperatingEnvelopeAsync(
        string authenticatedRbUserId,
        CreateOperatingEnvelopeWithGroupRequestDto request,
        bool isNetworkLevel);

    Task DeleteOperatingEnvelopeAsync(
        string authenticatedRbUserId,
        string eventId);

    Task DeleteAllOperatingEnvelopesAsync(
        string productDbQuanotiaUserId);

    Task UpdateOperatingEnvelopeEndTimeAsync(
        string authenticatedRbUserId,
        string eventId,
        DateTime endTimeUtc);

    Task<List<GetOperatingEnvelopeDto>> GetOperatingEnvelopeForGroupAsync(
        string productDbQuanotiaUserId,
        string groupName,
        int? pastHours);

    /// <summary>
    /// When callerName is omitted, the compiler fills it with the calling member's name through
    /// CallerMemberName.
    /// </summary>
    Task<List<GetOperatingEnvelopeDto>> GetOperatingEnvelopesForSiteAsync(
        string productDbQuanotiaUserId,
        IEnumerable<string> nmis,
        IEnumerable<string> siteIds,
        int? pastHours,
        [System.Runtime.CompilerServices.CallerMemberName] string callerName = "");

    Task<List<GetOperatingEnvelopeDto>> GetOperatingEnvelopesForEventIdAsync(
        string productDbQuanotiaUserId,
        string eventId,
        int? pastHours);

    Task UpdateDOEComplianceReportRunAsync(
        DOEComplianceReportRun exportRun,
        CancellationToken cancellationToken);

    Task<int> AddDOEComplianceReportRunAsync(
        string productDbQuanotiaUserId,
        DOEComplianceReportRun exportRun,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes no user id, and the nullable result means callers must handle getting no pending run.
    /// </summary>
    Task<DOEComplianceReportRun?> GetAPendingDOEComplianceReportRunAsync(
        CancellationToken cancellationToken);

    Task<DOEComplianceReportRun?> GetDOEComplianceReportRunAsync(
        string productDbQuanotiaUserId,
        Guid id,
        CancellationToken cancellationToken);

    Task<List<DOEComplianceReportData>> GetDOEComplianceReportDataAsync(
        IEnumerable<string> publicSiteIds,
        CancellationToken cancellationToken);

    Task<List<SiteBasics>> GetGroupSystemsAsync(
        string productDbQuanotiaUserId,
        string groupName);

    Task UpdateGroupMembershipsAsync();
    
    /// <summary>
    /// The caller supplies both the point in time and the grace period allowed for device
    /// confirmation.
    /// </summary>
    Task<List<OperatingEnvelopeForStatusReporting>> GetEnvelopesThatShouldHaveBeenActionedAsync(
        DateTime atUtc,
        TimeSpan gracePeriodForDeviceConfirmation);

    Task SaveEnvelopeAcknowledgments(List<OperatingEnvelopeAcknowledgment> envelopeAcknowledgments);
}
