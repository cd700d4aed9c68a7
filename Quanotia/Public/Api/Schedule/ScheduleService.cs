using System;

namespace Quanotia.Public.Api.Schedule
{
    /// <summary>
    /// Generic Data Transfer Object used by various API interface functions for Battery Command requests
    /// </summary>
    public interface ICreateScheduleRequestDto
    {
        /// <summary>
        /// User Notes accompanying request to create a new battery schedule
        /// </summary>
        string? UserNotes { get; }
        /// <summary>
        /// Time in UTC when battery mode schedul should start operation
        /// Ignored if ReturnSiteSchedule is false
        /// </summary>
        DateTime? StartTimeUtc { get; }
        /// <summary>
        /// Amount of time schedule should be run for
        /// Ignored if ReturnSiteSchedule is false
        /// </summary>
        TimeSpan? Duration { get; }
        /// <summary>
        /// Desired mode of battery operation during this schedule
        /// </summary>
        QuanotiaPowerModeDto DesiredMode { get; }
    }

    /// <summary>
    /// Enum specifying the modes an Quanotia inverter can be placed in
    /// Note that battery command is also supported
    /// </summary>
    public enum InverterModeValuePublic : byte
    {
        /// <summary>
        /// Placeholder for no mode, this is used to show as not set/selected/used in dropdowns etc
        /// </summary>
        NoMode = 0,
        /// <summary>
        /// Automatically choose proper mode, eg when connected to grid go into onGridMode and offGridMode when in standalone
        /// </summary>
        Auto = 1, 

        /// <summary>
        /// In Battery mode it directly controlls the batteries. Charge, DISCHARGE or STOP
        /// </summary>
        ChargeBattery = 2,
        /// <summary>
        /// In Battery mode it directly controlls the batteries. DISCHARGE, CHARGE or STOP
        /// </summary>
        DischargeBattery = 3,

        /// <summary>
        /// In import power, it gets power from grid till battery is SOC not less than set value
        /// </summary>
        ImportPower =4,
        /// <summary>
        /// In export power, it sells power to grid till battery SOC not more than set value.
        /// </summary>
        ExportPower = 5,
        /// <summary>
        /// In conserve Mode, the inverter preserves power using agressive power balancing
        /// </summary>
        Conserve = 6,
        /// <summary>
        /// In Off grid mode, it forces the inverter into Off Grig mode. works when grid power available or not
        /// </summary>
        Offgrid = 7,
        /// <summary>
        /// Hibernate mode deactivates inverter and cabinet, it stops working even when grid and solar are on.
        /// user manually need to powerup the inverter
        /// </summary>
        Hibernate = 8,
        
        /// <summary>
        /// Like Irt with balanced power. forces the power through grid till battery is SOC <= set value with ignoring imbalance. works only when grid is available
        /// </summary>
        BuyPower = 9,
        /// <summary>
        /// Like ert with balanced power. works only when grid is available, and it tries to sell to grid till battery SOC >= set value with ignoring imbalance.
        /// </summary>
        SellPower = 10,
        /// <summary>
        /// Take Care !!!! This mode imidiately stops the batteries from discharging while charging. works only when grid and solar are available.
        /// </summary>
        ForceChargeBattery = 11,
        /// <summary>
        ///  Take Care !!!! This mode imidiately stops the batteries from charging while discharging. works only when grid and solar are available 
        /// </summary>
        ForceDischargeBattery = 12,
        /// <summary>
        /// Modes a schedule read back from a device may carry; neither can be scheduled.
        /// </summary>
        Default = 13,
        Unknown = 14,
        /// <summary>
        /// Stop takes 255, the largest value a byte can hold, well away from the 0 to 12 run of the
        /// other modes. New modes must fit in a byte and not collide with 255.
        /// </summary>
        Stop = 255
    }
}
