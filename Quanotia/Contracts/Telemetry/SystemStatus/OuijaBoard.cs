/*
 * Holds a status snapshot of the controller board: hardware, software and OS versions, serial
 * number, communication flags for attached subsystems, and clock details. Each property is tagged
 * for the system-admin role through SystemStatus, with a Display name for presentation.
 * WindowsTime is serialized through a custom Newtonsoft.Json converter rather than the default
 * date handling. An instance is built either property by property or with the constructor that
 * takes every value, and Clone produces a separate copy whose WindowsTime is rebuilt.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Quanotia.Utils;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// For tracking collect-and-return statistics, including whether particular subsystems are working
    /// </summary>
    public class OuijaBoard : ICloneable
    {
        // Status
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Hardware version")]
        public OuijaBoardHardware HardwareVersion { get; set; } = OuijaBoardHardware.Unknown;
        /// <summary>
        /// Starts null, as do OSVersion and SN, until a value is assigned.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "ROSS software version")]
        public string SoftwareVersion { get; set; } = null;
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "ROSS OS version")]
        public string OSVersion { get; set; } = null;
        /// <summary>
        /// Logged at LEVEL2 with SIMPLE visibility, whereas the version fields above use LEVEL1 and
        /// DETAILED.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Serial number")]
        public string SN { get; set; } = null;

        public OuijaBoard()
        {
        }

        /// <summary>
        /// Takes every property, though in a different order from their declarations; hasTimeSynced
        /// is a plain bool, so an instance built here always has HasTimeSynced true or false, never
        /// null.
        /// </summary>
        public OuijaBoard(bool? bMSComms, bool? batteryCabinetComms, bool? cTComms, bool? inverterComms, bool? relayComms, OuijaBoardHardware hardwareVersion, string softwareVersion, string oSVersion, string sN, DateTime? windowsTime, string timeZone, bool hasTimeSynced, string scriptSystemVersion)
        {
            // Assignments go through the property setters, which store values unchanged.
            this.BMSComms = bMSComms;
            this.BatteryCabinetComms = batteryCabinetComms;
            this.CTComms = cTComms;
            this.InverterComms = inverterComms;
            this.RelayComms = relayComms;
            this.HardwareVersion = hardwareVersion;
            this.SoftwareVersion = softwareVersion;
            this.OSVersion = oSVersion;
            this.SN = sN;
            this.WindowsTime = windowsTime;
            this.TimeZone = timeZone;
            this.HasTimeSynced = hasTimeSynced;
            this.ScriptSystemVersion = scriptSystemVersion;
        }

        /// <summary>
        /// Each comms flag is nullable, so besides true and false it can stay null, which is what
        /// the parameterless constructor leaves.
        /// </summary>
        private bool? _BMSComms;
        [Display(Name = "BMS Communications", Description = "Shows if we have BMS communication")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? BMSComms { get => this._BMSComms; set => this._BMSComms = value; }

        private bool? _BatteryCabinetComms;
        [Display(Name = "Battery cabinet (board) Communications", Description = "Shows if we have battery cabinet(board) communication")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? BatteryCabinetComms { get => this._BatteryCabinetComms; set => this._BatteryCabinetComms = value; }

        private bool? _CTComms;
        [Display(Name = "CT Communications", Description = "Shows if we have meter communication")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? CTComms { get => this._CTComms; set => this._CTComms = value; }

        private bool? _InverterComms;
        [Display(Name = "Inverter Communications", Description = "Shows if we have inverter communication")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? InverterComms { get => this._InverterComms; set => this._InverterComms = value; }

        private bool? _RelayComms;
        [Display(Name = "Relay Communications", Description = "Shows if we have relay communication")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? RelayComms { get => this._RelayComms; set => this._RelayComms = value; }

        /// <summary>
        /// The JsonConverter attribute hands serialization of this value to
        /// SystemStatusWindowsTimeConverter, so the written format is decided by that converter.
        /// </summary>
        [Display(Name = "Windows time", Description = "Raspberry Pi Windows Core's current time")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [JsonConverter(typeof(SystemStatusWindowsTimeConverter))]
        public DateTime? WindowsTime { get; set; }

        [Display(Name = "Time zone", Description = "Time zone value currently set in app settings")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        public string TimeZone { get; set; }

        /// <summary>
        /// Declared with Visibility NONE, unlike the other clock fields, which use DETAILED.
        /// </summary>
        [Display(Name = "Has Time Synced", Description = "Has the inverter time ever been synchronised")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE)]
        public bool? HasTimeSynced { get; set; }

        [Display(Name = "Script system version", Description = "The current version of the scripting system on the device")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        public string ScriptSystemVersion { get; set; }

        public object Clone()
        {
            // MemberwiseClone copies each field; strings stay shared, which cannot link the copies
            // since strings never change in place.
            var ret = (OuijaBoard)this.MemberwiseClone();

            // The time is rebuilt from its Ticks only when present, so a null WindowsTime stays
            // null in the copy. DateTime(long) yields Kind Unspecified, so a copy of a Utc or
            // Local value keeps the same ticks but reports Kind Unspecified, which may change how
            // it is later converted.
            if (this.WindowsTime.HasValue)
                ret.WindowsTime = new DateTime(this.WindowsTime.Value.Ticks);

            return ret;
        }
    }
}
