/*
 * Carries the mandated date for the AS4777.2:2020 profiles and has the same shape as the 2024
 * amendment options type. The date is fixed when the object is created, because the property has
 * no setter.
 */
using Newtonsoft.Json.Linq;
using NodaTime;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.DeviceSettings.SettingsV2;
using Quanotia.HardwareConfigurations;
using static Quanotia.Contracts.Api.GridSafety.AS477722020StandardConstants;
using ManagedInverterSetting = Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSetting;

namespace Quanotia.Contracts.Api.GridSafety
{
    /// <summary>
    /// Holds the date from which the AS4777.2:2020 profiles are mandated.
    /// </summary>
    public class AS477722020OptionsDto
    {
        public AS477722020OptionsDto(LocalDate mandatedAsOf)
        {
            MandatedAsOf = mandatedAsOf;
        }

        /// <summary>
        /// Because the property is getter-only, code can assign it only in the constructor, so a
        /// JSON deserializer has to supply the value through the matching constructor parameter.
        /// </summary>
        public LocalDate MandatedAsOf { get; }
    }
}
