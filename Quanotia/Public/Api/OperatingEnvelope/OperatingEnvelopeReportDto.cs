/*
 * Mutable status record for a report job: an id, a job status, a download link, a percentage and a
 * message, all set by the constructor.
 */
using Quanotia.Api.OperatingEnvelope;
using System;

namespace Quanotia.Public.Api.OperatingEnvelope

{
    public class OperatingEnvelopeReportDto
    {
        public OperatingEnvelopeReportDto(Guid id, JobRunStatus status, string downloadLink, int perecentageComplete, string message)
        {
            Id = id;
            Status = status;
            DownloadLink = downloadLink;
            PerecentageComplete = perecentageComplete;
            Message = message;
        }
        public Guid Id { get; set; }
        public JobRunStatus Status { get; set; }
        public string DownloadLink { get; set; }
        public int PerecentageComplete { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The constructor does not set this property, so it stays null until it is assigned.
        /// </summary>
        public OperatingEnvelopeComplianceReportRow ColumnDefinitions { get; set; }
    }
}
