/*
 * Read-only snapshot of one operating envelope event for status reporting. It holds the event
 * window, the optional import, export, charge, discharge and generation limits, the site
 * identifiers, the publish and reported start and finish times, a status string and the site's
 * devices. The constructor copies every argument into a get-only property without validating it.
 */
using System;
using System.Collections.Generic;
using NodaTime.Extensions;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Dashboard;

namespace Quanotia.Data.Models.OperatingEnvelope
{
    public class OperatingEnvelopeForStatusReporting
    {
        /// <summary>
        /// The limits are nullable, so a null limit means no value was given for that limit. The
        /// reported start and finish stay null until they are reported.
        /// </summary>
        public OperatingEnvelopeForStatusReporting(string eventId, DateTime startAtUtc, DateTime endAtUtc, int? maxImportPowerW, int? maxExportPowerW, Guid internalSiteId, string publicSiteId, int? maxDischargePowerW, int? maxChargePowerW, int? maxGenerationPowerVA, bool isNetworkLevel, DateTime publishedTimeUtc, DateTime? reportedStartUtc, DateTime? reportedFinishUtc, string status, List<BaseAboutDeviceLite> siteDevices)
        {
            EventId = eventId;
            StartAtUtc = startAtUtc;
            EndAtUtc = endAtUtc;
            MaxImportPowerW = maxImportPowerW;
            MaxExportPowerW = maxExportPowerW;
            InternalSiteId = internalSiteId;
            PublicSiteId = publicSiteId;
            MaxDischargePowerW = maxDischargePowerW;
            MaxChargePowerW = maxChargePowerW;
            MaxGenerationPowerVA = maxGenerationPowerVA;
            IsNetworkLevel = isNetworkLevel;
            PublishedTimeUtc = publishedTimeUtc;
            ReportedStartUtc = reportedStartUtc;
            ReportedFinishUtc = reportedFinishUtc;
            Status = status;
            SiteDevices = siteDevices;
        }

        public string EventId { get; }
        public DateTime StartAtUtc { get; }
        public DateTime EndAtUtc { get; }
        public int? MaxImportPowerW { get; }
        public int? MaxExportPowerW { get; }
        public Guid InternalSiteId { get; }
        public string PublicSiteId { get; }
        public int? MaxDischargePowerW { get; }
        public int? MaxChargePowerW { get; }
        public int? MaxGenerationPowerVA { get; }
        public bool IsNetworkLevel { get; }
        public DateTime PublishedTimeUtc { get; }
        public DateTime? ReportedStartUtc { get; }
        public DateTime? ReportedFinishUtc { get; }
        public string Status { get; }
        /// <summary>
        /// Holds the caller's list reference, not a copy. Its elements compare equal by serial
        /// number (ignoring case) and phase.
        /// </summary>
        public List<BaseAboutDeviceLite> SiteDevices { get; }
    }
}
