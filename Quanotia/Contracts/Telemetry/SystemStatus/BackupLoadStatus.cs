/*
 * Holds one reading of a backup circuit's electrical values and daily figures, with per-phase
 * detail kept in a list. Each scalar property carries a SystemStatus attribute giving a range, log
 * level, role, visibility and units, plus Display text. These attributes are metadata only: the
 * auto-properties store any value they are given. Clone returns a copy whose phase list can be
 * changed without touching the source's list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class BackupLoadStatus : ICloneable
    {   
        /// <summary>
        /// Leaves every nullable reading null and Phases null. Status is not nullable, so it starts
        /// at the enum's zero value; setters or object initializers fill the object in afterwards.
        /// </summary>
        public BackupLoadStatus()
        {   
        }

        /// <summary>
        /// Assigns each argument to its property unchanged. The phases list is stored by reference,
        /// so the caller's later edits to that list also show through this object.
        /// </summary>
        public BackupLoadStatus(double? v, double? i, double? p, double? f, SystemStatusEnums.Status status, double? dayTotalE, double? dayMaxP, long? dayMaxPEpoch, bool? isMeterInstalled, List<BackupLoadPhase> phases)
        {   
            this.V = v;
            this.I = i;
            this.P = p;
            this.F = f;
            this.Status = status;
            this.DayTotalE = dayTotalE;
            this.DayMaxP = dayMaxP;
            this.DayMaxPEpoch = dayMaxPEpoch;
            this.IsMeterInstalled = isMeterInstalled;
            this.Phases = phases;
        }

        [SystemStatus(MinValue = 230, MaxValue = 250, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "V")]
        [Display(Name = "Voltage", Description = "Voltage in the backup circuit")]
        public double? V { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 200, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "A")]
        [Display(Name = "Current", Description = "Electric current being used in the backup circuit")]
        public double? I { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "W")]
        [Display(Name = "Power", Description = "Power being used by the backup circuit")]
        public double? P { get; set; }
        [SystemStatus(MinValue = 45, MaxValue = 55, LogLevel = LogLevels.LEVEL5, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "Hz")]
        [Display(Name = "Frequency", Description = "Frequency in the backup circuit")]
        public double? F { get; set; }
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Status", Description = "Connection state")]
        public SystemStatusEnums.Status Status { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 2000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [Display(Name = "Day Total", Description = "Total energy used this day by the backup circuit")]
        public double? DayTotalE { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Maximum Power", Description = "Peak load on backup circuit for the day (10 sec average)")]
        public double? DayMaxP { get; set; }
        /// <summary>
        /// The upper bound is written as a double, while the property itself holds a whole-number
        /// long.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9.999999999e+9, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of max power", Description = "Time of max power")]
        public long? DayMaxPEpoch { get; set; }
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Backup meter installed", Description = "Meter installed on the backup circuit")]
        public bool? IsMeterInstalled { get; set; }

        public List<BackupLoadPhase> Phases { get; set; }

        /// <summary>
        /// MemberwiseClone copies each nullable reading by value, which is enough for those
        /// properties. Only Phases needs extra work, because a shallow copy would leave both
        /// objects sharing one list.
        /// </summary>
        public object Clone()
        {
            BackupLoadStatus clone = (BackupLoadStatus) this.MemberwiseClone();
            // ToList builds a new list holding the same elements, so adding or removing phases on
            // the clone leaves the source's list alone. A null Phases stays null through the ?.
            // operator.
            clone.Phases = this.Phases?.ToList();
            return clone;
        }
    }
}
