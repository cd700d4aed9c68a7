/*
 * Setting change that wraps the time zone alias settings.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class TimeZoneAliasChangeRequestDto : SettingChangeRequestDto
    {
        public TimeZoneAliasSettingsDto TimeZoneAliasSettings { get; set; }
    }
}
