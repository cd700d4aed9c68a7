/*
 * Setting change that records whether the Dred subscription is on.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public class DredSettingsChangeRequestDto : SettingChangeRequestDto
    {
        public bool DredSubscribed { get; set; }
    }
}
