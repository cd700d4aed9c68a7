/*
 * Wraps one NodaTime LocalDate, a calendar date with no time of day or zone, which is set once at
 * construction and read back unchanged.
 */
using Newtonsoft.Json.Linq;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.HardwareConfigurations;
using static Quanotia.Contracts.Api.GridSafety.AS477722020AMD2024StandardConstants;

namespace Quanotia.Contracts.Api.GridSafety
{
    /// <summary>
    /// Holds the date from which the 2024 amendment profiles are mandated.
    /// </summary>
    public class AS477722020AMD2024OptionsDto
    {
        /// <summary>
        /// Any LocalDate is stored as given; the constructor does no range or default check.
        /// </summary>
        public AS477722020AMD2024OptionsDto(LocalDate mandatedAsOf)
        {
            MandatedAsOf = mandatedAsOf;
        }

        public LocalDate MandatedAsOf { get; }
    }
}
