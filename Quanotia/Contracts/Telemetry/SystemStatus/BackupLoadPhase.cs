/*
 * Holds one backup load phase's voltage, current, power, frequency and load mode. Each value is
 * tagged with a SystemStatus attribute for log level, role and visibility, and with a Display name
 * and description. The numeric readings also carry MinValue and MaxValue bounds, while Mode has
 * none. There is only one constructor, so every instance is built with all five values supplied.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class BackupLoadPhase
    {
        /// <summary>
        /// f is a non-nullable decimal that converts implicitly to decimal?, so F is never null
        /// right after construction, while V, I, P and Mode may be.
        /// </summary>
        public BackupLoadPhase(decimal? v, decimal? i, decimal? p, decimal f, SystemStatusEnums.LoadMode? mode) 
        {
            V = v;
            I = i;
            P = p;
            F = f;
            Mode = mode;
        }

        /// <summary>
        /// Voltage is bounded to 180–260 and logged at LEVEL1, but unlike power it uses detailed
        /// rather than simple visibility.
        /// </summary>
        [SystemStatus(
            MinValue = 180,
            MaxValue = 260,
            LogLevel = LogLevels.LEVEL1,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = ""
            )]
        [System.ComponentModel.DataAnnotations.Display(
            Name = "Voltage",
            Description = "Voltage"
        )]
        public decimal? V { get; set; } = null;
        
        [SystemStatus(
            MinValue = -100,
            MaxValue = 100,
            LogLevel = LogLevels.LEVEL2,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = ""
        )]
        [System.ComponentModel.DataAnnotations.Display(
            Name = "Current",
            Description = "Current"
        )]
        public decimal? I { get; set; } = null;

        [SystemStatus(
            MinValue = -25000,
            MaxValue = 25000,
            LogLevel = LogLevels.LEVEL1,
            Role = Roles.USER,
            Visibility = Visibilities.SIMPLE,
            Units = ""
        )]
        [System.ComponentModel.DataAnnotations.Display(
            Name = "Power",
            Description = "Power flow"
        )]
        public decimal? P { get; set; } = null;

        /// <summary>
        /// Frequency is bounded to 40–60 with Units set to Hz, and is logged at LEVEL2 with
        /// detailed visibility.
        /// </summary>
        [SystemStatus(
            MinValue = 40,
            MaxValue = 60,
            LogLevel = LogLevels.LEVEL2,
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            Units = "Hz"
        )]
        [System.ComponentModel.DataAnnotations.Display(
            Name = "Frequency",
            Description = "Frequency"
        )]
        public decimal? F { get; set; } = null;

        [SystemStatus(
            Role = Roles.USER,
            Visibility = Visibilities.DETAILED,
            LogLevel = LogLevels.LEVEL2,
            Units = ""
        )]
        [System.ComponentModel.DataAnnotations.Display(
            Name = "Mode",
            Description="Mode"
        )]
        public SystemStatusEnums.LoadMode? Mode { get; set; } = null;
    }
}
