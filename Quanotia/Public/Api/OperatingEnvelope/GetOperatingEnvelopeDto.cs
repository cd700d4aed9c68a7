/*
 * Immutable read model for one stored operating envelope. It holds the event id, Nmi and site id,
 * the scheduled window, five nullable limits, a network-level flag, optional reported start and
 * finish times, and a status.
 */
using System;

namespace Quanotia.Public.Api.OperatingEnvelope

{
    public class GetOperatingEnvelopeDto
    {
        /// <summary>
        /// Unlike the create requests, the scheduled start and end are non-nullable here, so a
        /// caller must supply both. The limits stay nullable, and a null means no value for that
        /// limit.
        /// </summary>
        public GetOperatingEnvelopeDto(
            string eventId,
            string nmi,
            string siteId,
            DateTime startAtUtc,
            DateTime endAtUtc,
            int? maxImportPowerW,
            int? maxExportPowerW,
            int? maxDischargePowerW,
            int? maxChargePowerW,
            int? maxGenerationPowerVA,
            bool isNetworkLevel,
            DateTime? reportedStartUtc,
            DateTime? reportedFinishUtc,
            OperatingEnvelopeStatus status)
        {
            EventId = eventId;
            Nmi = nmi;
            SiteId = siteId;
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            MaxImportPowerW = maxImportPowerW;
            MaxExportPowerW = maxExportPowerW;
            MaxDischargePowerW = maxDischargePowerW;
            MaxChargePowerW = maxChargePowerW;
            MaxGenerationPowerVA = maxGenerationPowerVA;
            IsNetworkLevel = isNetworkLevel;
            ReportedStartUtc = reportedStartUtc;
            ReportedFinishUtc = reportedFinishUtc;
            Status = status;
        }

        public string EventId { get; }
        public string Nmi { get; }
        public string SiteId { get; }
        /// <summary>
        /// Scheduled window, separate from the Reported times below.
        /// </summary>
        public DateTime StartAtUtc { get; }
        public DateTime EndAtUtc { get; }
        public int? MaxImportPowerW { get; }
        public int? MaxExportPowerW { get; }
        public int? MaxDischargePowerW { get; }
        public int? MaxChargePowerW { get; }
        public int? MaxGenerationPowerVA { get; }
        public bool IsNetworkLevel { get; }
        /// <summary>
        /// Stay null until a start or finish has been reported. Either can be set without the
        /// other.
        /// </summary>
        public DateTime? ReportedStartUtc { get; }
        public DateTime? ReportedFinishUtc { get; }
        public OperatingEnvelopeStatus Status { get; }
    }
}
