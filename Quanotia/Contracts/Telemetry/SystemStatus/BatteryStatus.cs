/*
 * Holds one snapshot of battery telemetry as nullable doubles and plain values. Four constructors
 * fill it: an empty one; one that takes raw doubles and stores them unchanged; one that takes unit
 * types and converts them through UnitNullable.AsDouble into the units the attributes declare; and
 * one that records only errors and marks the battery Disconnected. Each reported value carries a
 * SystemStatus attribute (log level, role, visibility, units, optional range) and a Display name,
 * for code that reads this metadata. The copy constructor shares the Errors and Batteries lists
 * with its source, while Clone gives the copy its own lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using Quanotia.Contracts.Configuration;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Units;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    #region BATTERY

    /// <summary>
    /// ICloneable is met by Clone at the end of the class, which returns object, so callers must
    /// cast the result back to BatteryStatus.
    /// </summary>
    public class BatteryStatus : ICloneable
    {
        /// <summary>
        /// Leaves every nullable member null. Status and BatteryVoltageType take their enum's
        /// default, the member whose value is 0.
        /// </summary>
        public BatteryStatus()
        {
        }

        // With only double
        public BatteryStatus(double? v, double? i, double? p, double? soC0to100, double? sOH, double? capacityAh,
            double? dayTotalInputE, double? dayTotalOutputE, double? dayMaxInputP, long? dayMaxInputPEpoch,
            double? dayMaxOutputP, long? dayMaxOutputPEpoch, SystemStatusEnums.BatteryStatusValue status,
            bool? autoDetect,
            string batteryManufacturer, string batteryModel, string batteryFirmwareVersion, List<Error> errors, List<Battery> batteries,
            double? totalChargingEnergykWh, double? totalDischargingEnergykWh, int? mismatchedTimeMinutes, SystemStatusEnums.BatteryDisabledReason? disabledReason,
            double? remainingCapacityWh = null, double? ratedCapacityWh = null, double? minCellVoltage = null, double? maxCellVoltage = null, BatteryVoltageType batteryVoltageType = BatteryVoltageType.Unknown, double? highestMinCellVoltage = null)
        {
            // Stores each argument exactly as passed, with no conversion or rounding, so callers
            // must already use the units the attributes declare: kWh for the day totals and total
            // energies, Wh for the two capacity-in-energy values, and 0–100 for state of charge.
            // The assignment order does not follow the parameter order, and the optional remaining
            // and rated capacities are set early.
            V = v;
            I = i;
            P = p;
            SoC = soC0to100;
            RemainingCapacity = remainingCapacityWh;
            SOH = sOH;
            Capacity = capacityAh;
            RatedCapacity = ratedCapacityWh;
            DayTotalInputE = dayTotalInputE;
            DayTotalOutputE = dayTotalOutputE;
            DayMaxInputP = dayMaxInputP;
            DayMaxInputPEpoch = dayMaxInputPEpoch;
            DayMaxOutputP = dayMaxOutputP;
            DayMaxOutputPEpoch = dayMaxOutputPEpoch;
            Status = status;
            AutoDetect = autoDetect;

            BatteryManufacturer = batteryManufacturer;
            BatteryModel = batteryModel;
            BatteryFirmwareVersion = batteryFirmwareVersion;
            Errors = errors;
            Batteries = batteries;
            TotalChargingEnergykWh = totalChargingEnergykWh;
            TotalDischargingEnergykWh = totalDischargingEnergykWh;
            MismatchedTimeMinutes = mismatchedTimeMinutes;
            DisabledReason = disabledReason;
            MinCellVoltage = minCellVoltage;
            MaxCellVoltage = maxCellVoltage;
            BatteryVoltageType = batteryVoltageType;
            HighestMinCellVoltageWhileIdle = highestMinCellVoltage;
        }

        // With Units
        public BatteryStatus(Volt? v, Ampere? i, Watt? p, double? soC0to100, double? sOH, Capacity? capacityAh,
            WattHour? dayTotalInputE, WattHour? dayTotalOutputE, Watt? dayMaxInputP, long? dayMaxInputPEpoch,
            Watt? dayMaxOutputP, long? dayMaxOutputPEpoch, SystemStatusEnums.BatteryStatusValue status,
            bool? autoDetect,
            string batteryManufacturer, string batteryModel, string batteryFirmwareVersion, List<Error> errors,
            List<Battery> batteries,
            WattHour? totalChargingEnergy, WattHour? totalDischargingEnergy, int? mismatchedTimeMinutes,
            SystemStatusEnums.BatteryDisabledReason? disabledReason,
            WattHour? remainingCapacityE = null, WattHour? ratedCapacityE = null, Volt? minCellVoltage = null, Volt? maxCellVoltage = null, BatteryVoltageType batteryVoltageType = BatteryVoltageType.Unknown, double? highestMinCellVoltage = null)
        {
            // Each unit value is turned into a double in the named unit. The trailing number
            // differs by field: 2 for volts and amps, 0 for watts, and it is left off for the
            // capacities, which then use whatever default AsDouble has.
            V = UnitNullable.AsDouble(v, Volt.Unit, 2);
            I = UnitNullable.AsDouble(i, Ampere.Unit, 2);
            P = UnitNullable.AsDouble(p, Watt.Unit, 0);
            SoC = soC0to100;
            // Remaining and rated capacity convert to WattHour.Unit (Wh), matching their attribute
            // units. The day and lifetime energy totals below convert to WattHour.Kilo instead.
            RemainingCapacity = UnitNullable.AsDouble(remainingCapacityE, WattHour.Unit);
            SOH = sOH;
            // Fully qualified because, inside this class, the simple name Capacity resolves to the
            // double? property rather than the unit type.
            Capacity = UnitNullable.AsDouble(capacityAh, Quanotia.Units.Capacity.Unit);
            RatedCapacity = UnitNullable.AsDouble(ratedCapacityE, WattHour.Unit);
            // Converted to kWh so the stored number matches the "kWh" declared on the property.
            // For example, a day input of 1500 Wh is stored as 1.5, not 1500.
            DayTotalInputE = UnitNullable.AsDouble(dayTotalInputE, WattHour.Kilo, 2);
            DayTotalOutputE = UnitNullable.AsDouble(dayTotalOutputE, WattHour.Kilo, 2);
            DayMaxInputP = UnitNullable.AsDouble(dayMaxInputP, Watt.Unit, 0);
            DayMaxInputPEpoch = dayMaxInputPEpoch;
            DayMaxOutputP = UnitNullable.AsDouble(dayMaxOutputP, Watt.Unit, 0);
            DayMaxOutputPEpoch = dayMaxOutputPEpoch;
            Status = status;
            AutoDetect = autoDetect;
            BatteryManufacturer = batteryManufacturer;
            BatteryModel = batteryModel;
            BatteryFirmwareVersion = batteryFirmwareVersion;
            Errors = errors;
            Batteries = batteries;
            TotalChargingEnergykWh = UnitNullable.AsDouble(totalChargingEnergy, WattHour.Kilo, 2);
            TotalDischargingEnergykWh = UnitNullable.AsDouble(totalDischargingEnergy, WattHour.Kilo, 2);
            MismatchedTimeMinutes = mismatchedTimeMinutes;
            DisabledReason = disabledReason;
            MinCellVoltage = UnitNullable.AsDouble(minCellVoltage, Volt.Unit, 2);
            MaxCellVoltage = UnitNullable.AsDouble(maxCellVoltage, Volt.Unit, 2);
            BatteryVoltageType = batteryVoltageType;
            // Unlike the other cell voltages, this one arrives as a plain double even in the
            // unit-typed constructor, so it is stored without conversion.
            HighestMinCellVoltageWhileIdle = highestMinCellVoltage;
        }

        /// <summary>
        /// Used when only errors are known. Status becomes Disconnected, and every reading,
        /// Batteries included, stays null.
        /// </summary>
        public BatteryStatus(List<Error> errors)
        {
            Errors = errors;
            Status = SystemStatusEnums.BatteryStatusValue.Disconnected;
        }

        /// <summary>
        /// Copies every value from b, and throws NullReferenceException if b is null. Errors and
        /// Batteries are assigned by reference, so adding to or removing from a list on either
        /// object changes both; use Clone for separate lists.
        /// </summary>
        public BatteryStatus(BatteryStatus b)
        {
            V = b.V;
            I = b.I;
            P = b.P;
            SoC = b.SoC;
            RemainingCapacity = b.RemainingCapacity;
            SOH = b.SOH;
            Capacity = b.Capacity;
            RatedCapacity = b.RatedCapacity;
            DayTotalInputE = b.DayTotalInputE;
            DayTotalOutputE = b.DayTotalOutputE;
            DayMaxInputP = b.DayMaxInputP;
            DayMaxInputPEpoch = b.DayMaxInputPEpoch;
            DayMaxOutputP = b.DayMaxOutputP;
            DayMaxOutputPEpoch = b.DayMaxOutputPEpoch;
            Status = b.Status;
            AutoDetect = b.AutoDetect;
            BatteryManufacturer = b.BatteryManufacturer;
            BatteryModel = b.BatteryModel;
            BatteryFirmwareVersion = b.BatteryFirmwareVersion;
            Errors = b.Errors;
            Batteries = b.Batteries;
            TotalChargingEnergykWh = b.TotalChargingEnergykWh;
            TotalDischargingEnergykWh = b.TotalDischargingEnergykWh;
            MismatchedTimeMinutes = b.MismatchedTimeMinutes;
            DisabledReason = b.DisabledReason;
            MinCellVoltage = b.MinCellVoltage;
            MaxCellVoltage = b.MaxCellVoltage;
            BatteryVoltageType = b.BatteryVoltageType;
            HighestMinCellVoltageWhileIdle = b.HighestMinCellVoltageWhileIdle;
        }

        /// <summary>
        /// These two totals are public fields rather than properties and have no backing variable.
        /// The unit constructor fills them in kWh with the trailing argument 2.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = "kWh")]
        [Display(Name = "Total Battery Charging Energy", Description = "Total Battery Charging Energy")]
        public double? TotalChargingEnergykWh;

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = "kWh")]
        [Display(Name = "Total Battery Discharging Energy", Description = "Total Battery Discharging Energy")]
        public double? TotalDischargingEnergykWh;

        /// <summary>
        /// The 35–65 range lives only in the attribute. The setter stores any value, including one
        /// outside that range, and null.
        /// </summary>
        [SystemStatus(MinValue = 35.0, MaxValue = 65.0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = Volt.Abbreviation)]
        [Display(Name = "Voltage", Description = "Battery voltage")]
        public double? V
        {
            get => v;
            set => v = value;
        }

        /// <summary>
        /// The attribute range is symmetric around zero (−150 to 150), so the value is signed. The
        /// setter enforces no bound.
        /// </summary>
        [SystemStatus(MinValue = -150.0, MaxValue = 150.0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = Ampere.Abbreviation)]
        [Display(Name = "Current", Description = "Battery current")]
        public double? I
        {
            get => i;
            set => i = value;
        }

        /// <summary>
        /// P is one of the few values with SIMPLE visibility, alongside SoC, Status and the
        /// derived-free identification fields below.
        /// </summary>
        [SystemStatus(MinValue = -10000.0, MaxValue = 10000.0, LogLevel = LogLevels.LEVEL1, Role = Roles.USER,
             Visibility = Visibilities.SIMPLE, Units = Watt.Abbreviation)]
        [Display(Name = "Power", Description = "Power flow in or out of the battery")]
        public double? P
        {
            get => p;
            set => p = value;
        }

        /// <summary>
        /// Percent on a 0–100 scale, not a fraction: 0.8 here means 0.8%, not 80%. Nothing rescales
        /// or clamps it.
        /// </summary>
        [SystemStatus(MinValue = 0.0, MaxValue = 100.0, LogLevel = LogLevels.LEVEL1, Role = Roles.USER,
             Visibility = Visibilities.SIMPLE, Units = Unit.Percent)]
        [Display(Name = "State of charge", Description = "100% indicates a full battery")]
        public double? SoC
        {
            get => soC;
            set => soC = value;
        }

        /// <summary>
        /// Measured in Wh, like RatedCapacity, while Capacity is measured in the Capacity unit. The
        /// 0–5000 bound is declared only in the attribute.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = WattHour.Abbreviation)]
        [Display(Name = "Remaining Capacity", Description = "Remaining charaged capacity, that the battery can discharge")]
        public double? RemainingCapacity
        {
            get => remainingCapacity;
            set => remainingCapacity = value;
        }

        [SystemStatus(MinValue = 0.0, MaxValue = 100.0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = Unit.Percent)]
        [Display(Name = "State of health", Description = "100% indicates a new battery")]
        public double? SOH
        {
            get => sOH;
            set => sOH = value;
        }


        /// <summary>
        /// Uses the Capacity unit type, not Wh. The unit constructor takes this value from its
        /// capacityAh parameter.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = Quanotia.Units.Capacity.Abbreviation)]
        [Display(Name = "Capacity", Description = "Total capacity of the battery")]
        public double? Capacity
        {
            get => capacity;
            set => capacity = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
             Visibility = Visibilities.DETAILED, Units = WattHour.Abbreviation)]
        [Display(Name = "Rated Capacity", Description = "Total capacity the battery is rated for")]
        public double? RatedCapacity
        {
            get => ratedCapacity;
            set => ratedCapacity = value;
        }
    
        
        // Statistics
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE,
             Units = "kWh")]
        [Display(Name = "Day Total  Charging", Description = "Total energy input into the battery this day")]
        public double? DayTotalInputE
        {
            // Stored in kWh (the attribute's "kWh"), and visible only to SYSTEM_ADMIN with no
            // display visibility. Nothing in this class resets it when a day ends.
            get => dayTotalInputE;
            set => dayTotalInputE = value;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE,
             Units = "kWh")]
        [Display(Name = "Day Total  Discharging", Description = "Total energy output from the battery this day")]
        public double? DayTotalOutputE
        {
            get => dayTotalOutputE;
            set => dayTotalOutputE = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN,
             Visibility = Visibilities.NONE, Units = Watt.Abbreviation)]
        [Display(Name = "Daily maximum input power", Description = "Maximum input power so far this day")]
        public double? DayMaxInputP
        {
            get => dayMaxInputP;
            set => dayMaxInputP = value;
        }

        /// <summary>
        /// Only paired with DayMaxInputP by name. Nothing here keeps the two consistent when one of
        /// them changes. The attribute allows 0 to 9999999999 with no unit.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999d, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN,
             Visibility = Visibilities.NONE, Units = Unit.None)]
        [Display(Name = "Time of maximum input power", Description = "The time when the maximum input power was recorded")]
        public long? DayMaxInputPEpoch
        {
            get => dayMaxInputPEpoch;
            set => dayMaxInputPEpoch = value;
        }

        /// <summary>
        /// Unlike DayMaxInputP, this property declares no MinValue or MaxValue in its attribute.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.NONE,
             Units = Watt.Abbreviation)]
        [Display(Name = "Daily maximum output power", Description = "Maximum output power so far this day")]
        public double? DayMaxOutputP
        {
            get => dayMaxOutputP;
            set => dayMaxOutputP = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999d, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN,
             Visibility = Visibilities.NONE, Units = Unit.None)]
        [Display(Name = "Time of maximum output power", Description = "The time when the maximum output power was recorded")]
        public long? DayMaxOutputPEpoch
        {
            get => dayMaxOutputPEpoch;
            set => dayMaxOutputPEpoch = value;
        }

        // Install/customer details
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE,
             Units = Unit.None)]
        [Display(Name = "Status of the Battery", Description = "What mode the Battery is currently in")]
        public SystemStatusEnums.BatteryStatusValue Status { get; set; }

        /// <summary>
        /// Nullable, so null is a third state distinct from true and false.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Auto Detect", Description = "It shows if the system is able to auto detect battery information")]
        public bool? AutoDetect
        {
            get => autodetect;
            set => autodetect = value;
        }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Battery Manufacturer", Description = "Battery manufacturer")]
        public string BatteryManufacturer { get; set; } = null;

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Battery Model", Description = "Battery model")]
        public string BatteryModel { get; set; } = null;

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Battery Firmware Version", Description = "Battery Firmware Version")]
        public string BatteryFirmwareVersion { get; set; } = null;

        /// <summary>
        /// Computed on every read from BatteryFirmwareVersion by
        /// SystemStatusHelper.ParseBatteryFirmware. It has no setter or field, so copies and clones
        /// reflect only the string.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Battery Firmware Version (Parsed)", Description = "Battery Firmware Version (Parsed)")]
        public Version BatteryFirmwareVersionParsed => SystemStatusHelper.ParseBatteryFirmware(BatteryFirmwareVersion);

        /// <summary>
        /// Errors and Batteries carry no SystemStatus or Display attribute, unlike the reported
        /// values around them.
        /// </summary>
        public List<Error> Errors { get; set; }

        public List<Battery> Batteries { get; set; }

        /// <summary>
        /// Plain auto-property, with no range declared.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Mismatch time", Description = "Mismatch time")]
        public int? MismatchedTimeMinutes { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
             Units = Unit.None)]
        [Display(Name = "Disabled Reason", Description = "Reason the battery was disabled")]
        public SystemStatusEnums.BatteryDisabledReason? DisabledReason { get; set; }

        /// <summary>
        /// Declared with Unit.None even though the unit constructor converts the value from Volt
        /// with the trailing argument 2.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
            Units = Unit.None)]
        [Display(Name = "Minimum Cell Voltage", Description = "Minimum cell voltage of battery")]
        public double? MinCellVoltage { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
            Units = Unit.None)]
        [Display(Name = "Maximum Cell Voltage", Description = "Maximum cell voltage of battery")]
        public double? MaxCellVoltage { get; set; }

        /// <summary>
        /// Not nullable. When not given, the constructors pass BatteryVoltageType.Unknown, and the
        /// parameterless constructor leaves the enum's default.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
            Units = Unit.None)]
        [Display(Name = "Battery Voltage Type", Description = "Battery voltage type is low, high or unknown")]
        public BatteryVoltageType BatteryVoltageType { get; set; }

        /// <summary>
        /// Filled only from the constructors' highestMinCellVoltage argument or by direct
        /// assignment. Nothing in this class tracks idle periods.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED,
            Units = Unit.None)]
        [Display(Name = "Highest Minimum Cell Voltage", Description = "Highest minimum cell voltage while battery has been Idle.")]
        public double? HighestMinCellVoltageWhileIdle { get; set; }

        #region backing variables

        /// <summary>
        /// The backing fields are hidden from the debugger so that only the properties show up. The
        /// later members are auto-properties and have no listed field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? v = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? i = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? p = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? soC = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? remainingCapacity = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? sOH = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? capacity = default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? ratedCapacity = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? dayTotalInputE = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? dayTotalOutputE = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? dayMaxInputP = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? dayMaxInputPEpoch = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? dayMaxOutputP = default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? dayMaxOutputPEpoch = default;

        /// <summary>
        /// The name is lowercase and does not match AutoDetect's casing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? autodetect = default;

        #endregion

        // For cloning a list
        public object Clone()
        {
            // MemberwiseClone copies every field, backing fields and the two public kWh fields
            // included. Strings are shared, which is harmless because they are immutable.
            BatteryStatus outputObject = (BatteryStatus)MemberwiseClone();
            // ToList gives the clone its own list, so adding or removing entries does not touch
            // the original. The Error and Battery objects inside are still shared, and a null list
            // stays null.
            outputObject.Errors = Errors?.ToList();
            outputObject.Batteries = Batteries?.ToList();
            return outputObject;
        }
    }

    #endregion

}
