/*
 * Holds one system status snapshot for a device: nested status objects for each subsystem plus
 * identity, version and timing fields, serialized with Newtonsoft.Json. Opt-in serialization means
 * only members marked JsonProperty are written or read, so DeviceId stays out of the JSON. The
 * SystemStatus attributes attach log level, role, visibility, units and range metadata to the
 * members that carry them. Clone produces a copy whose nested status objects are cloned one by
 * one, and Deserialize hands raw text to the conversion routine.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using static SystemStatusEnums;

    [JsonObject(MemberSerialization.OptIn)]
    public class SystemStatus : ICloneable
    {
        /// <summary>
        /// Integer precision settings, one per electrical quantity named, visible only within the
        /// assembly.
        /// </summary>
        internal const int WattPrecision = 0;
        internal const int KiloWattPrecision = 2;
        internal const int AmperePrecision = 2;
        internal const int VoltPrecision = 2;
        internal const int FrequencyPrecision = 2;
        internal const int VoltAmpsPrecision = 2;

        public SystemStatus()
        {
            // Only the parameterless constructor defaults the schema version to 2.0; the full
            // constructor stores whatever version it is passed, including null.
            SchemaVersion = new Version(2, 0);
        }

        /// <summary>
        /// Assigns every argument to its property unchanged, so lists and nested objects are shared
        /// with the caller, not copied; conversionIssues lands in ConversionInfos.
        /// </summary>
        public SystemStatus(string deviceId, string hardwareConfig, DataVersion dataVersion,
            Version schemaVersion,
            Generation generation,
            Guid referenceMessageId, DateTime date, long epoch,
            DREDStatus dRED, ACLoadStatus aCLoad, BackupLoadStatus backupLoad, LoadStatus load, GridStatus grid,
            InverterStatus inverter, ThirdPartyInverterStatus thirdPartyInverter,
            PVStatus pV, BatteryCabinetStatus batteryCabinet, BatteryStatus battery,
            GridInteractivePort gridInteractivePort,
            ConnectionStatus connectionStatus, List<RelayStatus> relays, OuijaBoard ouijaBoard,
            List<IoTDevice> ioTDevices, List<Error> systemStatusErrors, 
            List<Event> events, List<ConversionIssueType> conversionIssues,
            SiteLimits siteLimits)
        {
            DeviceId = deviceId;
            HardwareConfig = hardwareConfig;
            DataVersion = dataVersion;
            SchemaVersion = schemaVersion;
            Generation = generation;
            ReferenceMessageId = referenceMessageId;
            Date = date;
            Epoch = epoch;
            DRED = dRED;
            ACLoad = aCLoad;
            BackupLoad = backupLoad;
            Load = load;
            Grid = grid;
            Inverter = inverter;
            ThirdPartyInverter = thirdPartyInverter;
            PV = pV;
            BatteryCabinet = batteryCabinet;
            Battery = battery;
            GridInteractivePort = gridInteractivePort;
            ConnectionStatus = connectionStatus;
            Relays = relays;
            OuijaBoard = ouijaBoard;
            IoTDevices = ioTDevices;
            SystemStatusErrors = systemStatusErrors;
            Events = events;
            ConversionInfos = conversionIssues;
            SiteLimits = siteLimits;
        }

        /// <summary>
        /// Starts as Gen2 and keeps that value when neither the JSON nor the caller supplies one.
        /// </summary>
        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name="System generation")]
        public Generation Generation { get; set; } = Generation.Gen2;

        
        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Site Export Limits")]
        public SiteLimits SiteLimits { get; set; }

        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Data Version")]
        public DataVersion DataVersion { get; set; }

        /// <summary>
        /// Hardware configuration of the Inverter. For example, 4DSTG-XXXX
        /// </summary>
        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Hardware Config")]
        public string HardwareConfig { get; set; }

        /// <summary>
        /// Has no JsonProperty, so under opt-in serialization it is neither written to nor read
        /// from JSON and must be set in code.
        /// </summary>
        public string DeviceId { get; set; }

        [JsonProperty]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Schema Version")]
        public Version SchemaVersion { get; set; }

        /// <summary>
        /// The unique identifier for this SystemStatus
        /// </summary>
        [JsonProperty]
        public Guid ReferenceMessageId { get; set; }

        /// <summary>
        /// Read and written through SystemStatusDateFieldConverter instead of the default date
        /// handling; the attribute also carries a minimum allowed date.
        /// </summary>
        [JsonProperty]
        [SystemStatus(MinDate = "1/1/2015", LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "")]
        [Display(Name = "Time", Description = "Date and time that the system status was generated")]
        [JsonConverter(typeof(SystemStatusDateFieldConverter))]
        public DateTime Date { get; set; }

        /// <summary>
        /// The attribute range allows 0 through 9999999999, that is, up to ten digits.
        /// </summary>
        [JsonProperty]
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Epoch", Description = "Date and time as an epoch value")]
        public long Epoch { get; set; }

        [JsonProperty]
        public DREDStatus DRED { get; set; }

        [JsonProperty]
        public ACLoadStatus ACLoad { get; set; }

        [JsonProperty]
        public BackupLoadStatus BackupLoad { get; set; }

        [JsonProperty]
        public LoadStatus Load { get; set; }

        [JsonProperty]
        public GridStatus Grid { get; set; }

        [JsonProperty]
        public InverterStatus Inverter { get; set; }

        [JsonProperty]
        public ThirdPartyInverterStatus ThirdPartyInverter { get; set; }

        [JsonProperty]
        public PVStatus PV { get; set; }

        [JsonProperty]
        public BatteryCabinetStatus BatteryCabinet { get; set; }

        [JsonProperty]
        public BatteryStatus Battery { get; set; }

        [JsonProperty]
        public GridInteractivePort GridInteractivePort { get; set; }

        [JsonProperty]
        public ConnectionStatus ConnectionStatus { get; set; }

        [JsonProperty]
        public List<RelayStatus> Relays { get; set; }

        [JsonProperty]
        public OuijaBoard OuijaBoard { get; set; }

        [JsonProperty]
        public List<IoTDevice> IoTDevices { get; set; }

        /// <summary>
        /// Initialized to an empty list, so a default-constructed instance has no null error list,
        /// unlike Relays, IoTDevices and Events.
        /// </summary>
        [JsonProperty]
        public List<Error> SystemStatusErrors { get; set; } = new List<Error>();

        [JsonProperty]
        public List<Event> Events { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name="Issues", Description="Issues during conversion from ROSS2 telemetry")]
        [JsonProperty]
        public List<ConversionIssueType> ConversionInfos { get; set; }

        /// <summary>
        /// MemberwiseClone first copies every field, then each nested status object is replaced by
        /// its own Clone result, or by a new default instance when the source is null, so the copy
        /// has no null sections except ThirdPartyInverter, Events and ConversionInfos. Lists are
        /// copied with ToList, which gives new lists holding the same element objects, so changing
        /// an element through the copy also changes it in the original. Strings, the Version and
        /// the remaining fields stay shared from the shallow copy.
        /// </summary>
        public object Clone()
        {
            var ss = (SystemStatus)this.MemberwiseClone();
            ss.DRED = (DREDStatus)this.DRED?.Clone() ?? new DREDStatus();
            ss.ACLoad = (ACLoadStatus)this.ACLoad?.Clone() ?? new ACLoadStatus();
            ss.BackupLoad = (BackupLoadStatus)this.BackupLoad?.Clone() ?? new BackupLoadStatus();
            ss.Load = (LoadStatus)this.Load?.Clone() ?? new LoadStatus();
            ss.Grid = (GridStatus)this.Grid?.Clone() ?? new GridStatus();
            ss.GridInteractivePort = (GridInteractivePort)this.GridInteractivePort?.Clone() ?? new GridInteractivePort();
            ss.Inverter = (InverterStatus)this.Inverter?.Clone() ?? new InverterStatus();
            // ThirdPartyInverter stays null when the original has none, since a null one means no
            // third-party inverter.
            ss.ThirdPartyInverter = (ThirdPartyInverterStatus)this.ThirdPartyInverter?.Clone();
            ss.PV = (PVStatus)this.PV?.Clone() ?? new PVStatus();
            ss.BatteryCabinet = (BatteryCabinetStatus)this.BatteryCabinet?.Clone() ?? new BatteryCabinetStatus();
            ss.Battery = (BatteryStatus)this.Battery?.Clone() ?? new BatteryStatus();
            ss.ConnectionStatus = (ConnectionStatus)this.ConnectionStatus?.Clone() ?? new ConnectionStatus();
            // A null Relays list becomes an empty list in the copy, not null; IoTDevices and
            // SystemStatusErrors are handled the same way.
            ss.Relays = this.Relays?.ToList() ?? new List<RelayStatus>();
            ss.OuijaBoard = (OuijaBoard)this.OuijaBoard?.Clone() ?? new OuijaBoard();
            ss.IoTDevices = IoTDevices?.ToList() ?? new List<IoTDevice>();
            ss.SystemStatusErrors = SystemStatusErrors?.ToList() ?? new List<Error>();
            // Events and ConversionInfos stay null when the original is null, unlike the lists
            // above.
            ss.Events = Events?.ToList();
            ss.ConversionInfos = ConversionInfos?.ToList();
            ss.SiteLimits = (SiteLimits)this.SiteLimits?.Clone() ?? new SiteLimits();

            return ss;
        }

        /// <summary>
        /// Parsing is left entirely to Conversion.ConvertStatus; this method adds no checks of its
        /// own.
        /// </summary>
        public static SystemStatus Deserialize(string rawStatus)
        {
            return Conversion.ConvertStatus(rawStatus);
        }
    }
}
