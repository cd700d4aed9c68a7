/*
 * Describes one test within a system check. It gives the test's status, an optional error code and
 * message, its timing, and its stage and index values. It also holds a list of progress updates
 * and a context object. Each progress update is a timestamped entry with a type, a message, a
 * success flag and an optional error code. The context carries an optional telemetry message id,
 * an optional desired version id and free string data.
 */
using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Api.SystemCheck
{
    public class SystemCheckTestResultDto
    {
        /// <summary>
        /// The constructor takes fifteen positional arguments in the same order as the properties.
        /// Swapping two adjacent int arguments, such as stage, stages and index, would compile
        /// without error and store the wrong values.
        /// </summary>
        public SystemCheckTestResultDto(Guid resultId,
            string testId,
            SystemCheckTestResultStatusTransferEnum status,
            int? errorCode,
            string statusMessage,
            Duration expectedDuration,
            Instant started,
            Instant lastUpdate,
            IEnumerable<SystemCheckTestResultProgressDto> updates,
            SystemCheckTestContext context,
            Instant? resuming,
            int stage,
            int stages,
            int index,
            bool isFatalResult)
        {
            ResultId = resultId;
            TestId = testId;
            Status = status;
            ErrorCode = errorCode;
            StatusMessage = statusMessage;
            ExpectedDuration = expectedDuration;
            Started = started;
            LastUpdate = lastUpdate;
            // Updates is stored by reference, without copying.
            Updates = updates;
            Context = context;
            // Resuming is nullable, and null when no resume time is given.
            Resuming = resuming;
            Stage = stage;
            Stages = stages;
            Index = index;
            IsFatalResult = isFatalResult;
        }

        public Guid ResultId { get; }
        public string TestId { get; }
        public SystemCheckTestResultStatusTransferEnum Status { get; }
        public int? ErrorCode { get; }
        public string StatusMessage { get; }
        public Duration ExpectedDuration { get; }
        public Instant Started { get; }
        public Instant LastUpdate { get; }
        public IEnumerable<SystemCheckTestResultProgressDto> Updates { get; }
        public SystemCheckTestContext Context { get; }
        public Instant? Resuming { get; }
        public int Stage { get; }
        public int Stages { get; }
        public int Index { get; }
        public bool IsFatalResult { get; }
    }

    /// <summary>
    /// A single progress entry; ErrorCode is nullable, independent of Successful.
    /// </summary>
    public class SystemCheckTestResultProgressDto
    {
        public SystemCheckTestResultProgressDto(Instant dateAddedUtc, ProgressTypeEnum type, string message, bool successful, int? errorCode)
        {
            DateAddedUtc = dateAddedUtc;
            Type = type;
            Message = message;
            Successful = successful;
            ErrorCode = errorCode;
        }

        public Instant DateAddedUtc { get; }
        public ProgressTypeEnum Type { get; }
        public string Message { get; }
        public bool Successful { get; }

        public int? ErrorCode { get; }
    }

    /// <summary>
    /// The context is mutable and has no constructor, so every property is filled through its
    /// setter.
    /// </summary>
    public class SystemCheckTestContext
    {
        public Guid? TelemetryMessageId { get; set; }
        public int? DesiredVersionId { get; set; }
        /// <summary>
        /// Data starts as an empty dictionary, so a new context can be added to at once. It is null
        /// only if the property is later assigned null.
        /// </summary>
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }
}
