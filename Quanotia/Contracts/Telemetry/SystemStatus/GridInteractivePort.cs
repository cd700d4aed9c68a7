/*
 * Holds one reading of a grid interactive port: voltage, current, active and apparent power,
 * frequency, power factor, and whether a meter is fitted. Each property carries SystemStatus
 * range, log, role, visibility and unit metadata plus Display text, and the setters check none of
 * it. Clone returns an independent copy, since every member is a nullable value type.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class GridInteractivePort : ICloneable
    {
        public GridInteractivePort()
        {
        }

        /// <summary>
        /// The parameter order differs from the property order. s comes last with a default of
        /// null, so callers that leave it out get no apparent power value.
        /// </summary>
        public GridInteractivePort(double? v, double? i, double? p, double? f, double? powerFactor, bool? isMeterInstalled, double? s = null)
        {
            this.V = v;
            this.I = i;
            this.P = p;
            this.F = f;
            this.S = s;
            this.PowerFactor = powerFactor;
            this.IsMeterInstalled = isMeterInstalled;
        }

        [SystemStatus(MinValue = 230, MaxValue = 250, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "V")]
        [Display(Name = "Voltage", Description = "Voltage in the grid interactive port circuits")]
        public double? V { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 200, LogLevel = LogLevels.LEVEL3, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "A")]
        [Display(Name = "Current", Description = "Electric current being used in the grid interactive port")]
        public double? I { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Power", Description = "Active power in the grid interactive port")]
        public double? P { get; set; }
        [SystemStatus(MinValue = 45, MaxValue = 55, LogLevel = LogLevels.LEVEL5, Role = Roles.USER, Visibility = Visibilities.NONE, Units = "Hz")]
        [Display(Name = "Frequency", Description = "Frequency of electricity in the grid interactive port")]
        public double? F { get; set; }
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Apparent Power", Description = "Apparent Power in the grid interactive port")]
        public double? S { get; set; }
        /// <summary>
        /// The declared range runs from -1 to 1, while P and S above declare ranges that start at
        /// 0.
        /// </summary>
        [SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Power Factor", Description = "Grid interactive port power factor")]
        public double? PowerFactor { get; set; }
        /// <summary>
        /// This attribute sets no Units, whereas every attribute above it gives one.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED)]
        [Display(Name = "Grid interactive port meter installed", Description = "Meter installed on the grid interactive port circuit")]
        public bool? IsMeterInstalled { get; set; }

        /// <summary>
        /// No member needs separate copying, because MemberwiseClone already gives the clone its
        /// own values. Changing one object therefore never changes the other.
        /// </summary>
        public object Clone()
        {
            GridInteractivePort clone = (GridInteractivePort) this.MemberwiseClone();
            return clone;
        }
    }
}
