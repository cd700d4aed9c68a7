/*
 * Snapshot of a device's grid safety state. It holds the profile the device should have,
 * compliance and acknowledgement results, the last telemetry message, which profile families it
 * supports, and twin version data. Most properties have setters, but the twin version, the profile
 * change desired version and the two dates are get-only, so only the constructor sets them.
 * DeviceReceivedProfile derives from the twin version data whether the device has taken the
 * profile.
 */
using System;
using System.Collections.Generic;
using NodaTime;
using Quanotia.Contracts.Api.Settings.Models;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyProfileSnapshotDto
    {
        public GridSafetyProfileSnapshotDto(Guid intendedProfileId, string intendedProfileName, GridSafetyProfileStatusEnum profileStatus,
            bool isCompliant, string correlationId, bool isAcknowledged, IEnumerable<GridSafetyComplianceResultDto> complianceErrors, IEnumerable<string> acknowledgmentDifferences,
            Guid? telemetryMessageId, Instant? telemetryTimestamp, bool supportsAS477722020GridProfiles, bool supportsAS477722024GridProfiles,
            TwinVersionDto twinVersionDto, long? profileChangeDesiredVersion, LocalDate? installationLocalDate, LocalDate localDateAS477722020IsMandated)
        {
            IntendedProfileId = intendedProfileId;
            IntendedProfileName = intendedProfileName;
            ProfileStatus = profileStatus;
            IsCompliant = isCompliant;
            CorrelationId = correlationId;
            IsAcknowledged = isAcknowledged;
            ComplianceErrors = complianceErrors;
            AcknowledgmentDifferences = acknowledgmentDifferences;
            TelemetryMessageId = telemetryMessageId;
            TelemetryTimestamp = telemetryTimestamp;
            SupportsAS477722020GridProfiles = supportsAS477722020GridProfiles;
            SupportsAS477722024GridProfiles = supportsAS477722024GridProfiles;
            TwinVersionDto = twinVersionDto;
            ProfileChangeDesiredVersion = profileChangeDesiredVersion;
            InstallationLocalDate = installationLocalDate;
            LocalDateAS477722020IsMandated = localDateAS477722020IsMandated;
        }
        public Guid IntendedProfileId { get; set; }
        public string IntendedProfileName { get; set; }
        public GridSafetyProfileStatusEnum ProfileStatus { get; set; }
        public bool IsCompliant { get; set; }
        public string CorrelationId { get; set; }
        public bool IsAcknowledged { get; set; }
        public IEnumerable<GridSafetyComplianceResultDto> ComplianceErrors { get; set; }
        public IEnumerable<string> AcknowledgmentDifferences { get; set; }
        public Guid? TelemetryMessageId { get; set; }
        public Instant? TelemetryTimestamp { get; set; }
        /// <summary>
        /// Set once by the constructor and read by DeviceReceivedProfile, so it must be non-null
        /// whenever that property is read.
        /// </summary>
        public TwinVersionDto TwinVersionDto { get; }
        public long? ProfileChangeDesiredVersion { get; }

        public bool SupportsAS477722020GridProfiles { get; set; }

        public bool SupportsAS477722024GridProfiles { get; set; }

        public LocalDate? InstallationLocalDate { get; }

        public LocalDate LocalDateAS477722020IsMandated { get; }

        /// <summary>
        /// When a profile change recorded its own desired version, the device counts as having the
        /// profile once its reported version reaches that version. Otherwise the twin's latest
        /// desired version is the bar. Example: with ProfileChangeDesiredVersion 7, a reported
        /// version of 6 gives false, and 7 or 8 gives true.
        /// </summary>
        public bool DeviceReceivedProfile => ProfileChangeDesiredVersion != null ? ( TwinVersionDto.CorrespondingReportedVersion >= ProfileChangeDesiredVersion )
            : TwinVersionDto.CorrespondingReportedVersion >= TwinVersionDto.LatestDesiredVersion;
    }
}
