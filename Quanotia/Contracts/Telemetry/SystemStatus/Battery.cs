/*
 * A battery telemetry snapshot in which every reading is nullable, so a missing value stays null
 * rather than becoming zero. Each property carries a SystemStatus attribute that gives its range,
 * log level, role, visibility and units, plus a DataAnnotations Display name and description. The
 * full constructor fills every property except SoCRaw, which must be set separately. Clone returns
 * an independent copy, because every property holds a value type.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus;

using System.ComponentModel.DataAnnotations;
using Configuration;

public class Battery
{
    /// <summary>
    /// The parameterless constructor leaves every reading null and leaves Status and
    /// BatteryVoltageType at their enum default value, which need not be the Unknown that the other
    /// constructor uses by default.
    /// </summary>
    public Battery()
    {
    }

    /// <summary>
    /// The first fifteen parameters are required, and the last six default to null or Unknown, so
    /// shorter calls still compile. remainingCapacityWh and ratedCapacityWh set RemainingCapacity
    /// and RatedCapacity. SoCRaw has no parameter, so it stays null until it is assigned after
    /// construction.
    /// </summary>
    public Battery(double? v, double? i, double? p, double? soC, double? sOH, double? capacity, double? dayTotalInputE,
        double? dayTotalOutputE, double? dayMaxInputP, long? dayMaxInputPEpoch, double? dayMaxOutputP,
        long? dayMaxOutputPEpoch, SystemStatusEnums.BatteryStatusValue status, double? maxChargeCurrent,
        double? maxDischargeCurrent, double? remainingCapacityWh = null, double? ratedCapacityWh = null,
        double? minCellVoltage = null, double? maxCellVoltage = null, BatteryVoltageType batteryVoltageType = BatteryVoltageType.Unknown, double? highestMinCellVoltageWhileIdle = null)
    {
        V = v;
        I = i;
        P = p;
        SoC = soC;
        RemainingCapacity = remainingCapacityWh;
        SOH = sOH;
        Capacity = capacity;
        RatedCapacity = ratedCapacityWh;
        DayTotalInputE = dayTotalInputE;
        DayTotalOutputE = dayTotalOutputE;
        DayMaxInputP = dayMaxInputP;
        DayMaxInputPEpoch = dayMaxInputPEpoch;
        DayMaxOutputP = dayMaxOutputP;
        DayMaxOutputPEpoch = dayMaxOutputPEpoch;
        Status = status;
        MaxChargeCurrent = maxChargeCurrent;
        MaxDischargeCurrent = maxDischargeCurrent;
        MinCellVoltage = minCellVoltage;
        MaxCellVoltage = maxCellVoltage;
        BatteryVoltageType = batteryVoltageType;
        HighestMinCellVoltageWhileIdle = highestMinCellVoltageWhileIdle;
    }

    /// <summary>
    /// MinValue and MaxValue record an expected band on the attribute, here 35 to 65 V, and the
    /// constructor does not check it. A reading of 30 V is stored as given.
    /// </summary>
    [SystemStatus(MinValue = 35, MaxValue = 65, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "V")]
    [Display(Name = "Voltage", Description = "Battery voltage")]
    public double? V { get; set; }

    [SystemStatus(MinValue = -150, MaxValue = 150, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "A")]
    [Display(Name = "Current", Description = "Battery current")]
    public double? I { get; set; }

    /// <summary>
    /// The sign shows direction, and negative means charging, so the band is symmetric at ±10000 W.
    /// A reading of -2500 means 2.5 kW flowing into the battery.
    /// </summary>
    [SystemStatus(MinValue = -10000, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "W")]
    [Display(Name = "Power", Description = "Power flow in or out of the battery (negative is charging)")]
    public double? P { get; set; }

    [SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = LogLevels.LEVEL1, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "%")]
    [Display(Name = "State of charge", Description = "100% indicates a full battery")]
    public double? SoC { get; set; }

    /// <summary>
    /// RemainingCapacity and RatedCapacity are energies in Wh, while Capacity is a charge in Ah.
    /// They cannot be compared directly without a voltage.
    /// </summary>
    [SystemStatus(MinValue = 0, MaxValue = 100000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "Wh")]
    [Display(Name = "Remaining Capacity", Description = "Remaining charaged capacity, that the battery can discharge")]
    public double? RemainingCapacity { get; set; }

    [SystemStatus(MinValue = 0, MaxValue = 100, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "%")]
    [Display(Name = "State of health", Description = "100% indicates a new battery")]
    public double? SOH { get; set; }

    /// <summary>
    /// Capacity is in Ah with an upper bound of 5000, unlike the Wh capacities around it.
    /// </summary>
    [SystemStatus(MinValue = 0, MaxValue = 5000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "Ah")]
    [Display(Name = "Capacity", Description = "Total capacity of the battery")]
    public double? Capacity { get; set; }

    [SystemStatus(MinValue = 0, MaxValue = 100000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "Wh")]
    [Display(Name = "Rated Capacity", Description = "Total capacity the battery is rated for")]
    public double? RatedCapacity { get; set; }

    /// <summary>
    /// The daily energy totals have no MinValue or MaxValue and are in kWh, whereas the daily
    /// maximum powers are in W. A total of 3.2 kWh therefore sits beside a peak of, say, 3200 W
    /// without any conversion.
    /// </summary>
    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "kWh")]
    [Display(Name = "Day Total  Charging", Description = "Total energy input into the battery this day")]
    public double? DayTotalInputE { get; set; }

    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "kWh")]
    [Display(Name = "Day Total  Discharging", Description = "Total energy output from the battery this day")]
    public double? DayTotalOutputE { get; set; }

    [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "W")]
    [Display(Name = "Daily maximum input power", Description = "Maximum input power so far this day")]
    public double? DayMaxInputP { get; set; }

    /// <summary>
    /// The upper bound 9999999999 is larger than int.MaxValue (2147483647), so this property and
    /// DayMaxOutputPEpoch are long. Units is empty, so no unit label is attached.
    /// </summary>
    [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "")]
    [Display(Name = "Time of maximum input power", Description = "The time when the maximum input power was recorded")]
    public long? DayMaxInputPEpoch { get; set; }

    /// <summary>
    /// The output maximum is capped at 6000 W, while DayMaxInputP allows up to 10000 W.
    /// </summary>
    [SystemStatus(MinValue = 0, MaxValue = 6000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "W")]
    [Display(Name = "Daily maximum output power", Description = "Maximum output power so far this day")]
    public double? DayMaxOutputP { get; set; }

    [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN,
        Visibility = Visibilities.NONE, Units = "")]
    [Display(Name = "Time of maximum output power", Description = "The time when the maximum output power was recorded")]
    public long? DayMaxOutputPEpoch { get; set; }

    /// <summary>
    /// Status is not nullable, so it always holds some enum value, even when nothing was reported.
    /// It shares LEVEL1 logging with P and SoC.
    /// </summary>
    [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER,
        Visibility = Visibilities.DETAILED, Units = "")]
    [Display(Name = "Status of the Battery", Description = "What mode the Battery is currently in")]
    public SystemStatusEnums.BatteryStatusValue Status { get; set; }

    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
      Visibility = Visibilities.DETAILED, Units = "A")]
    [Display(Name = "Maximum Charge Current", Description = "The maximum current the battery can charge at")]
    public double? MaxChargeCurrent { get; set; }

    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
      Visibility = Visibilities.DETAILED, Units = "A")]
    [Display(Name = "Maximum Discharge Current", Description = "The maximum current the battery can discharge at")]
    public double? MaxDischargeCurrent { get; set; }

    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
     Visibility = Visibilities.DETAILED, Units = "V")]
    [Display(Name = "Minimum Cell Voltage", Description = "The lowest cell voltage currently in the battery")]
    public double? MinCellVoltage { get; set; }

    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
      Visibility = Visibilities.DETAILED, Units = "V")]
    [Display(Name = "Maximum Cell Voltage", Description = "The highest cell voltage currently in the battery")]
    public double? MaxCellVoltage { get; set; }

    /// <summary>
    /// BatteryVoltageType is not nullable either, and the full constructor sets it to Unknown when
    /// the argument is omitted.
    /// </summary>
    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
    Visibility = Visibilities.DETAILED, Units = "")]
    [Display(Name = "Battery Voltage Type", Description = "The voltage type of the batteries (High or Low Voltage)")]
    public BatteryVoltageType BatteryVoltageType { get; set; }

    /// <summary>
    /// SoCRaw has empty Units, unlike the "%" on SoC, and no range.
    /// </summary>
    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
    Visibility = Visibilities.DETAILED, Units = "")]
    [Display(Name = "Raw SoC", Description = "SoC as reported by the battery before adjustment")]
    public double? SoCRaw { get; set; }

    /// <summary>
    /// Units are V, the same as MinCellVoltage, and no range is declared.
    /// </summary>
    [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER,
    Visibility = Visibilities.DETAILED, Units = "V")]
    [Display(Name = "Highest Minimum Cell Voltage While Idle", Description = "The highest cell voltage while Idle")]
    public double? HighestMinCellVoltageWhileIdle { get; set; }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. Every property here is a Nullable value type or an
    /// enum, so changing the copy never changes the original.
    /// </summary>
    public Battery Clone()
    {
        return (Battery)MemberwiseClone();
    }
}
