/*
 * Holds one device's reference settings as a mutable set of mostly nullable values, where null
 * means the setting was not supplied. Three constructors fill it in different ways: an empty one
 * for setting properties one at a time, a two-argument one that uses a single serial number for
 * both the settings and the device serial, and a long optional-parameter one that copies each
 * argument into its matching property, some under a different name. Properties that no constructor
 * sets, such as the watchdog fields, ProcessingSerialNumber and the export and generation limit
 * strings, are filled only through their setters.
 */
using System;

namespace Quanotia.Data.Models
{
    public class BatchReferenceData
    {
        /// <summary>
        /// Leaves every property at its default: null for reference and nullable types, and false
        /// for FlipBuySellValues and LogTelemetryOnError.
        /// </summary>
        public BatchReferenceData() { }

        /// <summary>
        /// A call with exactly a string and a bool binds here rather than to the optional-parameter
        /// constructor, because C# prefers the candidate that omits no optional arguments.
        /// </summary>
        public BatchReferenceData(string serialNumber, bool flipBuySellValues)
        {
            SettingsSerialNumber = serialNumber;
            // The same serial fills both fields here. The long constructor would leave
            // DeviceSerialNumber null for the same call.
            DeviceSerialNumber = serialNumber;
            FlipBuySellValues = flipBuySellValues;
        }

        /// <summary>
        /// Every parameter is optional, so callers pass only the named arguments they have. A call
        /// that gives only settingsSerialNumber lands here and leaves DeviceSerialNumber null.
        /// </summary>
        public BatchReferenceData(string settingsSerialNumber = null,
            bool flipBuySellValues = false, bool? hasHighPrecisionMeter = null, int? gridReferenceCt = null,
            bool? inverterControl = null, string emsFirmwareVersion = null, string inverterModel = null,
            string deviceId = null, string inverterFirmwareVersion = null, string timeZoneId = null,
            string dataSchemaVersion = null, string edgeId = null, string deviceSerialNumber = null,
            string emsSerialNumber = null, Guid? id = null, string osVersion = null, bool? saveDeviceTelemetry = null,
            string wifiSSID = null, int? emsPowerMode = null, int? emsPowerSet = null, string batteryModelName = null,
            bool? feedPowerEnable = null, int? feedPowerPara = null, bool? hardwareFeedPowerDisable = null,
            int? ratedPower = null, bool? measuringThirdPartyInverter = null, string batteryFirmwareVersion = null, string batteryManufacturer = null,
            decimal? fixedActivePower = null, bool? isDREDSubscribed = null, bool? usePerPhaseMetering = null,
            int? meterConfiguration = null, bool? exportHardLimitEnabled = null, int? softLimitPower = null,
            int? hardLimitPower = null, string meterTypeCode = null, int? exportMode = null,
            int? exportPowerLimit = null, int? safetyFunctionEnable = null)
        {
            SettingsSerialNumber = settingsSerialNumber;
            FlipBuySellValues = flipBuySellValues;
            HasHighPrecisionMeter = hasHighPrecisionMeter;
            GridReferenceCt = gridReferenceCt;
            InverterControl = inverterControl;
            EMSFirmwareVersion = emsFirmwareVersion;
            // The inverterModel argument is stored under ModelName.
            ModelName = inverterModel;
            DeviceId = deviceId;
            InverterFirmwareVersion = inverterFirmwareVersion;
            TimeZoneId = timeZoneId;
            // The dataSchemaVersion argument is stored under InverterSchemaVersion.
            InverterSchemaVersion = dataSchemaVersion;
            EdgeId = edgeId;
            // Taken from its own parameter, not copied from settingsSerialNumber, so it stays null
            // unless passed.
            DeviceSerialNumber = deviceSerialNumber;
            EMSSerialNumber = emsSerialNumber;
            Id = id;
            OSVersion = osVersion;
            SaveDeviceTelemetry = saveDeviceTelemetry;
            WifiSSID = wifiSSID;
            EMSPowerMode = emsPowerMode;
            EMSPowerSet = emsPowerSet;
            BatteryModelName = batteryModelName;
            FeedPowerEnable = feedPowerEnable;
            FeedPowerPara = feedPowerPara;
            HardwareFeedPowerDisable = hardwareFeedPowerDisable;
            RatedPower = ratedPower;
            MeasuringThirdPartyInverter = measuringThirdPartyInverter;
            BatteryFirmwareVersion = batteryFirmwareVersion;
            BatteryManufacturer = batteryManufacturer;
            FixedActivePower = fixedActivePower;
            IsDREDSubscribed = isDREDSubscribed;
            UsePerPhaseMetering = usePerPhaseMetering;
            MeterConfiguration = meterConfiguration;
            ExportHardLimitEnabled = exportHardLimitEnabled;
            SoftLimitPower = softLimitPower;
            HardLimitPower = hardLimitPower;
            MeterTypeCode = meterTypeCode;
            ExportMode = exportMode;
            ExportPowerLimit = exportPowerLimit;
            SafetyFunctionEnable = safetyFunctionEnable;
        }

