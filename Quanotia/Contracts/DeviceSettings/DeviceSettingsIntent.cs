using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Telemetry.Enums;
using Quanotia.Units;
namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Every member except RelaySettings is nullable so a payload written by an older or newer
    /// contract still deserialises; null means "not present", not zero or false.
    /// </summary>
    public class DeviceSettingsIntent
    {
        /// <summary>
        /// These are things that don't get stored against device settings - they relate to a a grid safety profile
        /// a grid export limit, or a battery limit. The machinery above this level inspects each event and determines 
        /// what the intent object is that should be used.
        ///
        /// Use Null-reference semantics in this class, as this is used from client and server code and we need to support
        /// versioning as deserialisation occurs.
        /// </summary>
        public DeviceSettingsIntent()
        {
        }

        /// <summary>
        /// Returns a fresh instance on each read, so callers may mutate the result without
        /// affecting other users of Default.
        /// </summary>
        public static DeviceSettingsIntent Default => new DeviceSettingsIntent();

        /// <summary>
        /// Settings are grouped with a per-group modified timestamp; set the matching timestamp
        /// when changing a value in its group.
        /// </summary>
        public Guid? GridSafetyProfileId { get; set; }
        public string? GridSafetyProfileCorrelationId { get; set; }
        public Instant? GridSafetyProfileModifiedDateUtc { get; set; }

        public int? SiteExportLimitInWatts { get; set; }
        public bool? EnableSiteExportLimit { get; set; }
        public GoodWeSiteExportLimitType? SiteExportLimitType { get; set; }
        public Instant? SiteExportModifiedDateUtc { get; set; }

        public GoodWeSiteGenerationLimitType? SiteGenerationLimitType { get; set; }
        public Instant? SiteGenerationModifiedDateUtc { get; set; }

        /// <summary>
        /// The battery settings  - this will be null if they're not present.
        /// </summary>
        public bool? EnableShadowScan { get; set; }
        public Instant? EnableShadowScanModifiedUtc { get; set;}

        public bool? EnableACCoupledMode { get; set; }
        public Instant? EnableACCoupledModeModifiedUtc { get; set; }

        public string? BatteryManufacturer { get; set; }
        public string? BatteryType { get; set; }
        public int? BatteryCount { get; set; }
        public int? BatteryMaxChargeCurrent { get; set; }
        public int? BatteryMaxDischargeCurrent { get; set; }
        public int? BatteryMinSoc { get; set; }
        public int? BatteryMinOffgridSoc { get; set; }
        public int? BatteryChannel { get; set; }
        public Instant? BatterySettingsModifiedUtc { get; set; }

        /// <summary>
        /// Null here means no dual-path settings were supplied, which differs from an empty list.
        /// </summary>
        public List<DualPathBatterySettings>? DualPathBatterySettings { get; set; }

        /// <summary>
        /// Initialised to an empty list, so it is only null when a payload sets it to null
        /// explicitly.
        /// </summary>
        public List<RelaySettingsDto> RelaySettings { get; set; } = new();

        public SmartRelaySettingsDto? SmartRelaySettings { get; set; }

        public Instant? RelaySettingsModifiedUtc { get; set; }
        public Instant? SmartRelaySettingsModifiedUtc { get; set; }

        public TimeZoneAliasSettingsDto? TimeZoneAliasSettings { get; set; }
        public Instant? TimeZoneAliasSettingsModifiedUtc { get; set; }

        public bool? IsCt1Flipped { get; set; }
        public bool? IsCt2Flipped { get; set; }
        public Instant? CtFlippedModifiedUtc { get; set; }

        public Instant? TelemetryPeriodModifiedUtc { get; set; }
        public Instant? DataTestModifiedUtc { get; set; }
        public bool? HaveDataTest { get; set; }
        public long? GridProfileDesiredVersion { get; set; }
        public Instant? ExportLimitsModifiedDateUtc { get; set; }
        public Instant? GenerationLimitsModifiedDateUtc { get; set; }
        public bool? GenerationHardLimitEnable { get; set; }
        public VoltAmps? GenerationHardLimitVA { get; set; }
        public bool? GenerationSoftLimitEnable { get; set; }
        public VoltAmps? GenerationSoftLimitVA { get; set; }
        public bool? ExportHardLimitEnable { get; set; }
        public Watt? ExportHardLimitW { get; set; }
        /// <summary>
        /// The name records the expected range of -1 to 1; nothing here enforces it.
        /// </summary>
        public decimal? PowerFactorMinus1To1 { get; set; }
        public Instant? PowerFactorModifiedUtc { get; set; }

        public bool? DredSubscribed { get; set; }
        public Instant? DredSubscribedModifiedUtc { get; set; }

        public bool? MeterConnectCheckFlag { get; set; }
        public Instant? MeterConnectCheckFlagModifiedUtc { get; set; }

        /// <summary>
        /// Site capacity and/or Site Limit value to be used by the NMI approval process
        /// </summary>
        public SiteSettingsChangeRequestDto? Site { get; set; }
    }
}
