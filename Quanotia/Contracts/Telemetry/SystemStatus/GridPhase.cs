/*
 * Holds one grid phase's readings (voltage, current, power, frequency, power factor, reactive and
 * apparent power) as nullable decimals. A list of these is kept in GridStatus.Phases. The
 * raw-decimal constructor stores values as given. The unit-typed constructor converts each value
 * object with its unit and a precision argument, and the null-conditional calls keep a missing
 * reading null instead of turning it into zero.
 */
using System.ComponentModel.DataAnnotations;

namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    using Quanotia.Units;

    public class GridPhase
    {
        /// <summary>
        /// Leaves every property null, so object initializers and any code that needs a public
        /// parameterless constructor can build an instance and fill it in later.
        /// </summary>
        public GridPhase()
        {
        }

        /// <summary>
        /// Stores each argument unchanged, with no unit conversion or precision step, so callers
        /// must pass numbers already in the form they want stored.
        /// </summary>
        public GridPhase(decimal? v, decimal? i, decimal? p, decimal? f, decimal? powerFactor, decimal? q, decimal? s)
        {
            this.V = v;
            this.I = i;
            this.P = p;
            this.F = f;
            this.PowerFactor = powerFactor;
            this.Q = q;
            this.S = s;
        }

        public GridPhase(Volt? v, Ampere? i, Watt? p, Frequency? f, decimal? powerFactor, VoltAmpsReactive? q, VoltAmps? s)
        {
            // NOTE: It seems we want to display phase v with 2 decimal place
            this.V = v?.AsDecimal(Volt.Unit, 2);
            this.I = i?.AsDecimal(Ampere.Unit, 2);
            // Power is the only reading converted with precision 0; every other unit-typed value
            // here asks for 2.
            this.P = p?.AsDecimal(Watt.Unit, 0);
            this.F = f?.AsDecimal(Frequency.Unit, 2);
            // Power factor arrives as a plain decimal in both constructors, so it is stored
            // without any conversion.
            this.PowerFactor = powerFactor;
            this.Q = q?.AsDecimal(VoltAmpsReactive.Unit, 2);
            this.S = s?.AsDecimal(VoltAmps.Unit, 2);
        }

        // NOTE: The rounding here doesn't appear to be applied consistently.
        // We should figure out what *should* be happening, and make sure it's
        // happening consistently (whether that's in this code or at the point
        // the values are displayed).
        [SystemStatus(MinValue = 180, MaxValue = 260, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Voltage", Description = "Voltage")]
        public decimal? V { get; set; }

        /// <summary>
        /// The SystemStatus metadata carries range, log level, role, visibility and units; the
        /// property setter does not enforce MinValue or MaxValue, so any decimal, including a
        /// negative current, is stored.
        /// </summary>
        [SystemStatus(MinValue = -100, MaxValue = 100, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Current", Description = "Current")]
        public decimal? I { get; set; }

        /// <summary>
        /// The declared range is symmetric around zero, so negative power values fall inside it.
        /// </summary>
        [SystemStatus(MinValue = -25000, MaxValue = 25000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Power", Description = "Power flow")]
        public decimal? P { get; set; }

        [SystemStatus(MinValue = 40, MaxValue = 60, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "Hz")]
        [Display(Name = "Frequency", Description = "Frequency")]
        public decimal? F { get; set; }

        [SystemStatus(MinValue = -1, MaxValue = 1, LogLevel = LogLevels.LEVEL2, Role = Roles.USER, Visibility = Visibilities.DETAILED, Units = "")]
        [Display(Name = "Power Factor", Description = "Power factor")]
        public decimal? PowerFactor { get; set; }

        [SystemStatus(MinValue = -25000, MaxValue = 25000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Reactive power", Description = "Power flow")]
        public decimal? Q { get; set; }

        [SystemStatus(MinValue = -25000, MaxValue = 25000, LogLevel = LogLevels.LEVEL1, Role = Roles.USER, Visibility = Visibilities.SIMPLE, Units = "")]
        [Display(Name = "Apparent power", Description = "Power flow")]
        public decimal? S { get; set; }
    }
}
