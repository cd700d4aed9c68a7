/*
 * Setting change for battery parameters: the manufacturer, plus nullable count, current limits and
 * minimum state-of-charge values.
 */
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.Api.Settings
{
    public class BatterySettingsChangeRequestDto : SettingChangeRequestDto
    {
        public Manufacturer Manufacturer { get; set; }
        public int? BatteryCount { get; set; }
        public int? MaxChargeCurrent { get; set; }
        public int? MaxDischargeCurrent { get; set; }
        public int? MinSoc { get; set; }
        public int? MinOffgridSoc { get; set; }
    }
}
