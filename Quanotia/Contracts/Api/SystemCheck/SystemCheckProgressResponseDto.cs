/*
 * Full progress view of one system check run. It covers who requested the run, when and why, the
 * software version, the overall status and the per-test results. It also records any cancellation
 * request, with the user and time.
 */
using System;
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Contracts.Api.SystemCheck
{
    public class SystemCheckProgressResponseDto
    {
        /// <summary>
        /// The arguments are positional, and requestedByUserId and serialNumber come before status,
        /// which is not the order the properties are declared in. Callers must match this
        /// constructor's order or the two strings end up in the wrong fields.
        /// </summary>
        public SystemCheckProgressResponseDto(Guid id,
            string reason,
            string version,
            Instant requestedOnUtc,
            string requestedByUserId,
            string serialNumber,
            SystemCheckStatusTransferEnum status,
            IEnumerable<SystemCheckTestResultDto> results,
            string cancellationRequestedBy,
            Instant? cancellationRequestedOnUtc)
        {
            Id = id;
            Reason = reason;
            Version = version;
            RequestedOnUtc = requestedOnUtc;
            RequestedByUserId = requestedByUserId;
            SerialNumber = serialNumber;
            Status = status;
            // Results is kept as passed, so a lazy sequence is enumerated again each time it is
            // read.
            Results = results;
            CancellationRequestedBy = cancellationRequestedBy;
            CancellationRequestedOnUtc = cancellationRequestedOnUtc;
        }

        public Guid Id { get; }
        public string Reason { get; }
        public string Version { get; }
        public Instant RequestedOnUtc { get; }
        public SystemCheckStatusTransferEnum Status { get; }
        public IEnumerable<SystemCheckTestResultDto> Results { get; }
        public string CancellationRequestedBy { get; }
        /// <summary>
        /// This is null when no cancellation was requested; CancellationRequestedBy is set
        /// alongside it.
        /// </summary>
        public Instant? CancellationRequestedOnUtc { get; }
        public string RequestedByUserId { get; }
        public string SerialNumber { get; }
    }
}
