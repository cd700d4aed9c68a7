/*
 * Holds one AC load phase's current and power readings as nullable decimals. Each reading carries
 * a SystemStatus attribute with value bounds, log level, role and visibility, plus a Display name
 * and description.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public class ACLoadPhase
    {
        public ACLoadPhase() //empty constructor
        {
        }

        /// <summary>
        /// Assigns both readings as given, so either may be null, matching the null defaults that
        /// the parameterless constructor leaves in place.
        /// </summary>
        public ACLoadPhase(decimal? i, decimal? p)
        {
            I = i;
            P = p;
        }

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

    }
}
