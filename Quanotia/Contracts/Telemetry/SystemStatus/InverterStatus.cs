/*
 * Carries one snapshot of an inverter's state as a settable data object: power readings and daily
 * peaks, the current and requested modes, fault levels with their epoch times, firmware update
 * progress, running import/export averages, the reported error list, and nested battery and
 * backup-circuit status. Every property is tagged with SystemStatus metadata (log level, role,
 * visibility, and sometimes range and units) and a Display name, and InverterTime has its own JSON
 * converter. An instance is filled either through the parameterless constructor and setters or
 * through the constructor that sets every property at once. Clone copies a snapshot so that the
 * copy's error list and nested status objects can be changed apart from the source.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Newtonsoft.Json;
    using Quanotia.Utils;
    using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

    /// <summary>
    /// Has no validation or derived values of its own: any range given in the SystemStatus
    /// attributes is metadata only, and nothing in this class checks a value against it.
    /// </summary>
    public class InverterStatus : ICloneable
    {
        /// <summary>
        /// Property initializers still run here, so updateStatus starts as NotUpdating, the four
        /// import/export averages start at 0, the two enum modes take their default values and
        /// everything else is null.
        /// </summary>
        public InverterStatus()
        {
        }

        /// <summary>
        /// Gives a copy that shares no list or nested status object with the source, while the
        /// Error items inside the list are still the same instances in both.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field as it stands: numbers, enums and nullable values
            // are copied by value, while strings, the Errors list and the two nested status
            // objects are still shared until the lines below replace them.
            var r = (InverterStatus)this.MemberwiseClone();
            // ToList builds a new list holding the same Error references, so adding to or removing
            // from the copy's list leaves the source alone, but changing a property on one of its
            // Error items shows in both; a null list stays null.
            r.Errors = this.Errors?.ToList();
            if (this.InverterTime != null)
            {
                // DateTime is a struct, so MemberwiseClone has already copied the value;
                // rebuilding it from Ticks alone keeps the same clock value but gives a Kind of
                // Unspecified whatever Kind the source had.
                r.InverterTime = new DateTime(this.InverterTime.Value.Ticks);
            }

            // A null BatteryMeasurements stays null through ?. ; otherwise the copy is whatever
            // BatteryStatus.Clone returns, and the cast throws if that is not a BatteryStatus.
            r.BatteryMeasurements = (BatteryStatus)this.BatteryMeasurements?.Clone();
            // Same pattern as BatteryMeasurements: null stays null, otherwise
            // BackupLoadStatus.Clone supplies the copy.
            r.BackupLoad = (BackupLoadStatus)this.BackupLoad?.Clone();
            // Typed as object to satisfy ICloneable, so callers cast the result back to
            // InverterStatus.
            return r;
        }

        /// <summary>
        /// Assigns each argument straight to its property with no checks, copies or defaults, so
        /// every value, including nulls, ends up exactly as passed.
        /// </summary>
        public InverterStatus(
            double? dayMaxInputP,
            long? dayMaxInputPEpoch,
            double? dayMaxOutputP,
            long? dayMaxOutputPEpoch,
            List<Error> errors,
            ESWorkModeValue eSWorkMode,
            string firmwareVersion,
            string inverterSN,
            double? gFCIFaultLevel,
            long? gFCIFaultEpoch,
            InverterModeValue inverterMode,
            double? inverterModePower,
            InverterModeValue? requestedInverterMode,
            double? requestedInverterModePower,
            double? requestedInverterSoCLimit,
            double? importPower,
            double? exportPower,
            double? inverterP,
            double? inverterQ,
            double? inverterS,
            string modelName,
            double? energyGeneratedToday,
            double? energyGeneratedTotal,
            double? temperature,
            double? tmpFaultLevel,
            long? tmpFaultEpoch,
            UpdateStatus updateStatus,
            int? updatePct,
            double importLifeTimeAverage,
            double importFiveMinAverage,
            double exportLifeTimeAverage,
            double exportFiveMinAverage,
            DateTime? inverterTime,
            BatteryStatus batteryMeasurements,
            BackupLoadStatus backupLoad)
        {
            this.DayMaxInputP = dayMaxInputP;
            this.DayMaxInputPEpoch = dayMaxInputPEpoch;
            this.DayMaxOutputP = dayMaxOutputP;
            this.DayMaxOutputPEpoch = dayMaxOutputPEpoch;
            // The caller's list is kept, not copied, so adding to it later changes this snapshot's
            // Errors as well.
            this.Errors = errors;
            this.ESWorkMode = eSWorkMode;
            this.FirmwareVersion = firmwareVersion;
            this.InverterSN = inverterSN;
            this.GFCIFaultLevel = gFCIFaultLevel;
            this.GFCIFaultEpoch = gFCIFaultEpoch;
            this.InverterMode = inverterMode;
            this.InverterModePower = inverterModePower;
            // Unlike InverterMode, the requested mode is nullable, so a snapshot can report no
            // requested mode at all.
            this.RequestedInverterMode = requestedInverterMode;
            this.RequestedInverterModePower = requestedInverterModePower;
            this.RequestedInverterSoCLimit = requestedInverterSoCLimit;
            this.ImportPower = importPower;
            this.ExportPower = exportPower;
            this.InverterP = inverterP;
            this.InverterQ = inverterQ;
            this.InverterS = inverterS;
            this.ModelName = modelName;
            this.EnergyGeneratedToday = energyGeneratedToday;
            this.EnergyGeneratedTotal = energyGeneratedTotal;
            this.Temperature = temperature;
            this.TmpFaultLevel = tmpFaultLevel;
            this.TmpFaultEpoch = tmpFaultEpoch;
            // Property initializers run before this body, so the NotUpdating default is always
            // replaced here by the argument, and the same holds for the four averages set to 0
            // below.
            this.updateStatus = updateStatus;
            this.updatePct = updatePct;
            this.ImportLifeTimeAverage = importLifeTimeAverage;
            this.ImportFiveMinAverage = importFiveMinAverage;
            this.ExportLifeTimeAverage = exportLifeTimeAverage;
            this.ExportFiveMinAverage = exportFiveMinAverage;
            // Stored as given; whatever Kind the caller's DateTime has is kept, and only the JSON
            // converter on InverterTime shapes how it is written or read.
            this.InverterTime = inverterTime;
            // Both nested objects are held by reference, so the caller and this snapshot share
            // them until Clone makes separate copies.
            this.BatteryMeasurements = batteryMeasurements;
            this.BackupLoad = backupLoad;
        }

        /// <summary>
        /// Today's maximum input power.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Maximum Input Power", Description = "The max input power this day")]
        public double? DayMaxInputP { get; set; }

        /// <summary>
        /// The epoch time when DayMaxInputP was reached.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of max input power", Description = "Time of Max Input Power")]
        public long? DayMaxInputPEpoch { get; set; }

        /// <summary>
        /// Today's maximum output power.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Maximum Output Power", Description = "The max output power this day")]
        public double? DayMaxOutputP { get; set; }

        /// <summary>
        /// The epoch time when DayMaxOutputP was reached.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of max output power", Description = "Time of Max Output Power")]
        public long? DayMaxOutputPEpoch { get; set; }

        /// <summary>
        /// List of current reported errors.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Inverter Errors", Description = "Inverter Error Status")]
        public List<Error> Errors { get; set; }

        /// <summary>
        /// The inverter's internal mode of operation.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE, Units = "")]
        [Display(Name = "Internal work mode", Description = "The internal work mode of the inverter")]
        public ESWorkModeValue ESWorkMode { get; set; }

        /// <summary>
        /// The inverter's firmware version.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Firmware version", Description = "The inverter's current firmware")]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// The inverter's serial number.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Serial Number", Description = "The Serial number of the inverter")]
        public string InverterSN { get; set; }

        /// <summary>
        /// The inverter's current level of ground current fault current in milliamps.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "GFCI Fault Level", Description = "The most recent GFCI fault level")]
        public double? GFCIFaultLevel { get; set; }

        /// <summary>
        /// The epoch time when the inverter's level of ground current fault exceeded a threshold.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of GFCI fault level", Description = "The time when the GFCI fault occurred")]
        public long? GFCIFaultEpoch { get; set; }

        /// <summary>
        /// The inverter's current reported mode.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Inverter Mode", Description = "The current mode that the inverter is in")]
        public InverterModeValue InverterMode { get; set; }

        /// <summary>
        /// The target power for the current inverter mode. e.g. If Inverter Mode is set to Charge then this will be the target power for charging
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Inverter Mode Power", Description = "The target power for the current inverter mode")]
        public double? InverterModePower { get; set; }

        /// <summary>
        /// The inverter's current requested mode.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Requested Inverter Mode", Description = "The current mode that the user requested, may not match inverter mode if system needs to change mode to meet request parameters")]
        public InverterModeValue? RequestedInverterMode { get; set; }

        /// <summary>
        /// The target power for the users current requested inverter mode. e.g. If Requested Inverter Mode is set to Charge then this will be the target power for charging
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Requested Inverter Mode power", Description = "The target power that the user requested for their inverter mode")]
        public double? RequestedInverterModePower { get; set; }

        /// <summary>
        /// The charge limit for the users current requested inverter mode. This is the target charge percentage for charging, or the limit of 'discharge' for discharging
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Requested Inverter Mode Charge Limit", Description = "The battery charge target that the user requested for their inverter mode (default 100 for charge, lower limit for discharge)")]
        public double? RequestedInverterSoCLimit { get; set; }

        /// <summary>
        /// Power currently being imported by the inverter.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Inverter Mode Power", Description = "The power being imported. Includes Battery and Solar input. If negative, the battery is charging from the grid")]
        public double? ImportPower { get; set; }

        /// <summary>
        /// Power currently being exported by the inverter.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Inverter Mode Power", Description = "The power being exported. Includes Battery and Solar input. If negative, the battery is charging from the grid")]
        public double? ExportPower { get; set; }

        /// <summary>
        /// Power currently being used by the inverter (+ve is discharging, -ve is charging).
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Inverter Power", Description = "If negative, the battery is charging from the grid")]
        public double? InverterP { get; set; }

        /// <summary>
        /// Power currently being used by the inverter (+ve is exporting, -ve is importing)
        /// </summary>
        [SystemStatus(MinValue = -25, MaxValue = 25, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "VAr")]
        [Display(Name = "Reactive Power", Description = "Power flow to or from the grid. Negative values indicate power is being imported")]
        public double? InverterQ { get; set; }

        /// <summary>
        /// Power currently being used by the inverter (+ve is exporting, -ve is importing)
        /// </summary>
        [SystemStatus(MinValue = -25, MaxValue = 25, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "VA")]
        [Display(Name = "Apparent Power", Description = "Power flow to or from the grid. Negative values indicate power is being imported")]
        public double? InverterS { get; set; }

        /// <summary>
        /// The inverter's model name.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Model Name", Description = "The inverter model")]
        public string ModelName { get; set; }

        /// <summary>
        /// The inverter's total energy generated this day.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "Daily total energy produced", Description = "Total energy produced so far this day")]
        public double? EnergyGeneratedToday { get; set; }

        /// <summary>
        /// The inverter's total energy generated (lifetime).
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All time total energy produced", Description = "Total energy generated from solar since system install")]
        public double? EnergyGeneratedTotal { get; set; }

        /// <summary>
        /// The inverter's current temperature in degrees Celsuis.
        /// </summary>
        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "Degrees")]
        [Display(Name = "Temperature", Description = "The temperature of the inverter")]
        public double? Temperature { get; set; }

        /// <summary>
        /// The inverter's temperature fault level.
        /// </summary>
        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "Degrees")]
        [Display(Name = "Temperature Fault Level", Description = "The level of the last temperature fault")]
        public double? TmpFaultLevel { get; set; }

        /// <summary>
        /// The epoch time when the inverter's temperature fault level exceeded a threshold.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of temperature fault", Description = "The time when a temperature fault was recorded")]
        public long? TmpFaultEpoch { get; set; }

        /// <summary>
        /// An inverter's status update status
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Update Status", Description = "Update status")]
        public UpdateStatus updateStatus { get; set; } = UpdateStatus.NotUpdating;

        /// <summary>
        /// Update Percentage
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "%")]
        [Display(Name = "Update Percentage", Description = "Update Percentage")]
        public int? updatePct { get; set; }

        /// <summary>
        /// Unlike most readings here, the four import/export averages are plain doubles starting at
        /// 0 rather than nullable, so a snapshot where they were never set cannot be told apart
        /// from one that truly read 0; their SystemStatus attributes give a lower bound of 0 and no
        /// upper bound.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Life Time Average", Description = "Import Life Time Average")]
        public double ImportLifeTimeAverage { get; set; } = 0;

        /// <summary>
        /// Shorter-window companion to ImportLifeTimeAverage, with the same 0 start value and the
        /// same attribute settings.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Import Five Min Average", Description = "Import Five Min Average")]
        public double ImportFiveMinAverage { get; set; } = 0;

        /// <summary>
        /// Export counterpart of ImportLifeTimeAverage: a non-nullable double that starts at 0 and
        /// has only a lower bound in its SystemStatus attribute.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Life Time Average", Description = "Export Life Time Average")]
        public double ExportLifeTimeAverage { get; set; } = 0;

        /// <summary>
        /// Export counterpart of ImportFiveMinAverage; like the other three averages it is set as a
        /// plain value by the full constructor and copied by value in Clone.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Export Five Min Average", Description = "Export Five Min Average")]
        public double ExportFiveMinAverage { get; set; } = 0;

        /// <summary>
        /// The inverter's system time.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Inverter Time", Description = "Inverter's current time")]
        [JsonConverter(typeof(SystemStatusInverterTimeConverter))]
        public DateTime? InverterTime { get; set; }

        /// <summary>
        /// Inverter's battery measurements
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Battery Measurements", Description = "Inverter's independent measurements of the battery system")]
        [JsonProperty]
        public BatteryStatus BatteryMeasurements { get; set; }

        /// <summary>
        /// Inverter's backup load measurements
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Backup Circuit Measurements", Description = "Inverter's independent measurements of the backup circuit")]
        [JsonProperty]
        public BackupLoadStatus BackupLoad { get; set; }


    }
}
