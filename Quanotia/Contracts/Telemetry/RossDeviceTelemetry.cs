using Newtonsoft.Json;
using Quanotia.Contracts.Network;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Ross device telemetry message
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class RossDeviceTelemetry
    {
        /// <summary>
        /// Sets most sections to empty objects or collections so producers can fill them without
        /// null checks; the firmware update sections start null and are present only during an
        /// update.
        /// </summary>
        public RossDeviceTelemetry()
        {
            Inverter = new InverterTelemetry();
            Batteries = new BatteryTelemetry();
            OuijaBoard = new OuijaBoardTelemetry();
            BatteryCabinet = new BatteryCabinetTelemetry();
            // Null here, unlike the other sections, so a missing update reads differently from an
            // empty one.
            FirmwareUpdate = null;
            BatteryFirmwareUpdate = null;
            Relays = new Dictionary<int, RelayTelemetry>();
            SmartRelays = new Dictionary<int, SmartRelayTelemetry>();
            Dred = new DredTelemetry();
            Site = new SiteTelemetry();
            ControlledLoads = new List<LoadControlTelemetry>();
            PerformanceMonitoring = new PerformanceMonitoringTelemetry();
        }

        /// <summary>
        /// Version of this object schema.
        /// </summary>
        [JsonProperty]
        public Version SchemaVersion { get; set; } = new Version(4, 2);

        /// <summary>
        /// A unique (Guid) identifier for this message.  This is useful for network analysis tools
        /// to identify resent messages as distinct from repeat messages.
        /// </summary>
        [JsonProperty]
        public Guid MessageId { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Errors reported with this message
        /// </summary>
        [JsonProperty]
        public List<ErrorTelemetry> Errors { get; } = new List<ErrorTelemetry>();

        /// <summary>
        /// Get-only like Errors, so the list cannot be replaced or set to null, but Newtonsoft.Json
        /// can still add items into it on read.
        /// </summary>
        [JsonProperty]
        public List<EventTelemetry> Events { get; } = new List<EventTelemetry>();

        /// <summary>
        /// The instance ID of the application that produced this telemetry
        /// </summary>
        [JsonProperty]
        public string InstanceId { get; set; }

        /// <summary>
        /// UTC Timestamp
        /// </summary>
        [JsonProperty]
        public DateTime TimestampUtc { get; set; }

        /// <summary>
        /// Network Information
        /// </summary>
        [JsonProperty]
        public NetworkAdaptorsStatus Network { get; set; }

        /// <summary>
        /// Inverter information
        /// </summary>
        [JsonProperty]
        public InverterTelemetry Inverter { get; set; }

        /// <summary>
        /// Battery Information
        /// </summary>
        [JsonProperty]
        public BatteryTelemetry Batteries { get; set; }

        /// <summary>
        /// OuijaBoard Information
        /// This is optional.
        /// </summary>
        [JsonProperty]
        public OuijaBoardTelemetry OuijaBoard { get; set; }

        /// <summary>
        /// BatteryCabinet Information
        /// This is optional.
        /// </summary>
        [JsonProperty]
        public BatteryCabinetTelemetry BatteryCabinet { get; set; }

        /// <summary>
        /// Firmware update status
        /// </summary>
        [JsonProperty]
        public FirmwareUpdateTelemetry FirmwareUpdate { get; set; }

        /// <summary>
        /// Battery Firmware update status
        /// </summary>
        [JsonProperty]
        public BatteryFirmwareUpdateTelemetry BatteryFirmwareUpdate { get; set; }

        /// <summary>
        /// Inverter Schedules
        /// </summary>
        [JsonProperty]
        public ScheduleTelemetry Schedules { get; set; }

        /// <summary>
        /// GPIO based relay states
        /// </summary>
        [JsonProperty]
        public Dictionary<int, RelayTelemetry> Relays { get; set; }

        /// <summary>
        /// Stateful smart relay information
        /// </summary>
        [JsonProperty]
        public Dictionary<int, SmartRelayTelemetry> SmartRelays { get; set; }

        /// <summary>
        /// Inverter status flag states
        /// </summary>
        [JsonProperty]
        public FlagsTelemetry Flags { get; set; }

        /// <summary>
        ///  DRED specific telemetry
        /// </summary>
        [JsonProperty]
        public DredTelemetry Dred { get; set; }

        /// <summary>
        /// Site information
        /// </summary>
        [JsonProperty]
        public SiteTelemetry Site { get; set; }

        /// <summary>
        /// Maxes, mins and other stats
        /// First key is stat window (StatWindow)
        /// Second key is stat name
        /// Values is the stat
        /// </summary>
        [JsonProperty]
        public Dictionary<string, Dictionary<string, object>> Stats { get; set; }

        /// <summary>
        /// The device id of the mode of this message
        /// </summary>
        [JsonProperty]
        public string DeviceId { get; set; }

        /// <summary>
        /// The Edge id of this gateway
        /// </summary>
        [JsonProperty]
        public string EdgeId { get; set; }

        /// <summary>
        /// The number of times this gateway or its relays have rebooted due to a gateway CheckRelayState failure
        /// </summary>
        [JsonProperty]
        public int? RelayCheckFailureReboots { get; set; }

        /// <summary>
        /// This section and the ones after it are not set by the constructor and stay null until
        /// filled.
        /// </summary>
        [JsonProperty]
        public ModbusServerTelemetry ModbusServer { get; set; }

        [JsonProperty]
        public SiteCoordinatorTelemetry SiteCoordinator { get; set; }

        [JsonProperty]
        public MeterTelemetry GridMeterTelemetry { get; set; }

        [JsonProperty]
        public MeterTelemetry ThirdPartyGenerationTelemetry { get; set; }

        /// <summary>
        /// Starts as an empty list so producers can add loads directly, but its public setter still
        /// allows null.
        /// </summary>
        [JsonProperty]
        public List<LoadControlTelemetry> ControlledLoads { get; set; }

        /// <summary>
        /// Built in the constructor, unlike ModbusServer, SiteCoordinator and the meter sections,
        /// which stay null until assigned.
        /// </summary>
        [JsonProperty]
        public PerformanceMonitoringTelemetry PerformanceMonitoring { get; set; }
    }
}
