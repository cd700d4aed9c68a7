/*
 * Sets any single UniversalSettingId to a raw JSON value, and is not derived from
 * SettingChangeRequestDto.
 */
using Newtonsoft.Json.Linq;

namespace Quanotia.Contracts.Api.Settings
{
    public class LogicalSettingsChangeRequestDto
    {
        public UniversalSettingId TargetSetting { get; set; }
        public JToken TargetValue { get; set; }
    }
}
