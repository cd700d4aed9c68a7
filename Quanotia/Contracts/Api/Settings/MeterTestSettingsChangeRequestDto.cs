/*
 * Setting change that carries the meter connect check flag.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class MeterTestSettingsChangeRequestDto : SettingChangeRequestDto
    {
        public bool MeterConnectCheckFlag { get; set; }
    }
}