        public Guid? Id { get; set; }
        public string DeviceId { get; set; }
        public string DeviceTwinId { get; set; }
        /// <summary>
        /// No constructor sets this, so it is null until assigned.
        /// </summary>
        public DateTime? ReferenceTableProcessedTimestampUtc { get; set; }
        public string SettingsSerialNumber { get; set; }
        public bool FlipBuySellValues { get; set; }
        public bool? HasHighPrecisionMeter { get; set; }
        public int? GridReferenceCt { get; set; }
        public bool? InverterControl { get; set; }
        public string EMSFirmwareVersion { get; set; }
        public string ModelName { get; set; }
        public string InverterFirmwareVersion { get; set; }
        public string TimeZoneId { get; set; }
        public string InverterSchemaVersion { get; set; }
        public string EdgeId { get; set; }
        public string DeviceSerialNumber { get; set; }
        /// <summary>
        /// No constructor sets this watchdog group, so its values come only from property
        /// assignment.
        /// </summary>
        public Guid? WatchdogId { get; set; }
        public string WatchdogDeviceId { get; set; }
        public string WatchdogDeviceTwinId { get; set; }
        public string WatchdogDeviceSerialNumber { get; set; }
        public DateTime? WatchdogReferenceTableProcessedTimestampUtc { get; set; }
        public string EMSSerialNumber { get; set; }
        public string ProcessingSerialNumber { get; set; }
        public string OSVersion { get; set; }
        /// <summary>
        /// A plain bool that no constructor sets, so it is false unless assigned.
        /// </summary>
        public bool LogTelemetryOnError { get; set; }
        /// <summary>
        /// The export and generation limit values are kept as strings. Nothing in this class parses
        /// or checks them.
        /// </summary>
        public string ExportLimitControlEn { get; set; }
        public string ExportLimitControlHardLim { get; set; }
        public string ExportLimitControlSoftLim { get; set; }
        public string GenLimitControlEn { get; set; }
        public string GenLimitControlHardLim { get; set; }
        public string GenLimitControlSoftLim { get; set; }
        public bool? SaveDeviceTelemetry { get; set; }
        public string WifiSSID { get; set; }
        public int? EMSPowerMode { get; set; }
        public int? EMSPowerSet { get; set; }
        public string BatteryModelName { get; set; }
        public bool? FeedPowerEnable { get; set; }
        public int? FeedPowerPara { get; set; }
        public bool? HardwareFeedPowerDisable { get; set; }
        public int? RatedPower { get; set; }
        public bool? MeasuringThirdPartyInverter { get; set; }
        public string BatteryFirmwareVersion { get; set; }
        public string BatteryManufacturer { get; set; }
        public decimal? FixedActivePower { get; set; }
        public bool? IsDREDSubscribed { get; set; }
        public bool? UsePerPhaseMetering { get; set; }
        public int? MeterConfiguration { get; set; }
        public bool? ExportHardLimitEnabled { get; set; }
        public int? SoftLimitPower { get; set; }
        public int? HardLimitPower { get; set; }
        public string CloudPlatformName { get; set; }
        public string MeterTypeCode { get; set; }
        public int? ExportMode { get; set; }
        public int? ExportPowerLimit { get; set; }
        public int? SafetyFunctionEnable { get; set; }

        /// <summary>
        /// Overwrites GridReferenceCt with 1 whatever it held before. A caller that wants to keep
        /// an existing value must check for null before calling.
        /// </summary>
        public void SetDefaultGridReferenceCT()
        {
            GridReferenceCt = 1;
        }
    }
}
