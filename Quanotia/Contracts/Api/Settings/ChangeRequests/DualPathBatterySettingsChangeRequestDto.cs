/*
 * Change request that carries a nullable battery channel and a list of battery settings, one
 * DualPathBatterySettingsDTO per entry.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings.ChangeRequests
{
    public class DualPathBatterySettingsChangeRequestDto : SettingChangeRequestDto
    {
        public int? BatteryChannel { get; set; }
        public List<DualPathBatterySettingsDTO> DualPathBatterySettings { get; set; }
    }
}
