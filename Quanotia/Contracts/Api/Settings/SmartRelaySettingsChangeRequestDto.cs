/*
 * Setting change that wraps a complete SmartRelaySettingsDto.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class SmartRelaySettingsChangeRequestDto : SettingChangeRequestDto
    {
        public SmartRelaySettingsDto SmartRelaySettings { get; set; }
    }
}
