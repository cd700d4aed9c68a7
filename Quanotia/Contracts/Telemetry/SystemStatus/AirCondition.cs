/*
 * Defines status records for system telemetry: an air-condition device type, plus snapshots of
 * demand-response, battery-cabinet and relay state. Every property carries a Display name and
 * description alongside a SystemStatus attribute giving log level, role, visibility and units, and
 * a few also declare a numeric range. Instances are filled either through property setters after
 * the parameterless constructor or in one step through the constructor that takes every value. The
 * demand-response and battery-cabinet types can copy themselves through Clone, while the relay
 * type has no copy method.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Quanotia.Contracts.Telemetry;
using Quanotia.Utils;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// For holding status of collect-and-return statistics for an air condition.
    /// </summary>
    public class AirCondition : IoTDevice
    {
        public AirCondition()
        {
        }
    }

    /// <summary>
    /// For tracking collect-and-return statistics for DREDs (firmware aka Demand Response Enable Device)
    /// </summary>
    public class DREDStatus : ICloneable
    {
        private bool? _IsOn;
        /// <summary>
        /// Being nullable, the value can be left unset as well as true or false; the parameterless
        /// constructor leaves it null.
        /// </summary>
        [Display(Name = "DRM Subscribed", Description = "Is the inverter listening for DRM control signals from the utility")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public bool? IsOn { get => this._IsOn; set => this._IsOn = value; }

        /// <summary>
        /// Shares its display name with DREDDisplay below but is declared with Visibility NONE,
        /// whereas DREDDisplay uses DETAILED.
        /// </summary>
        [Display(Name = "Active DRM command", Description = "Shows which DRM command is active (if any)")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "")]
        public DREDCommand DREDCommand { get; set; }

        /// <summary>
        /// Starts as an empty string, so a default-constructed instance reads back non-null until
        /// null is assigned; the three-argument constructor overwrites it with whatever it
        /// receives, null included.
        /// </summary>
        private string _DREDDisplay = string.Empty;
        [Display(Name = "Active DRM command", Description = "Shows which DRM command is active (if any)")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public string DREDDisplay { get => this._DREDDisplay; set => this._DREDDisplay = value; }

        public DREDStatus()
        {
        }

        /// <summary>
        /// Assigns through the properties, so no value is checked or transformed on the way in.
        /// </summary>
        public DREDStatus(bool? isOn, DREDCommand dREDCommand, string dREDDisplay)
        {
            this.IsOn = isOn;
            this.DREDCommand = dREDCommand;
            this.DREDDisplay = dREDDisplay;
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy: nullable and value-type fields are duplicated,
            // while any reference-type member is shared with the source; strings cannot change in
            // place, so sharing DREDDisplay does not tie the two copies together.
            return (DREDStatus)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// For tracking collect-and-return statistics for battery cabinet.
    /// </summary>
    public class BatteryCabinetStatus : ICloneable
    {
        private double? _Temperature;
        /// <summary>
        /// The declared range runs from -10 to 80, but the setter stores any value, inside or
        /// outside that range, and null as well.
        /// </summary>
        [Display(Name = "Temperature", Description = "Battery cabinet internal temperature")]
        [SystemStatus(MinValue = -10, MaxValue = 80, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public double? Temperature { get => this._Temperature; set => this._Temperature = value; }

        [Display(Name = "Fan", Description = "State of the battery cabinet fans")]
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public Status FanState { get; set; }

        public BatteryCabinetStatus()
        {
        }

        public BatteryCabinetStatus(double? temperature, Status fanState)
        {
            this.Temperature = temperature;
            this.FanState = fanState;
        }

        public object Clone()
        {
            // Same shallow copy as DREDStatus.Clone: each field's value is copied, so later
            // setting Temperature on one instance does not affect the other.
            return (BatteryCabinetStatus)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// For tracking collect-and-return statistics for relays
    /// </summary>
    public class RelayStatus
    {
        [Display(Name = "ID", Description = "Internal ID of the relay")]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public RelayID ID { get; set; }

        [Display(Name = "Name", Description = "Name given to the relay by the user")]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        public string Name { get; set; } = null;

        [Display(Name = "Status", Description = "Status of the relay")]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        public Status Status { get; set; }

        [Display(Name = "Mode", Description = "The mode this relay is operating in")]
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        public RelayWorkingMode Mode { get; set; }

        private double? _DayMinutesRun;
        /// <summary>
        /// The upper bound 1440 is the number of minutes in one day (24 × 60), matching a per-day
        /// counter; two and a half hours on would read 150. The setter enforces neither bound.
        /// </summary>
        [Display(Name = "Minutes run", Description = "The number of minutes this relay has been on so far this day")]
        [SystemStatus(MinValue = 0, MaxValue = 1440, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        public double? DayMinutesRun { get => this._DayMinutesRun; set => this._DayMinutesRun = value; }

        public RelayStatus()
        {
        }

        /// <summary>
        /// Builds the complete record in one call; RelayStatus has no Clone, so this constructor is
        /// the way to produce a copy.
        /// </summary>
        public RelayStatus(RelayID iD, string name, Status status, RelayWorkingMode mode, double? dayMinutesRun)
        {
            this.ID = iD;
            this.Name = name;
            this.Status = status;
            this.Mode = mode;
            this.DayMinutesRun = dayMinutesRun;
        }
    }
}
