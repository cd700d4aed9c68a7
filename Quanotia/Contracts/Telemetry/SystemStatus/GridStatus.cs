/*
 * Holds a grid snapshot: instantaneous meter readings, the latest frequency and voltage faults,
 * daily and all-time energy totals, daily power maxima, and a list of per-phase GridPhase
 * readings. The raw constructor stores its arguments as given and keeps nulls. The unit-typed
 * constructor converts value objects to numbers, puts energy totals in kilo units and replaces
 * missing energy and daily-maximum values with 0. The two constructors therefore disagree on
 * missing input: one gives null, the other gives 0. Clone returns a copy whose Phases list is
 * separate from the source's list but shares the same GridPhase objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Quanotia.Units;
    using Quanotia.Utils;

    public class GridStatus : ICloneable
    {
        /// <summary>
        /// These are backing fields for properties whose accessors only read and write them, with
        /// no checks or conversion, so null and out-of-range values are stored as given.
        /// </summary>
        private double? voltage;
        private double? current;
        private double? power;
        private double? frequency;
        private double? powerFactor;
        private double? freqFault;
        private long? freqFaultEpoch;
        private double? vFault;
        private long? vFaultEpoch;
        private double? dayTotalImportE;
        private double? allTimeTotalImportE;
        private double? dayTotalExportE;
        private double? allTimeTotalExportE;
        private double? dayMaxInputP;
        private long? dayMaxInputPEpoch;
        private double? dayMaxOutputP;
        private long? dayMaxOutputPEpoch;
        /// <summary>
        /// This is the only energy field typed as decimal rather than double, which is why the unit
        /// constructor uses AsDecimal for it and AsDouble for the other totals.
        /// </summary>
        private decimal? allTimeTotalE;

        /// <summary>
        /// Leaves every nullable property null and Status at its enum default value (the zero
        /// value). Phases stays null until it is assigned.
        /// </summary>
        public GridStatus()
        {
        }

        /// <summary>
        /// Copies all 25 arguments unchanged, so nulls stay null and no rounding or unit conversion
        /// happens. Phases keeps the caller's list reference, so later additions or removals by the
        /// caller show up here.
        /// </summary>
        public GridStatus(double? v, double? i, double? p, double? f, double? powerFactor, SystemStatusEnums.GridStatusValue status, double? freqFault, long? freqFaultEpoch, double? vFault, long? vFaultEpoch, double? dayTotalImportE, double? allTimeTotalImportE, double? dayTotalExportE, double? allTimeTotalExportE, double? dayMaxInputP, long? dayMaxInputPEpoch, double? dayMaxOutputP, long? dayMaxOutputPEpoch, List<GridPhase> phases, decimal? allTimeTotalE, DateTime? allTimeExportEUtc, DateTime? allTimeExportELocal, bool? meterAvailable, decimal? q, decimal? s)
        {
            this.V = v;
            this.I = i;
            this.P = p;
            this.F = f;
            this.PowerFactor = powerFactor;
            this.Status = status;
            this.FreqFault = freqFault;
            this.FreqFaultEpoch = freqFaultEpoch;
            this.VFault = vFault;
            this.VFaultEpoch = vFaultEpoch;
            this.DayTotalImportE = dayTotalImportE;
            this.AllTimeTotalImportE = allTimeTotalImportE;
            this.DayTotalExportE = dayTotalExportE;
            this.AllTimeTotalExportE = allTimeTotalExportE;
            this.DayMaxInputP = dayMaxInputP;
            this.DayMaxInputPEpoch = dayMaxInputPEpoch;
            this.DayMaxOutputP = dayMaxOutputP;
            this.DayMaxOutputPEpoch = dayMaxOutputPEpoch;
            this.Phases = phases;
            this.AllTimeTotalE = allTimeTotalE;
            this.AllTimeExportEUtc = allTimeExportEUtc;
            this.AllTimeExportELocal = allTimeExportELocal;
            this.MeterAvailable = meterAvailable;
            this.Q = q;
            this.S = s;
        }

        /// <summary>
        /// Unit-typed path: readings use null-conditional calls and stay null when absent. Energy
        /// totals and daily maxima go through UnitNullable helpers and then ?? 0. For example, a
        /// null dayTotalImportE gives DayTotalImportE = 0, whereas a null v gives V = null.
        /// </summary>
        public GridStatus(Volt? v, Ampere? i, Watt? p, Frequency? f, double? powerFactor, SystemStatusEnums.GridStatusValue status, double? freqFault, long? freqFaultEpoch, double? vFault, long? vFaultEpoch, WattHour? dayTotalImportE, WattHour? allTimeTotalImportE, WattHour? dayTotalExportE, WattHour? allTimeTotalExportE, Watt? dayMaxInputP, long? dayMaxInputPEpoch, Watt? dayMaxOutputP, long? dayMaxOutputPEpoch, List<GridPhase> phases, WattHour? allTimeTotalE, DateTime? allTimeExportEUtc, DateTime? allTimeExportELocal, bool? meterAvailable, VoltAmpsReactive? q, VoltAmps? s)
        {
            this.V = v?.AsDouble(2);
            this.I = i?.AsDouble(2);
            this.P = p?.AsDouble(0);
            this.F = f?.AsDouble(2);

            // NOTE: None of these are rounded :(
            this.PowerFactor = powerFactor;
            // Status is a non-nullable enum and is copied as is in both constructors.
            this.Status = status;

            // NOTE: None of these are rounded :(
            this.FreqFault = freqFault;
            // Epoch values are plain long? and are copied unchanged in both constructors; no time
            // conversion takes place.
            this.FreqFaultEpoch = freqFaultEpoch;
            this.VFault = vFault;
            this.VFaultEpoch = vFaultEpoch;

            // NOTE: We now round all these to 2 decimal places in kWh, ie Wh * 10^-3
            this.DayTotalImportE = UnitNullable.AsDouble(dayTotalImportE, WattHour.Kilo, 2) ?? 0;
            this.AllTimeTotalImportE = UnitNullable.AsDouble(allTimeTotalImportE, WattHour.Kilo, 2) ?? 0;
            this.DayTotalExportE = UnitNullable.AsDouble(dayTotalExportE, WattHour.Kilo, 2) ?? 0;
            this.AllTimeTotalExportE = UnitNullable.AsDouble(allTimeTotalExportE, WattHour.Kilo, 2) ?? 0;
            // The daily maxima use Watt.Unit while the totals use WattHour.Kilo, so maxima stay in
            // W and totals in kWh, matching the Units given in their attributes. Both fall back to
            // 0 when the input is null.
            this.DayMaxInputP = UnitNullable.AsDouble(dayMaxInputP, Watt.Unit, 2) ?? 0;
            this.DayMaxInputPEpoch = dayMaxInputPEpoch;
            this.DayMaxOutputP = UnitNullable.AsDouble(dayMaxOutputP, Watt.Unit, 2) ?? 0;
            this.DayMaxOutputPEpoch = dayMaxOutputPEpoch;
            // The list is stored by reference, not copied, and a null list is kept as null.
            this.Phases = phases;

            // NOTE: same as all-time fields above
            this.AllTimeTotalE = UnitNullable.AsDecimal(allTimeTotalE, WattHour.Kilo, 2) ?? 0;
            // Timestamps and MeterAvailable pass through unchanged, so null stays null here.
            this.AllTimeExportEUtc = allTimeExportEUtc;
            this.AllTimeExportELocal = allTimeExportELocal;
            this.MeterAvailable = meterAvailable;

            // NOTE: same as other meter-only values above
            this.Q = q?.AsDecimal(2);
            this.S = s?.AsDecimal(2);
        }

        /// <summary>
        /// SystemStatus supplies range, log level, role, visibility and units metadata, and Display
        /// supplies a name and description. The setter does not enforce MinValue or MaxValue, so a
        /// voltage outside 180–260 is still stored.
        /// </summary>
        [SystemStatus(MinValue = 180, MaxValue = 260, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "V")]
        [Display(Name = "Voltage", Description = "Grid voltage as measured by the meter")]
        public double? V
        {
            get => this.voltage;
            set => this.voltage = value;
        }

        /// <summary>
        /// The sign is meaningful according to the description, and the setter accepts either sign
        /// without change.
        /// </summary>
        [SystemStatus(MinValue = -100, MaxValue = 100, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "A")]
        [Display(Name = "Current", Description = "Grid current as measured by the meter. Negative values indicate power is being imported")]
        public double? I
        {
            get => this.current;
            set => this.current = value;
        }

        [SystemStatus(MinValue = -25, MaxValue = 25, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "W")]
        [Display(Name = "Power", Description = "Power flow to or from the grid. Negative values indicate power is being imported")]
        public double? P
        {
            get => this.power;
            set => this.power = value;
        }

        [SystemStatus(MinValue = 40, MaxValue = 60, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "Hz")]
        [Display(Name = "Frequency", Description = "Grid frequency as measured by the meter")]
        public double? F
        {
            get => this.frequency;
            set => this.frequency = value;
        }

        [SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Power Factor", Description = "Grid power factor")]
        public double? PowerFactor
        {
            get => this.powerFactor;
            set => this.powerFactor = value;
        }

        /// <summary>
        /// Status is the only property besides Phases with no nullable type. It has no range in its
        /// metadata because it is an enum.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Status", Description = "Indicates grid status")]
        public SystemStatusEnums.GridStatusValue Status { get; set; }

        /// <summary>
        /// The fault fields are marked LEVEL3 and SYSTEM_ADMIN, unlike the USER-role readings
        /// above.
        /// </summary>
        [SystemStatus(MinValue = 30, MaxValue = 70, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "Hz")]
        [Display(Name = "Frequency fault", Description = "Frequency during the latest frequency fault")]
        public double? FreqFault
        {
            get => this.freqFault;
            set => this.freqFault = value;
        }

        /// <summary>
        /// The epoch properties share the same 0 to 9999999999 range metadata. The property type is
        /// long?, and the setter stores any value.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of frequency fault", Description = "Time of the latest frequency fault")]
        public long? FreqFaultEpoch
        {
            get => this.freqFaultEpoch;
            set => this.freqFaultEpoch = value;
        }

        [SystemStatus(MinValue = 100, MaxValue = 300, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "V")]
        [Display(Name = "Voltage Fault", Description = "Voltage during the latest voltage fault")]
        public double? VFault
        {
            get => this.vFault;
            set => this.vFault = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of voltage fault", Description = "Time of the latest voltage fault")]
        public long? VFaultEpoch
        {
            get => this.vFaultEpoch;
            set => this.vFaultEpoch = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 600, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [Display(Name = "Day Total Import", Description = "Total energy imported from the grid this day")]
        public double? DayTotalImportE
        {
            get => this.dayTotalImportE;
            set => this.dayTotalImportE = value;
        }

        /// <summary>
        /// The all-time totals declare a MinValue but no MaxValue, unlike the daily totals, which
        /// are capped at 600.
        /// </summary>
        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All Time Total Import", Description = "All time total energy imported from the grid")]
        public double? AllTimeTotalImportE
        {
            get => this.allTimeTotalImportE;
            set => this.allTimeTotalImportE = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 600, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "kWh")]
        [Display(Name = "Day Total Export", Description = "Total energy exported to the grid this day")]
        public double? DayTotalExportE
        {
            get => this.dayTotalExportE;
            set => this.dayTotalExportE = value;
        }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All Time Total Export", Description = "All time total energy exported to the grid")]
        public double? AllTimeTotalExportE
        {
            get => this.allTimeTotalExportE;
            set => this.allTimeTotalExportE = value;
        }

        /// <summary>
        /// Newtonsoft uses UtcTimestampConverter for this property during serialization.
        /// AllTimeExportELocal names a different converter, so the two DateTime values may be
        /// written in different forms.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "All Time Total Export (timestamp Utc)")]
        [JsonConverter(typeof(UtcTimestampConverter))]
        public DateTime? AllTimeExportEUtc { get; set; }

        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "All Time Total Export (timestamp local)")]
        [JsonConverter(typeof(SystemStatusLocalTimstamConverter))]
        public DateTime? AllTimeExportELocal { get; set; }

        /// <summary>
        /// Being nullable, this can hold null as well as true or false.
        /// </summary>
        [SystemStatus(LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED)]
        [Display(Name = "All Time Total Export (meter available)")]
        public bool? MeterAvailable { get; set; }

        /// <summary>
        /// Q and S are decimal auto-properties with no backing field, unlike the double-valued
        /// readings above.
        /// </summary>
        [SystemStatus(MinValue = -25, MaxValue = 25, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "VAr")]
        [Display(Name = "Reactive Power", Description = "Power flow to or from the grid. Negative values indicate power is being imported")]
        public decimal? Q { get; set; }

        [SystemStatus(MinValue = -25, MaxValue = 25, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "VA")]
        [Display(Name = "Apparent Power", Description = "Power flow to or from the grid. Negative values indicate power is being imported")]
        public decimal? S { get; set; }

        /// <summary>
        /// In the unit constructor this becomes 0 when no maximum was supplied, so 0 can mean
        /// either "no reading" or "no input".
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Day Maximum Input Power (Instant)", Description = "Instantaneous maximum input from the grid this day")]
        public double? DayMaxInputP
        {
            get => this.dayMaxInputP;
            set => this.dayMaxInputP = value;
        }

        /// <summary>
        /// This is stored independently of DayMaxInputP, and no code here keeps the timestamp and
        /// the value in step.
        /// </summary>
        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of day max input power (Instant)", Description = "Time of the max instantaneous input power")]
        public long? DayMaxInputPEpoch
        {
            get => this.dayMaxInputPEpoch;
            set => this.dayMaxInputPEpoch = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 10000, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "W")]
        [Display(Name = "Day Maximum Output Power (Instant)", Description = "Instantaneous maximum output power")]
        public double? DayMaxOutputP
        {
            get => this.dayMaxOutputP;
            set => this.dayMaxOutputP = value;
        }

        [SystemStatus(MinValue = 0, MaxValue = 9999999999, LogLevel = LogLevels.LEVEL3, Role = Roles.SYSTEM_ADMIN, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Time of day max output power (Instant)", Description = "Time of the max instantaneous output power")]
        public long? DayMaxOutputPEpoch
        {
            get => this.dayMaxOutputPEpoch;
            set => this.dayMaxOutputPEpoch = value;
        }

        /// <summary>
        /// Phases is the only property without SystemStatus or Display metadata. It is null after
        /// the parameterless constructor, so callers must check it before iterating.
        /// </summary>
        public List<GridPhase> Phases { get; set; }

        [SystemStatus(MinValue = 0, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "kWh")]
        [Display(Name = "All Time Total", Description = "All time total energy for the grid")]
        public decimal? AllTimeTotalE
        {
            get => this.allTimeTotalE;
            set => this.allTimeTotalE = value;
        }

        /// <summary>
        /// Returns a new GridStatus whose scalar values are copied and whose Phases is a fresh
        /// list.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, including the Phases reference, so the list must
            // be replaced on the next line to separate it from the original.
            var g = (GridStatus)this.MemberwiseClone();
            // ToList builds a new list holding the same GridPhase references. Adding or removing
            // phases on the clone leaves the original alone, but editing a shared GridPhase
            // affects both. A null list stays null.
            g.Phases = this.Phases?.ToList();
            return g;
        }
    }
}
